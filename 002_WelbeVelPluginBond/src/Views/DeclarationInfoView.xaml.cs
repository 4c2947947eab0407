/*
 * Code-behind for the bond quote-detail view; it only loads its XAML and handles no events itself.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Bond.ViewModels;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// 债券报价详情。
    /// </summary>
    public partial class DeclarationInfoView : UserControl, IPluginView
    {
        public DeclarationInfoView()
        {
            InitializeComponent();
        }
    }
}
