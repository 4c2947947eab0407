/*
 * Common base for plugin screens that supplies the IPluginViewModel members and records the last
 * view status. The constructor takes ClientAppContext from the Caliburn IoC container and gives
 * each instance a fresh 32-hex-digit VMGuid, which subclasses use as a subscription key. ViewClose
 * and ViewStatusChanged only update CurViewStatus here. TryClose defers to ViewModelManager.Close,
 * which closes any registered window and then calls ViewClose.
 */
using System;
using Caliburn.Micro;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 插件屏幕视图模型基类。构造时即取得ClientAppContext，派生类构造函数中可直接使用。
    /// </summary>
    public abstract class ScreenModelBase : Screen, IPluginViewModel
    {
        protected ScreenModelBase()
        {
            clientAppContext = IoC.Get<ClientAppContext>();
            VMGuid = Guid.NewGuid().ToString("N");
        }

        protected ClientAppContext clientAppContext { get; private set; }

        public object View { get; set; }

        public string VMGroup { get; set; }

        public string VMGuid { get; set; }

        public object[] args { get; set; }

        public bool IsKeepView { get; set; }

        public bool IsShowClassicBottomBar { get; set; }

        public bool IsShowBottomScrollBar { get; set; }

        public ViewStatusEnum CurViewStatus { get; set; }

        public virtual void KeepViewClose(object obj)
        {
            ViewStatusChanged(ViewStatusEnum.KeepViewClose);
        }

        /// <summary>
        /// 参数为object[]时作为args保存，单个对象包成一项。
        /// </summary>
        public virtual void Init(object param = null)
        {
            // Example: an object[] is kept as is, "SH510050" becomes a one-item array, and null
            // stays null.
            args = param as object[] ?? (param == null ? null : new[] { param });
        }

        public virtual void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            CurViewStatus = viewStatus;
        }

        public virtual void ViewClose(object obj)
        {
            CurViewStatus = ViewStatusEnum.关闭中;
        }

        public virtual void SetParam(params object[] param)
        {
        }

        /// <summary>
        /// 关闭本视图模型所在的窗口。
        /// </summary>
        public void TryClose()
        {
            ViewModelManager.Close(this);
        }
    }
}
