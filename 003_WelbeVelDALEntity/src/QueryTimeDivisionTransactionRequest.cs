using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询股票的分笔成交数据的请求。
    /// 
    /// 包含了请求的股票代码，开始行索引和行数量。
    /// </summary>
    public class QueryTimeDivisionTransactionRequest
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// K线查询起始行。
        /// </summary>
        public int StartRow { get; set; }
        /// <summary>
        /// 行数量。
        /// </summary>
        public Int16 RowCount { get; set; }
    }
}
