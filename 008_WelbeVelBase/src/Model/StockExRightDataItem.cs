/*
 * One ex-rights event on a date; share and dividend figures are decimals, so fractional ratios
 * keep full precision.
 */
using System;

namespace WelbeVel.Model
{
    /// <summary>
    /// 一次除权：送股、配股、配股价、分红。
    /// </summary>
    public class StockExRightDataItem
    {
        public DateTime DateTime { get; set; }

        public decimal SendShare { get; set; }

        public decimal WithShare { get; set; }

        public decimal Shares { get; set; }

        public decimal DividendShare { get; set; }
    }
}
