/*
 * Code-behind for the bond trade-detail view; it only loads its XAML and handles no events itself.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.Interface;
using WelbeVel.Plugin.Bond.ViewModels;

namespace WelbeVel.Plugin.Bond.Views
{
    /// <summary>
    /// 债券成交详情。
    /// </summary>
    public partial class ClinchADealInfoView : UserControl, IPluginView
    {
        public ClinchADealInfoView()
        {
            InitializeComponent();
        }
    }
}
