/*
 * Code-behind for the push-message popup. It forwards message clicks, close, hover and key presses
 * to the NotifierProPlusViewModel in DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelbeVel.MessageCenter.ViewModels;

namespace WelbeVel.MessageCenter.Views
{
    /// <summary>
    /// 消息推送提示：点一条消息打开它。
    /// </summary>
    public partial class NotifierProPlusView : UserControl
    {
        public NotifierProPlusView()
        {
            InitializeComponent();
        }

        private NotifierProPlusViewModel ViewModel => (NotifierProPlusViewModel)DataContext;

        /// <summary>
        /// GetToUrl takes no arguments, so the view model works from its own state rather than from
        /// the clicked element.
        /// </summary>
        private void OnMessageClick(object sender, MouseButtonEventArgs e)
        {
            ViewModel.GetToUrl();
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            ViewModel.OnClose();
        }

        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            ViewModel.OnMouseEnter();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            ViewModel.OnMouseLeave();
        }

        /// <summary>
        /// The whole preview key event is handed over. Because preview events tunnel, the view
        /// model sees the key before child controls and may mark it handled.
        /// </summary>
        private void OnPreviewKeyDown(object sender, KeyEventArgs e)
        {
            ViewModel.OnPreviewKeyDown(e);
        }
    }
}
