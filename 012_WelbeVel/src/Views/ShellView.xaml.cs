/*
 * Main window code-behind that forwards menu selections and message-center clicks to the
 * ShellViewModel in its DataContext.
 */
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.ViewModels;

namespace WelbeVel.Views
{
    /// <summary>
    /// 主窗口：左侧菜单与消息中心入口（有未读时带标记），右侧为当前屏幕。
    /// </summary>
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The selection is passed as null when nothing is selected or the item is not a MenuEntry.
        /// A DataContext of any other type makes the cast throw.
        /// </summary>
        private void OnMenuSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ShellViewModel)DataContext).OpenMenu(MenuList.SelectedItem as ShellViewModel.MenuEntry);
        }

        private void OnMessageCenterClick(object sender, RoutedEventArgs e)
        {
            ((ShellViewModel)DataContext).ShowMessageCenter();
        }
    }
}
