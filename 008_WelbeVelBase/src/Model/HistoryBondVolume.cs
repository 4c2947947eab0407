/*
 * One page of trade rows with its price digit count, start row and total row count for paging.
 */
using System.Collections.Generic;

namespace WelbeVel.Model
{
    /// <summary>
    /// 债券历史分笔成交（3353）：价格已按PriceDigit换算。
    /// </summary>
    public class HistoryBondVolume
    {
        public byte PriceDigit { get; set; }
        public int StartRow { get; set; }
        public int TotalCount { get; set; }
        public List<HistoryBondVolumeItem> QueryHistoryBondVolumeItems { get; set; }
    }
}
