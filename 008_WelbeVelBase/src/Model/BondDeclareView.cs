/*
 * Selects the quote query view; only the merged view is defined.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 债券报价查询（3354/3356）的方式：Merge为各交易方式合并。
    /// </summary>
    public enum BondDeclareView
    {
        Merge = 0
    }
}
