using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询期权合约列表请求对象
    /// </summary>
    public class QueryOptionMergeListRequest
    {
        /// <summary>
        /// 获取或设置 - 证券代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 匹配日期
        /// </summary>
        public Int32 Date { get; set; }
        /// <summary>
        /// 获取或设置 - 证券属性
        /// </summary>
        public Int64 RequestMark { get; set; }
        /// <summary>
        /// 获取或设置 - 合约类型（ 0-认购, 1-认沽，D2-全部）
        /// </summary>
        public Byte ContractType { get; set; }
        /// <summary>
        /// 获取或设置 -行情排序指标：
        /// 行权价（0）
        /// 最新指标（1）
        /// 涨跌幅（2）
        /// 成交量（3）
        /// 持仓量（4）
        /// 委卖价（5）
        /// 委买价（6）
        /// </summary>
        public Byte SortFieldId { get; set; }
        /// <summary>
        /// 获取或设置 -排序方式
        /// </summary>
        public System.ComponentModel.ListSortDirection SortType { get; set; }
        /// <summary>
        /// 获取或设置 - 允许为空
        ///  0-实值(ITM)虚值(OTM,),1-实值(ITM), 2-虚值(OTM), 
        ///  3-剩余日期相近的两个月的实值和虚值期权 ，
        ///  4-剩余交易的期权ContractType=-1全部有效,0-认沽(Put) 1-认购(Call)
        /// </summary>
        public Byte SortOptionType { get; set; }
        /// <summary>
        /// 获取或设置 - 起始行
        /// </summary>
        public Int16 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 返回行数（缺省为5000）
        /// </summary>
        public Int16 Numb { get; set; }
    }
}
