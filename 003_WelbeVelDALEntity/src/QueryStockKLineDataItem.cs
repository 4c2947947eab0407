using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述K线数据项。
    /// </summary>
    public class QueryStockKLineDataItem
    {
        /// <summary>
        /// K线日期和时间。
        /// 
        /// #Type YYYYMMDD
        /// </summary>
        public DateTime KLineDateTime { get; set; }
        /// <summary>
        /// 开盘价。
        /// 
        /// 单位：厘，缩小1000倍，取值范围为[0.000,99999.999]。
        /// 如当价为20000时，真实价格为20.000元。
        /// </summary>
        public decimal OpenPrice { get; set; }
        /// <summary>
        /// 最高价。
        /// 单位：厘，缩小1000倍，取值范围为[0.000,99999.999]。
        /// 如当价为20000时，真实价格为20.000元。
        /// </summary>
        public decimal HighPrice { get; set; }
        /// <summary>
        /// 最低价。
        /// 单位：厘，缩小1000倍，取值范围为[0.000,99999.999]。
        /// 如当价为20000时，真实价格为20.000元。
        /// </summary>
        public decimal LowPrice { get; set; }
        /// <summary>
        /// 收盘价。
        /// 
        /// 单位：厘，缩小1000倍，取值范围为[0.000,99999.999]。
        /// 如当价为20000时，真实价格为20.000元。
        /// </summary>
        public decimal ClosePrice { get; set; }
        /// <summary>
        /// 成交量。
        /// 单位：成交量的单位，缩小100倍，取值范围为[0.00,999999999.99]。
        /// 如当量为200时，真实成交量为2手。
        /// </summary>
        public decimal Volume { get; set; }
        /// <summary>
        /// 成交金额。
        /// 单位：元，取值范围为[0,999999999999]。
        /// </summary>
        public long Amount { get; set; }
        /// <summary>
        /// 持仓量。
        /// 
        /// 内盘成交量。
        /// </summary>
        public int? Position { get; set; }
    }
}
