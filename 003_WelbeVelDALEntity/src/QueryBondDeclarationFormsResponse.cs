using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券报价响应对象
    /// </summary>
    public class QueryBondDeclarationFormsResponse
    {
        /// <summary>
        /// 获取或设置 - 价格小数位（3或4 ）
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 获取或设置 - 属性：用2进制表示 代表是否隐藏面值（百元利息、到期金额、票面利率、剩余年限、派息方式）、除权除息状态、成交方式（nQuery类型为报价时使用）属性DeclareTime.FieldAuth|0x8000 4-1:1时表示最新报价（nQuery类型为报价时有效）、属性DeclareTime.FieldAuth|0x8000 4-2:1时表示价格为收益率（nQuery类型为报价时,即询价是收益率情形时有效）
        /// </summary>
        public Int16 Attribute { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行（上传值）
        /// </summary>
        public Int32 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 报价总数
        /// </summary>
        public Int32 TotalCount { get; set; }
        /// <summary>
        /// 获取或设置 - 债券报价列表
        /// </summary>
        public List<QueryBondLatestDeclarationiItem> QueryBondLatestDeclarationiItems { get; set; }
    }
}
