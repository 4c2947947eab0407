using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券定价走势请求对象
    /// </summary>
    public class QueryBondBidTrendRequest
    {
        /// <summary>
        /// 获取或设置 - 请求返回的数量
        /// </summary>
        public Int16 Numb { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int32 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String Stocklabel { get; set; }

    }
}
