using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 请求股票名称的响应类。
    /// </summary>
    public class QueryStockNameResponse
    {
        /// <summary>
        /// 市场范围。
        /// </summary>
        public Int16 MarketScope { get; set; }
        /// <summary>
        /// 返回的数据包标志。
        /// 
        /// 通过此标志将分成多个Push响应包返回的数据合并。
        /// </summary>
        public Int16 PackageID { get; set; }
        /// <summary>
        /// 行总数。
        /// </summary>
        public Int16 TotalRowCount { get; set; }
        /// <summary>
        /// 当前数据包中行的数量。
        /// </summary>
        public Int16 ItemCount { get; set; }
        /// <summary>
        /// 股票名称集合。
        /// </summary>
        public List<QueryStockNameItem> StockNameLst { get; set; }
    }
}
