namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 主窗口各区域的信号分组名。
    /// </summary>
    public static class SHELLSIGNAL
    {
        /// <summary>
        /// 主窗口右侧详情区。
        /// </summary>
        public const string SHELLRightChild = "SHELLRightChild";
    }
}
