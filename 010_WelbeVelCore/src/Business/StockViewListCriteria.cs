/*
 * Plain settable options that the quote service reads when building a list request.
 */
using System.ComponentModel;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 行情列表的查询条件：市场范围与排序，债券列表另有市场与列表类型。
    /// </summary>
    public class StockViewListCriteria
    {
        public MarketScopeEnum MarketScope { get; set; }

        /// <summary>
        /// 列表的证券类型，如债券、可转债。
        /// </summary>
        public StockTypeEnum StockType { get; set; }

        /// <summary>
        /// 排序字段码，0为默认顺序。
        /// </summary>
        public byte SortFieldId { get; set; }

        /// <summary>
        /// Only used when SortFieldId is nonzero: Ascending becomes 1 in the request, anything else
        /// 2.
        /// </summary>
        public ListSortDirection SortType { get; set; }

        /// <summary>
        /// 债券列表的市场；给出时列表取自3359（连同BondListType），否则取自5990。
        /// </summary>
        public BondMarketScopeEnum? BondMarketScope { get; set; }

        /// <summary>
        /// Read only when BondMarketScope has a value.
        /// </summary>
        public BondListTypeEnum BondListType { get; set; }
    }
}
