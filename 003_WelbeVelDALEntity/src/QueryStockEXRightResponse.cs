using WelbeVel.Model;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述查询个股除权的响应
    /// </summary>
    public class QueryStockEXRightResponse
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 除权数据集合。
        /// </summary>
        public List<StockExRightDataItem> EXRightDatas { get; set; }
    }
}
