/*
 * Carries a security together with the list it came from, its scope, block, sort field, direction
 * and entries, so switching securities can keep the same list and order.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace WelbeVel.Model
{
    /// <summary>
    /// 一只证券及其所在列表的上下文（市场范围、排序），用于切换当前证券与打开详情。
    /// </summary>
    public class StockInfo
    {
        public string StockLabel { get; set; }

        public string StockName { get; set; }

        public StockTypeEnum StockType { get; set; }

        public MarketScopeEnum MarketScope { get; set; }

        public string MarketName { get; set; }

        public string BlockLabel { get; set; }

        public byte SortFieldId { get; set; }

        public string SortField { get; set; }

        /// <summary>
        /// ListSortDirection has Ascending 0 and Descending 1, the same values as SortTypeEnum, so
        /// casting between the two keeps the meaning.
        /// </summary>
        public ListSortDirection SortType { get; set; }

        /// <summary>
        /// 来源菜单代码。
        /// </summary>
        public string SourceMenuCode { get; set; }

        /// <summary>
        /// 即使与当前证券相同也要刷新。
        /// </summary>
        public bool IsForceRefresh { get; set; }

        /// <summary>
        /// 所在列表的证券。
        /// </summary>
        public List<StockInfo> CurStockLst { get; set; }
    }
}
