/*
 * Code-behind for the bond quote panel. A grid double-click and the history button are each passed
 * on to the DetailBondModuleZXBJViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Bond.ViewModels;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// 债券报价面板：双击一行看报价详情，历史按钮看申报历史。
    /// </summary>
    public partial class DetailBondModuleZXBJView : UserControl, IPluginView
    {
        public DetailBondModuleZXBJView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast assumes DataContext is a DetailBondModuleZXBJViewModel; any other value throws.
        /// </summary>
        private void OnMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ((DetailBondModuleZXBJViewModel)DataContext).DGMouseDoubleClick();
        }

        private void OnHistoryClick(object sender, RoutedEventArgs e)
        {
            ((DetailBondModuleZXBJViewModel)DataContext).OnHistoryClick();
        }
    }
}
