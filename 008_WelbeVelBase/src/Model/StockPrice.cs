/*
 * Holds one security's quote snapshot; IncreasePrecision gives the decimal places of rise-type
 * figures. Outer volume is derived, not stored: Volume 10000 with InnerVol 3800 gives 6200.
 * LastBaseDataUpDataTime is a ten-digit timestamp, so it counts seconds, and IsHave5990BaseInfo
 * marks whether list-query base data is already present.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 一只证券的行情快照（价格已按价格精度换算），存于行情缓存，按代码共用一个对象。
    /// </summary>
    public class StockPrice
    {
        public string StockLabel { get; set; }
        public string StockName { get; set; }
        public string StockDisplayCode { get; set; }
        public StockTypeEnum StockType { get; set; }
        /// <summary>
        /// 价格小数位数。
        /// </summary>
        public byte PriceDigit { get; set; }
        /// <summary>
        /// 涨幅类数值的小数位数。
        /// </summary>
        public byte IncreasePrecision { get; set; }
        public decimal LastClosePrice { get; set; }
        public decimal LastRealClosePrice { get; set; }
        public decimal NewPrice { get; set; }
        public decimal OpenPrice { get; set; }
        public decimal HighPrice { get; set; }
        public decimal LowPrice { get; set; }
        /// <summary>
        /// RoseToday sits beside RoseRateToday, whose percent units mean 1.5 stands for a 1.5% rise
        /// rather than 0.015.
        /// </summary>
        public decimal RoseToday { get; set; }
        /// <summary>
        /// 涨幅（百分数）。
        /// </summary>
        public decimal RoseRateToday { get; set; }
        public decimal Amplitude { get; set; }
        public decimal TurnoverRate { get; set; }
        public decimal VolPercentage { get; set; }
        /// <summary>
        /// 涨速（百分数）。
        /// </summary>
        public decimal RaisingSpeed { get; set; }
        public decimal PE { get; set; }
        public decimal PB { get; set; }
        public decimal TotalValue { get; set; }
        public decimal CirculationValue { get; set; }
        /// <summary>
        /// Volume and Amount are long, so large totals fit, and Amount holds whole units only.
        /// </summary>
        public long Volume { get; set; }
        public long Amount { get; set; }
        /// <summary>
        /// 内盘成交量（外盘为成交量减内盘）。
        /// </summary>
        public long InnerVol { get; set; }
        /// <summary>
        /// 基础数据最近更新时间（10位时间戳）。
        /// </summary>
        public long LastBaseDataUpDataTime { get; set; }
        /// <summary>
        /// 是否已有列表（5990等）查得的基础数据。
        /// </summary>
        public bool IsHave5990BaseInfo { get; set; }
    }
}
