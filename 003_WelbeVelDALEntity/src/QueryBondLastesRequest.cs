using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券最新报价请求对象
    /// </summary>
    public class QueryBondLastesRequest
    {
        /// <summary>
        /// 获取或设置 - 方式（0-成交；1-询价；2-报价）
        /// </summary>
        public Byte Way { get; set; }
        /// <summary>
        /// 获取或设置 - 属性
        /// </summary>
        public Int16 Property { get; set; }
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String Stocklabel { get; set; }       
    }
}
