/*
 * Code-behind for the new-announcement popup. It passes the close button and title clicks straight
 * to the MessageNotificationViewModel in DataContext and has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelbeVel.MessageCenter.ViewModels;

namespace WelbeVel.MessageCenter.Views
{
    /// <summary>
    /// 新公告提示：点标题打开消息中心。
    /// </summary>
    public partial class MessageNotificationView : UserControl
    {
        public MessageNotificationView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// DataContext must be set to that view model type before either handler runs, or the cast
        /// fails.
        /// </summary>
        private MessageNotificationViewModel ViewModel => (MessageNotificationViewModel)DataContext;

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            ViewModel.OnClose();
        }

        private void OnTitleClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.OnNoticeClick();
        }
    }
}
