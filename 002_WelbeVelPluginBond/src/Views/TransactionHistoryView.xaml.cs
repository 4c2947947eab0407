/*
 * Code-behind for the bond transaction history view. It forwards filter selection changes and the
 * view's unloading to the TransactionHistoryViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Bond.ViewModels;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// 债券历史成交：按交易方式筛选。
    /// </summary>
    public partial class TransactionHistoryView : UserControl, IPluginView
    {
        public TransactionHistoryView()
        {
            InitializeComponent();
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((TransactionHistoryViewModel)DataContext).OnSelectionChanged();
        }

        /// <summary>
        /// HistoryViewClose runs on unload; the cast throws if DataContext is not a
        /// TransactionHistoryViewModel.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ((TransactionHistoryViewModel)DataContext).HistoryViewClose();
        }
    }
}
