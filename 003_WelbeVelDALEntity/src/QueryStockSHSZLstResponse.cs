using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// Reply to QueryStockSHSZLstRequest. TotalRowCount counts every row that matches on the
    /// server, while RowCount counts only the rows in this reply. Paging ends once StartSeq plus
    /// the rows received reaches TotalRowCount. Check RequestStatus before trusting the list.
    /// </summary>
    public class QueryStockSHSZLstResponse
    {
        /// <summary>
        /// 固定值。
        /// 
        /// 对应请求中的 MarketScope。
        /// </summary>
        public ushort MarketScope { get; set; }
        /// <summary>
        /// 域属性。
        /// 
        /// 对应请求中的域属性。
        /// </summary>
        public Int32 FieldAttn { get; set; }
        /// <summary>
        /// 总行数。
        /// 
        /// 满足服务器条件的总行数。
        /// </summary>
        public Int16 TotalRowCount { get; set; }
        /// <summary>
        /// 记录的数量。
        /// 
        /// 股票价格列表的数量。
        /// </summary>
        public Int16 RowCount { get; set; }
        /// <summary>
        /// 股票列表。
        /// </summary>
        public List<QueryStockSHSZItem> StockSHSZLst { get; set; }
        /// <summary>
        /// 请求状态编号。
        /// </summary>
        public RequestStatusEnum RequestStatus { get; set; }
    }
}
