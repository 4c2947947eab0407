/*
 * Code-behind for the bond declaration history view. It forwards filter selection changes and the
 * view's unloading to the DeclareHistoryViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Bond.ViewModels;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// 债券申报历史：按交易方式筛选。
    /// </summary>
    public partial class DeclareHistoryView : UserControl, IPluginView
    {
        public DeclareHistoryView()
        {
            InitializeComponent();
        }

        private void OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((DeclareHistoryViewModel)DataContext).OnSelectionChanged();
        }

        /// <summary>
        /// HistoryViewClose runs on unload; the cast throws if DataContext is not a
        /// DeclareHistoryViewModel at that point.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ((DeclareHistoryViewModel)DataContext).HistoryViewClose();
        }
    }
}
