using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述关键词查询股票中结果的条目
    /// </summary>
    public class QueryStockByKeywordItem
    {
        /***
         * 股票代码。
         * 
         * #Type Varchar(8)
        */
        public string StockLabel { get; set; }

        /***
         * 股票名称。
         * 
         * #Type Varchar(20)
         */
        public string StockName { get; set; }

        /// <summary>
        /// 证券种类。
        /// </summary>
        public byte StockType { get; set; }

        /// <summary>
        /// 价格精度。
        /// </summary>
        public byte PriceDigit { get; set; }

        /// <summary>
        /// 最新价。
        /// </summary>
        public decimal NewPrice { get; set; }

        /// <summary>
        /// 今日涨幅。
        /// </summary>
        public decimal RoseRateToday { get; set; }
    }
}
