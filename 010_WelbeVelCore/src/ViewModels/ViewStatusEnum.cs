/*
 * Aliases share values, so a comparison against any alias matches all of its names, and ToString
 * of such a value may print any one of them.
 */
namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 视图状态。宿主只发出初始、显示、隐藏、停用、关闭中五种状态，其余名称是同一状态的别名。
    /// </summary>
    public enum ViewStatusEnum
    {
        初始 = 0,
        显示 = 1,
        Showing = 显示,
        Actived = 显示,
        Actice = 显示,
        Active = 显示,
        启动完成 = 显示,
        Foreground = 显示,
        Hide = 2,
        Inactive = Hide,
        关闭中 = 3,
        Closed = 关闭中,
        KeepViewClose = 关闭中,
        DeActive = 4,
        Inactived = DeActive,
        Background = DeActive,
        挂起完成 = DeActive
    }
}
