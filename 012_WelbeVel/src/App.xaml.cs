using System;
using System.Windows;
using WelbeVel.Core.ViewModels;
using WelbeVel.Views;

namespace WelbeVel
{
    /// <summary>
    /// WPF程序：启动后打开主窗口。
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            var bootstrapper = AppStartup.Run(AppDomain.CurrentDomain.BaseDirectory);
            var context = bootstrapper.ClientAppContext;
            var shellViewModel = context.ShellViewModel;
            var shell = new ShellView { DataContext = shellViewModel };
            context.ShellV = shell;
            MainWindow = shell;
            shell.Show();
        }
    }
}
