/*
 * Declares the members the host uses on every plugin view model: identity and grouping by VMGroup
 * and VMGuid, the attached view, display flags, arguments and lifecycle calls.
 */
using WelbeVel.Core.ViewModels;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 插件视图模型：由宿主按名称创建，Init传入参数，视图状态变化与关闭由宿主通知。
    /// </summary>
    public interface IPluginViewModel
    {
        object View { get; set; }

        string VMGroup { get; set; }

        string VMGuid { get; set; }

        object[] args { get; set; }

        bool IsKeepView { get; set; }

        bool IsShowClassicBottomBar { get; set; }

        bool IsShowBottomScrollBar { get; set; }

        ViewStatusEnum CurViewStatus { get; set; }

        void KeepViewClose(object obj);

        void Init(object param = null);

        void ViewStatusChanged(ViewStatusEnum viewStatus);

        void ViewClose(object obj);

        void SetParam(params object[] param);
    }
}
