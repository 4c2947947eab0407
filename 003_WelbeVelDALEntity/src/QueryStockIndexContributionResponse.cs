using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询指数贡献点（指数成份股贡献点等接口）
    /// </summary>
    public class QueryStockIndexContributionRequest
    {
        /// <summary>
        /// 市场类型，详见表1.4
        /// </summary>
        public Int16 MarketCode { get; set; }

        /// <summary>
        /// 排序类型 1只涨 2只跌
        /// </summary>
        public byte SortType { get; set; }

        /// <summary>
        /// 起始位置
        /// </summary>
        public Int16 StartSeq { get; set; }
        /// <summary>
        /// 请求数量
        /// </summary>
        public Int16 RowCount { get; set; }
    }

    /// <summary>
    /// 接口 查询指数贡献点（指数成份股贡献点等接口）返回值
    /// </summary>
    public class QueryStockIndexContributionResponse
    {
        /// <summary>
        /// 每个分组的总记录数
        /// </summary>
        public Int16 TotalNumber { get; set; }
        /// <summary>
        /// 每个分组的记录数
        /// </summary>
        public Int16 RecordNumber { get; set; }
        /// <summary>
        /// 查询指数贡献点列表
        /// </summary>
        public List<QueryStockIndexContributionItem> StockIndexContributions { get; set; }
    }

    /// <summary>
    /// 查询指数贡献点列表
    /// </summary>
    public class QueryStockIndexContributionItem
    {
        /// <summary>
        /// 证券代码
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 证券名称
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 贡献点
        /// </summary>
        public Int32 ContributionPoints { get; set; }
        /// <summary>
        /// 当日涨幅 PrintFloatVal()
        /// </summary>
        public Int16 RoseRateToday { get; set; }
    }
}
