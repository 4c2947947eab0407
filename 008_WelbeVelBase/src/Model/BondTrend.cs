/*
 * Header values for a trend series plus its data points. StartRow is a short here, unlike the int
 * StartRow of the other paged models.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券即时走势（3358）：价格为原始整数。
    /// </summary>
    public class BondTrend
    {
        public byte InfoLandminesNum { get; set; }
        public byte Rate { get; set; }
        public byte YieldMark { get; set; }
        public short StartRow { get; set; }
        public List<BondTrendDataItem> BondTrendDataLst { get; set; }
    }
}
