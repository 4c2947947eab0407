/*
 * Window states numbered 0 to 3, with None as the default zero value.
 */
namespace WelbeVel.Model.Enums
{
    /// <summary>
    /// 本地委托程序的窗口状态：无窗口、嵌入主窗口、独立、弹出。
    /// </summary>
    public enum BrivifenTradeWindowStatusEnum
    {
        None = 0,
        Embedded = 1,
        Free = 2,
        Poped = 3
    }
}
