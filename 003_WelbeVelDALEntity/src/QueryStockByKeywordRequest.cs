using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述通过关键词查询股票数据的请求
    /// </summary>
    public class QueryStockByKeywordRequest
    {
        /// <summary>
        /// 关键词。
        /// </summary>
        public string Keyword { get; set; }

        /// <summary>
        /// 数据分类分组信息。
        /// 
        /// #Type Integer 
        /// </summary>
        public Int16 Sign { get; set; }

        /// <summary>
        /// 市场代码，形如 0|1|64|128|256|512|1024|2048，
        /// 按需求自增相加，比如 1|256。
        /// </summary>
        public string MarketCode { get; set; }
    }
}
