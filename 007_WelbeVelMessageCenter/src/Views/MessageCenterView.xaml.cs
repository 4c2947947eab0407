/*
 * Code-behind for the message center that forwards clicks and scrolling to the
 * MessageCenterViewModel held in DataContext. It keeps no state of its own.
 */
using System.Windows.Controls;
using System.Windows.Input;
using WelbeVel.Frameworks;
using WelbeVel.MessageCenter.ViewModels;

namespace WelbeVel.MessageCenter.Views
{
    /// <summary>
    /// 消息中心：消息类别、消息列表（滚到底时加载更多）、消息正文。
    /// </summary>
    public partial class MessageCenterView : UserControl
    {
        public MessageCenterView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The cast runs on every access, so DataContext must already hold a MessageCenterViewModel
        /// when any handler fires.
        /// </summary>
        private MessageCenterViewModel ViewModel => (MessageCenterViewModel)DataContext;

        private void OnMsgTypeClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SelectedMsgTypeChanged();
        }

        private void OnMsgClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.SelectedMsgChanged();
        }

        private void OnMsgListScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Fires only when a downward scroll reaches the bottom. For example, offset 700 plus
            // viewport 300 against extent 1000 triggers a load, while scrolling back up never
            // does.
            if (e.VerticalChange > 0 && e.VerticalOffset + e.ViewportHeight >= e.ExtentHeight)
                ViewModel.OnScrollViewerScrollEnd(new ScrollEndEventArgs());
        }
    }
}
