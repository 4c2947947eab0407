/*
 * One trade row with its mode, time, price, volume, yield, settlement terms and further raw
 * fields.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 一笔债券成交。
    /// </summary>
    public class HistoryBondVolumeItem
    {
        public int Bargain { get; set; }
        /// <summary>
        /// Typed as BondTradeTypeEnum, so only codes 1 to 5 map to named modes.
        /// </summary>
        public BondTradeTypeEnum SoldWay { get; set; }
        /// <summary>
        /// 成交时间（10位时间戳）。
        /// </summary>
        public int SoldTime { get; set; }
        public decimal SoldPrice { get; set; }
        public long SoldVolume { get; set; }
        /// <summary>
        /// 收益率。
        /// </summary>
        public decimal PriceEarning { get; set; }
        /// <summary>
        /// 结算周期（T+n的n）。
        /// </summary>
        public int Settlement { get; set; }
        /// <summary>
        /// 结算方式：103多边净额，104逐笔全额。
        /// </summary>
        public int SettlementWay { get; set; }
        /// <summary>
        /// Type and Business are raw bytes; Number is a string and SoldFor an int, with no enum
        /// attached.
        /// </summary>
        public byte Type { get; set; }
        public byte Business { get; set; }
        public string Number { get; set; }
        public int SoldFor { get; set; }
        public decimal BorderPrice { get; set; }
    }
}
