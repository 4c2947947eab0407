/*
 * Code-behind for the announcement popup. It passes list clicks and the close button to the
 * NoticePopViewModel held in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelbeVel.MessageCenter.ViewModels;

namespace WelbeVel.MessageCenter.Views
{
    /// <summary>
    /// 公告弹窗：多条公告时左侧为列表，右侧为正文。
    /// </summary>
    public partial class NoticePopView : UserControl
    {
        public NoticePopView()
        {
            InitializeComponent();
        }

        private NoticePopViewModel ViewModel => (NoticePopViewModel)DataContext;

        /// <summary>
        /// The handler passes no item. The view model reacts to its own current selection, which
        /// the list binding is expected to have updated.
        /// </summary>
        private void OnNoticeClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SelectedMsgChanged();
        }

        /// <summary>
        /// 关闭窗口，视图模型随之收到一次关闭通知。
        /// </summary>
        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            ViewModel.TryClose();
        }
    }
}
