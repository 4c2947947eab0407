/*
 * Holds a list of bid tick items together with the row number they start from.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券即时分笔（3357）：价格为原始整数。
    /// </summary>
    public class BondBidTrend
    {
        public int StartRow { get; set; }
        public List<BondBidTrendItem> QueryBondBidTrendItems { get; set; }
    }
}
