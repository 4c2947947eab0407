/*
 * Trade modes 1 to 5. Each Description attribute repeats its member name, so a description lookup
 * yields the same text.
 */
using System.ComponentModel;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券交易方式，值即行情协议中的方式码。
    /// </summary>
    public enum BondTradeTypeEnum
    {
        [Description("匹配")]
        匹配 = 1,
        [Description("协商")]
        协商 = 2,
        [Description("点击")]
        点击 = 3,
        [Description("询价")]
        询价 = 4,
        [Description("竞买")]
        竞买 = 5
    }
}
