using System;

namespace WelbeVel.Frameworks
{
    /// <summary>
    /// 列表滚动到底部。
    /// </summary>
    public class ScrollEndEventArgs : EventArgs
    {
    }
}
