/*
 * Valuation bases 1 to 3, each Description repeating its member name for display lookups.
 */
using System.ComponentModel;

namespace WelbeVel.Model.Enums
{
    /// <summary>
    /// 债券估值方式。
    /// </summary>
    public enum BondValuationTypeEnum
    {
        [Description("净价")]
        净价 = 1,
        [Description("全价")]
        全价 = 2,
        [Description("收益率")]
        收益率 = 3
    }
}
