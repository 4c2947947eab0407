/*
 * Code-behind that passes grid double-clicks and history button clicks to the
 * DetailBondModuleTransactionViewModel set as DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// DetailBondModuleTransactionView.xaml 的交互逻辑
    /// </summary>
    public partial class DetailBondModuleTransactionView : UserControl, IPluginView
    {
        public DetailBondModuleTransactionView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// No event data is passed on; a DataContext of another type throws InvalidCastException.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((ViewModels.DetailBondModuleTransactionViewModel)DataContext).DGMouseDoubleClick();
        }

        /// <summary>
        /// Runs the view model's history handler; sender and event data go unused.
        /// </summary>
        private void OnHistoryClick(object sender, RoutedEventArgs e)
        {
            ((ViewModels.DetailBondModuleTransactionViewModel)DataContext).OnHistoryClick();
        }
    }
}
