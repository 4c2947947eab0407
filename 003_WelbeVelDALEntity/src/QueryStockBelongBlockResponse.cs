using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询板块成份股的响应。
    /// </summary>
    public class QueryStockBelongBlockResponse
    {
        /// <summary>
        /// 板块成份股列表。
        /// </summary>
        public List<QueryStockBelongBlockItem> StockBelongBlocks { get; set; }

    }
}
