/*
 * Lists the scopes a list view can be limited to, each with a Chinese caption in
 * DescriptionAttribute; All is 0, so an unset scope reads as All, and the last two members use
 * Chinese identifiers that name-based matching must use as written.
 */
using System.ComponentModel;

namespace WelbeVel.Model
{
    /// <summary>
    /// 列表的市场范围。
    /// </summary>
    public enum MarketScopeEnum
    {
        [Description("全部")]
        All = 0,
        [Description("人民币交易")]
        Bond_RMB_Trade = 1,
        [Description("外币交易")]
        Bond_ForCurrency_Trade = 2,
        [Description("我的债券")]
        Bond_UserOwn = 3,
        [Description("上清所托管")]
        Bond_SHInterbankSettleClear = 4,
        [Description("上交所托管")]
        Bond_SHExchangeSettleClear = 5,
        [Description("深交所托管")]
        Bond_SZExchangeSettleClear = 6,
        [Description("我的合作券")]
        Bond_Myjointstock = 7,
        [Description("上海现券")]
        上海现券 = 8,
        [Description("深圳现券")]
        深圳现券 = 9
    }
}
