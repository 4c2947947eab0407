using WelbeVel.Core;

namespace WelbeVel
{
    /// <summary>
    /// 程序的启动过程（不涉及WPF）：Core的启动，再启动各功能模块。
    /// </summary>
    public static class AppStartup
    {
        public static Bootstrapper Run(string baseDirectory, string configDirectory = null, string userDataDirectory = null)
        {
            return Bootstrapper.Start(baseDirectory, configDirectory, userDataDirectory);
        }
    }
}
