using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询单个股票个人股交易信息的请求。
    /// </summary>
    public class RequestSingleStockTradingInformationRequest
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 起始行。
        /// </summary>
        public Int16 StartRow { get; set; }

        /// <summary>
        /// 行数量。
        /// </summary>
        public Int16 RowCount { get; set; }
    }
}
