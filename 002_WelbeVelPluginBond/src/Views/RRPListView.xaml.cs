/*
 * Code-behind that relays selection-index changes and column sorting from the grid to the RRP list
 * view model held in DataContext.
 */
using WelbeVel.Core;
using WelbeVel.Core.Interface;
using System.Windows;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// RRPListView.xaml 的交互逻辑
    /// </summary>
    public partial class RRPListView : UserControl, IPluginView
    {
        public RRPListView()
        {
            InitializeComponent();
            
        }

        /// <summary>
        /// Casts DataContext to RRPListViewModel and e to the selection-index arguments; either
        /// mismatch throws.
        /// </summary>
        private void OnDataGridExSelectionIndexChanged(object sender, RoutedEventArgs e)
        {
            ((ViewModels.RRPListViewModel)DataContext).OnDataGridExSelectionIndexChanged((Frameworks.DataGridExSelectionIndexChangedRoutedEventArgs)e);
        }

        /// <summary>
        /// Sorts through the shared list base class by SortMemberPath, treating a null direction as
        /// Ascending.
        /// </summary>
        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            ((Core.ViewModels.DGListSingleViewModelBase)DataContext).Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? System.ComponentModel.ListSortDirection.Ascending);
        }
    }
}
