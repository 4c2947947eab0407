/*
 * Code-behind that relays DataGrid selection and sort events to the bond list view model held in
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Common;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// BondListView.xaml 的交互逻辑
    /// </summary>
    public partial class BondListView : UserControl, IPluginView
    {
        public BondListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws InvalidCastException unless DataContext is a BondListViewModel and the event
        /// carries selection-index arguments.
        /// </summary>
        private void OnDataGridExSelectionIndexChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModels.BondListViewModel)DataContext).OnDataGridExSelectionIndexChanged((Frameworks.DataGridExSelectionIndexChangedRoutedEventArgs)e);
        }

        /// <summary>
        /// A column that is not yet sorted has a null SortDirection, which is sent as Ascending.
        /// </summary>
        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            ((Core.ViewModels.DGListSingleViewModelBase)DataContext).Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? System.ComponentModel.ListSortDirection.Ascending);
        }
    }
}
