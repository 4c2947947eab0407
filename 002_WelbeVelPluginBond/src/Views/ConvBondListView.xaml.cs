/*
 * Code-behind that forwards selection-index changes and column sorting from the grid to the
 * convertible bond list view model in DataContext.
 */
using WelbeVel.Core.Interface;
using System.Windows;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// ConvBondListView.xaml 的交互逻辑
    /// </summary>
    public partial class ConvBondListView : UserControl, IPluginView
    {
        public ConvBondListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Throws InvalidCastException if DataContext or the event arguments are of another type.
        /// </summary>
        private void OnDataGridExSelectionIndexChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModels.ConvBondListViewModel)DataContext).OnDataGridExSelectionIndexChanged((Frameworks.DataGridExSelectionIndexChangedRoutedEventArgs)e);
        }

        /// <summary>
        /// A null SortDirection, as on a column not yet sorted, is passed as Ascending.
        /// </summary>
        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            ((Core.ViewModels.DGListSingleViewModelBase)DataContext).Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? System.ComponentModel.ListSortDirection.Ascending);
        }
    }
}
