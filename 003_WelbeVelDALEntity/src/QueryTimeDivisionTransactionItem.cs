using WelbeVel.Model;
using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述分笔成交数据的条目。
    /// </summary>
    public class QueryTimeDivisionTransactionItem
    {
        /// <summary>
        /// Row number of this tick within the queried range. Compare it with StartRow in the
        /// response to line up pages.
        /// </summary>
        public int RowNum { get; set; }
        /// <summary>
        /// 成交时间。
        /// </summary>
        public int TransactionTime { get; set; }
        /// <summary>
        /// 成交价格。
        /// </summary>
        public int TransactionPrice { get; set; }
        /// <summary>
        /// 成交买卖方向。
        /// </summary>
        public Int16 TransactionBuySell { get; set; }
        /// <summary>
        /// 成交现手。
        /// </summary>
        public int TransactionVol { get; set; }
        /// <summary>
        /// 持仓量。
        /// </summary>
        public int Position { get; set; }
    }
}
