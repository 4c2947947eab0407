using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券走势请求对象
    /// </summary>
    public class QueryBondTrendRequest
    {
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String Stocklabel { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int16 StartRow { get; set; }
    }
}
