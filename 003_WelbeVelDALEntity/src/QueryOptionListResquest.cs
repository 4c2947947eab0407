using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询期权列表请求对象
    /// </summary>
    public class QueryOptionListResquest
    {
        /// <summary>
        /// 获取或设置 - 请求类型
        /// </summary>
        public Byte RequestType { get; set; }
        /// <summary>
        /// 获取或设置 - 证券属性
        /// </summary>
        public Int64 RequestMark { get; set; }
        /// <summary>
        /// 获取或设置 - 证券代码（为空时按照StockLabel 查询）
        /// </summary>
        public String[] OptionLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 个股证券代码（RequestType为nBINARY_OPTION_MAJOR_CONTRACT时生效）
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        /// 获取或设置 - 市场
        /// </summary>
        public Int16 MarketCode { get; set; }
        /// <summary>
        /// 获取或设置 - 市场类型（保留字段）
        /// </summary>
        public Byte MarkertType { get; set; }
        /// <summary>
        /// 获取或设置 - 排序域
        /// 合约编码 1
        /// 剩余年限 2
        /// 虚拟波动率 3
        /// 杠杆比率 4
        /// 溢价率 5
        /// 时间损耗 6
        /// 最新指标 7
        /// 涨跌幅 8
        /// 最新价 9
        /// 委买量 10
        /// 委卖量 11
        /// 总成交量 12
        /// 总成交金额 13
        /// 委买价 14
        /// 委卖价 15
        /// 价格变化的速度 16
        /// 昨收盘价 17
        /// </summary>
        public Byte SortFieldId { get; set; }
        /// <summary>
        /// 获取或设置 - 排序类型
        /// </summary>
        public System.ComponentModel.ListSortDirection SortType { get; set; }
        /// <summary>
        /// 获取或设置 - 交易类型 交易类型（0-实值，1-虚值，-1-全部）
        /// </summary>
        public Byte DealType { get; set; }
        /// <summary>
        /// 获取或设置 - 合约类型 （ 0-认沽, 1-认购，D2-全部）
        /// </summary>
        public Byte ContractType { get; set; }
        /// <summary>
        /// 获取或设置 - 起始行
        /// </summary>
        public Int16 StartRow { get; set; }
        /// <summary>
        /// 获取或设置 - 请求行数（缺省为5000）
        /// </summary>
        public Int16 Numb { get; set; }
    }
}
