/*
 * Code-behind for the new-share reminder. It relays subscribe, close and mouse enter/leave events
 * to the NewShareNotificationViewModel in DataContext without doing anything else.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using WelbeVel.MessageCenter.ViewModels;

namespace WelbeVel.MessageCenter.Views
{
    /// <summary>
    /// 新股提醒：鼠标停留时不自动关闭。
    /// </summary>
    public partial class NewShareNotificationView : UserControl
    {
        public NewShareNotificationView()
        {
            InitializeComponent();
        }

        private NewShareNotificationViewModel ViewModel => (NewShareNotificationViewModel)DataContext;

        private void OnSubscribeClick(object sender, RoutedEventArgs e)
        {
            ViewModel.OnNewStocksSub();
        }

        private void OnCloseClick(object sender, RoutedEventArgs e)
        {
            ViewModel.OnClose();
        }

        /// <summary>
        /// Enter and leave must stay wired as a pair. If the leave handler were dropped, this view
        /// would give the view model no signal that the pointer has gone.
        /// </summary>
        private void OnMouseEnter(object sender, MouseEventArgs e)
        {
            ViewModel.OnMouseEnter();
        }

        private void OnMouseLeave(object sender, MouseEventArgs e)
        {
            ViewModel.OnMouseLeave();
        }
    }
}
