using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 债券定价走势数据项
    /// </summary>
    public class QueryBondBidTrendItem
    {
        /// <summary>
        /// 获取或设置 - 交易时间:HHMMSS
        /// </summary>
        public Int32 TrendTime { get; set; }
        /// <summary>
        /// 获取或设置 - 成交价
        /// </summary>
        public Nullable<Decimal> Price { get; set; }
        /// <summary>
        /// 获取或设置 - 成交量
        /// </summary>
        public Int64 Volume { get; set; }
        /// <summary>
        /// 获取或设置 - 收益率
        /// </summary>
        public decimal Yield { get; set; }
    }
}
