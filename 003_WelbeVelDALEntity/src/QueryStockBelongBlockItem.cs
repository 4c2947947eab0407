using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股票所属板块条目的数据项
    /// </summary>
    public class QueryStockBelongBlockItem
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 股票价格精度
        /// </summary>
        public byte PriceDigit { get; set; }
        /// <summary>
        /// 最新价格
        /// </summary>
        public int NewPrice { get; set; }

        /// <summary>
        /// 涨幅
        /// </summary>
        public decimal RoseRateToday { get; set; }

        /// <summary>
        /// 板块证券代码，2 位。
        /// 
        /// #Type AUTO_INCREMENT Board index number
        /// </summary>
        public Int16 StockBloakId { get; set; }
    }
}
