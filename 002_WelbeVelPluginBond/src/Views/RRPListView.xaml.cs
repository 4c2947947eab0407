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
        /// <summary>
        /// The factory creates this by name via Activator, so a public parameterless constructor
        /// must stay.
        /// </summary>
        public RRPListView()
        {
            InitializeComponent();
            
        }
    }
}
