using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询可转债请求对象
    /// </summary>
    public class QueryConvBondRequest
    {
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 证券属性
        /// </summary>
        public Int64 RequestMark { get; set; }
    }
}
