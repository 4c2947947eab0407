using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询债券走势响应对象
    /// </summary>
    public class QueryBondTrendResponse
    {
        /// <summary>
        /// 获取或设置 - 收益标记（0-输出收益，通过万分化位数传递,价格数据项的出参Yield用于传递收益率）；1-输出IOPV估值（当前只在净值型基金使用，价格走势数据项的出参Yield用于传递估值）；2-不输出；
        /// </summary>
        public Byte YieldMark { get; set; }
        /// <summary>
        /// 获取或设置 - 信息地雷数（信息地雷用于走势图上显示公告、停牌等信息。为0时，后续IDATAAT结构不存在）
        /// </summary>
        public Byte InfoLandminesNum { get; set; }
        /// <summary>
        /// 获取或设置 - 费率（值为万分负，在YieldMark为2时无此字段）
        /// </summary>
        public Byte Rate { get; set; }
        /// <summary>
        /// 获取或设置 - 启始行
        /// </summary>
        public Int16 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 债券走势数据项列表
        /// </summary>
        public List<QueryBondTrendDataItem> BondTrendDataLst { get; set; }
    }
}
