using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询股票名称条目
    /// </summary>
    public class QueryStockNameItem
    {
        /// <summary>
        /// 股票代码。
        /// 
        /// #Type Varchar(8)
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 股票名称。
        /// 
        /// #Type Varchar(20)
        /// </summary>
        public string StockName { get; set; }
    }
}
