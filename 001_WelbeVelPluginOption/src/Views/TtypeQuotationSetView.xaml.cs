using WelbeVel.Core.Interface;
using WelbeVel.DAL.Entity.Base;
using WelbeVel.DAL.Entity.Base.Const;
using System.Windows.Controls;

namespace WelbeVel.Plugin.Option.Views
{
    /// <summary>
    /// TtypeQuotationSetView.xaml 的交互逻辑
    /// </summary>
    public partial class TtypeQuotationSetView : UserControl,IPluginView
    {
        /// <summary>
        /// Builds the XAML tree: top menu, heading text, then buy grid, buy menu and sell grid in
        /// three rows.
        /// </summary>
        public TtypeQuotationSetView()
        {
            InitializeComponent();
        }
    }
}
