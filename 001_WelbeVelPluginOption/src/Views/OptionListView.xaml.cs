using WelbeVel.Core.Interface;
using WelbeVel.DAL.Entity.Base;
using WelbeVel.DAL.Entity.Base.Const;
using WelbeVel.Plugin.Option.ViewModels;
using System.ComponentModel.Composition;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Option.Views
{
    /// <summary>
    /// OptionListView.xaml 的交互逻辑
    /// </summary>
    public partial class OptionListView : UserControl,IPluginView
    {
        /// <summary>
        /// Marker interface for the host's view system; the constructor takes no arguments so the
        /// view can be created by the host without extra setup.
        /// </summary>
        public OptionListView()
        {
            // Builds the XAML tree, including the context menu item GrpMenuStock.
            InitializeComponent();
        }
    }
}
