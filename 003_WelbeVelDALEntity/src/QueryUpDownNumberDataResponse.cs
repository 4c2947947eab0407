using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询股市涨跌数据的响应集。
    /// </summary>
    public class QueryUpDownNumberDataResponse
    {
        /// <summary>
        /// 上涨的数量。
        /// </summary>
        public Int16 RisingCount { get; set; }
        /// <summary>
        /// 平盘数量。
        /// </summary>
        public Int16 FlatCount { get; set; }
        /// <summary>
        /// 下跌数量。
        /// </summary>
        public Int16 DownCount { get; set; }
        /// <summary>
        /// 均价。
        /// </summary>
        public Int32 AveragePrice { get; set; }
        /// <summary>
        /// 加权均价。
        /// </summary>
        public Int32 TheWeightedAverage { get; set; }
        /// <summary>
        /// 流通市值。
        /// </summary>
        public Int32 CirculationValue { get; set; }
        /// <summary>
        /// 总市值。
        /// </summary>
        public Int32 TotalValue { get; set; }
    }
}
