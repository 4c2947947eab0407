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
        /// <summary>
        /// The factory creates this by name via Activator, so it needs a public parameterless
        /// constructor.
        /// </summary>
        public ConvBondListView()
        {
            InitializeComponent();
        }
    }
}
