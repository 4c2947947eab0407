using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券定价走势响应对象
    /// </summary>
    public class QueryBondBidTrendResponse
    {
        /// <summary>
        /// 获取或设置 - 成交量标志：0-无量；1-增量；2-全量
        /// </summary>
        public Byte Tag { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int32 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 债券定价走势数据项列表
        /// </summary>
        public List<QueryBondBidTrendItem> QueryBondBidTrendItems { get; set; }       
    }
}
