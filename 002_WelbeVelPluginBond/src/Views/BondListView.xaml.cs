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
        /// <summary>
        /// The factory creates this by name via Activator, so a public parameterless constructor
        /// must stay.
        /// </summary>
        public BondListView()
        {
            InitializeComponent();
        }
    }
}
