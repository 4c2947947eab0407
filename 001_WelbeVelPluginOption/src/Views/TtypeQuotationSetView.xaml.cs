/*
 * Code-behind that passes user actions to the TtypeQuotationSetViewModel held as the data context:
 * sort requests from the buy and sell grids, expiration-date clicks and contract-type clicks.
 */
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Option.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Option.Views
{
    /// <summary>
    /// TtypeQuotationSetView.xaml 的交互逻辑
    /// </summary>
    public partial class TtypeQuotationSetView : UserControl,IPluginView
    {
        /// <summary>
        /// Builds the XAML tree: top menu, heading text, then buy grid, buy menu over the strike grid,
        /// and sell grid in three columns.
        /// </summary>
        public TtypeQuotationSetView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast runs on every access, so each handler assumes the data context is this view
        /// model type.
        /// </summary>
        private TtypeQuotationSetViewModel ViewModel => (TtypeQuotationSetViewModel)DataContext;

        private void OnBuySorting(object sender, DataGridSortingEventArgs e)
        {
            // The last argument tells the view model which grid is sorted: 0 here for buy, 1 in
            // OnSellSorting for sell.
            ViewModel.Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? ListSortDirection.Ascending, 0);
        }

        private void OnSellSorting(object sender, DataGridSortingEventArgs e)
        {
            ViewModel.Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? ListSortDirection.Ascending, 1);
        }

        private void OnExpirationDateClick(object sender, RoutedEventArgs e)
        {
            // Only a clicked element bound to an int changes Date, so other clicks are ignored.
            if ((e.OriginalSource as FrameworkElement)?.DataContext is int date)
                ViewModel.Date = date;
        }

        private void OnContractTypeClick(object sender, RoutedEventArgs e)
        {
            if ((e.OriginalSource as FrameworkElement)?.DataContext is KeyValuePair<string, byte> type)
                ViewModel.ContractType = type.Value;
        }
    }
}
