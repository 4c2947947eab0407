/*
 * Runs Core's bootstrap, then sets up the shell view model, the message center and its background
 * job on the shared context. It returns the bootstrapper so App can build the window.
 */
using WelbeVel.Core;
using WelbeVel.Core.ViewModels;
using WelbeVel.MessageCenter.Business.Jobs;

namespace WelbeVel
{
    /// <summary>
    /// 程序的启动过程（不涉及WPF）：Core的启动，再启动各功能模块。
    /// </summary>
    public static class AppStartup
    {
        public static Bootstrapper Run(string baseDirectory, string configDirectory = null, string userDataDirectory = null)
        {
            var bootstrapper = Bootstrapper.Start(baseDirectory, configDirectory, userDataDirectory);
            var context = bootstrapper.ClientAppContext;
            context.ShellViewModel = new ShellViewModel(context);
            context.InitMessageCenter();
            // The timed task starts only if InitMessageCenter left a service, but the backend job
            // is started either way.
            context.MessageCenterService?.InitMessageTimedTask();
            new MessageCenterBackendJob().InitJob(context);
            return bootstrapper;
        }
    }
}
