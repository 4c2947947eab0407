/*
 * Code-behind for a plugin view whose data context must be an OptionListViewModel: grid sort
 * requests and contract-type clicks are passed on to that view model.
 */
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Option.ViewModels;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Windows;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Option.Views
{
    /// <summary>
    /// OptionListView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionListView : UserControl,IPluginView
    {
        public OptionListView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Passes the column's sort path and direction, with ascending used when the column has no
        /// direction yet (null).
        /// </summary>
        private void OnSorting(object sender, DataGridSortingEventArgs e)
        {
            ((OptionListViewModel)DataContext).Sort(e.Column.SortMemberPath, e.Column.SortDirection ?? ListSortDirection.Ascending);
        }

        private void OnContractTypeClick(object sender, RoutedEventArgs e)
        {
            // Clicks whose source is not bound to a name/byte pair are ignored.
            if ((e.OriginalSource as FrameworkElement)?.DataContext is KeyValuePair<string, byte> type)
                ((OptionListViewModel)DataContext).ContractType = type.Value;
        }
    }
}
