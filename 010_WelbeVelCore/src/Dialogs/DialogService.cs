/*
 * Shows a message box and, when WPF cannot be loaded, logs the title and message as a warning
 * instead.
 */
using System.IO;
using System.Windows;
using WelbeVel.Base.Log;

namespace WelbeVel.Core.Dialogs
{
    /// <summary>
    /// 对话框（WPF消息框）。没有WPF（如在Mono下）时消息只记入日志。
    /// </summary>
    public static class DialogService
    {
        /// <summary>
        /// 显示消息框；owner为窗口时以它为所有者。
        /// </summary>
        public static void ShowMessage(string message, object owner, string title)
        {
            try
            {
                ShowMessageBox(message, owner, title);
            }
            catch (FileNotFoundException ex)
            {
                Logger.Warn($"未能显示消息框（{ex.Message}）：{title} {message}");
            }
        }

        /// <summary>
        /// Kept as a separate method so that a failure to load the WPF types, raised when this
        /// method is compiled, is caught by ShowMessage.
        /// </summary>
        private static void ShowMessageBox(string message, object owner, string title)
        {
            if (owner is Window window)
                MessageBox.Show(window, message, title);
            else
                MessageBox.Show(message, title);
        }
    }
}
