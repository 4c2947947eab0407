using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述通过关键词查询股票的响应。
    /// </summary>
    public class QueryStockByKeywordResponse
    {
        /// <summary>
        /// 股票记录列表。
        /// </summary>
        public List<QueryStockByKeywordItem> Stocks { get; set; }
    }
}
