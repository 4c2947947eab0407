/*
 * Answers window queries by passing a window id to ViewModelManager; FindExistWindow returns null
 * when the found object is not a WPF Window.
 */
using System.Windows;
using WelbeVel.Core.ViewModels;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 已打开窗口的查询（WPF）。
    /// </summary>
    public partial class ClientAppContext
    {
        public Window FindExistWindow(string id)
        {
            return ViewModelManager.FindWindow(id) as Window;
        }

        public bool IsExistSelectedWindow(string id)
        {
            return ViewModelManager.IsOpen(id);
        }
    }
}
