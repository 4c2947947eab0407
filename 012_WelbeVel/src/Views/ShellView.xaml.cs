using System.Windows;
using System.Windows.Controls;
using WelbeVel.Core.ViewModels;

namespace WelbeVel.Views
{
    /// <summary>
    /// 主窗口：左侧菜单，右侧为当前屏幕。
    /// </summary>
    public partial class ShellView : Window
    {
        public ShellView()
        {
            InitializeComponent();
        }

        private void OnMenuSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ShellViewModel)DataContext).OpenMenu(MenuList.SelectedItem as ShellViewModel.MenuEntry);
        }
    }
}
