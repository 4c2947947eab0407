using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询历史债券成交响应对象
    /// </summary>
    public class QueryHistoryBondVolumeResponse
    {
        /// <summary>
        /// 获取或设置 - 小数位：缺省为0
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 属性 
        /// </summary>
        public Int16 Attribute { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int32 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 总数量(最大600条)
        /// </summary>
        public Int32 TotalCount { get; set; }
        /// <summary>
        /// 获取或设置 - 历史债券成交列表
        /// </summary>
        public List<QueryHistoryBondVolumeItem> QueryHistoryBondVolumeItems { get; set; }
    }
}
