using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询期权详情响应对象
    /// </summary>
    public class QuertOptionInformationResponse
    {
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 证券名称
        /// </summary>
        public String StockName { get; set; }
        /// <summary>
        /// 获取或设置 - 小数位：缺省为3（与相关个股价格的位数类似）
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 现价
        /// </summary>
        public Int32 NewPrice { get; set; }
        /// <summary>
        /// 获取或设置 - 昨日收盘价
        /// </summary>
        public Int32 LastClosePrice { get; set; }
        /// <summary>
        /// 获取或设置 - 期权全盘信息大小
        /// </summary>
        public Int16 StructureSize { get; set; }
        /// <summary>
        /// 获取或设置 - 期权详情
        /// </summary>
        public List<OptionInformationItem> OptionInformationItems { get; set; }
    }
}
