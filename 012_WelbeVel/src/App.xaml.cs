/*
 * Starts the program without WPF, shows the shell window bound to the shell view model, then loads
 * the home-page notices off the UI thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using WelbeVel.Views;

namespace WelbeVel
{
    /// <summary>
    /// WPF程序：启动后打开主窗口，再显示首页公告。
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
            // The fetch runs on a pool thread so the window is not blocked. The continuation opens
            // the notice window on the UI thread, and only for a non-empty list. A failed fetch
            // rethrows when task.Result is read.
            Task.Run(() => shellViewModel.GetHomePageNotices()).ContinueWith(task =>
            {
                if (task.Result != null && task.Result.Count > 0)
                    context.MessageCenterService.ShowNoticeWindow(task.Result);
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
