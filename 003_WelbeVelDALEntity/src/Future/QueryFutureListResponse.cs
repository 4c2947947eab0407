using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity.Future
{
    /// <summary>
    /// Response to the futures list query. TotalCount is the size of the whole market, while
    /// RowCount is the number of rows sent back, which can be smaller when paging by Serial and
    /// RequestNumber. Prices in each item are raw Int32 values; PriceDigit in the same item gives
    /// the number of decimal places used to read them.
    /// </summary>
    public class QueryFutureListResponse
    {
        /// <summary>
        /// 列表范围
        /// </summary>
        public Int16 ListRange { get; set; }

        /// <summary>
        /// 列表字段属性
        /// </summary>
        public Int64 ListAttribute { get; set; }

        /// <summary>
        /// 当前市场总数
        /// </summary>
        public Int16 TotalCount { get; set; }

        /// <summary>
        /// 下返的条数
        /// </summary>
        public Int32 RowCount { get; set; }

        /// <summary>
        /// 期货列表响应数据
        /// </summary>
        public List<QueryFutureListItem> QueryFutureListItems { get; set; }
    }

    /// <summary>
    /// 期货列表响应数据
    /// </summary>
    public class QueryFutureListItem
    {
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 股票名
        /// </summary>
        public string StockName { get; set; }

        /// <summary>
        /// 每手股数
        /// </summary>
        public Int16 VolUnit { get; set; }

        /// <summary>
        /// 价格小数位数
        /// </summary>
        public byte PriceDigit { get; set; }

        /// <summary>
        /// 股票类型
        /// </summary>
        public byte StockType { get; set; }

        /// <summary>
        /// 价格
        /// </summary>
        public Int32 NewPrice { get; set; }

        /// <summary>
        /// 昨收
        /// </summary>
        public Int32 LastClosePrice { get; set; }

        /// <summary>
        /// 今开
        /// </summary>
        public Int32 OpenPrice { get; set; }

        /// <summary>
        /// 今日最高
        /// </summary>
        public Int32 HighPrice { get; set; }

        /// <summary>
        /// 今日最低
        /// </summary>
        public Int32 LowPrice { get; set; }

        /// <summary>
        /// 昨仓
        /// </summary>
        public Int32 BuyLastInvertory { get; set; }

        /// <summary>
        /// 昨日结算价
        /// </summary>
        public Int32 LastSettlementPrice { get; set; }

        /// <summary>
        /// 仓差
        /// </summary>
        public Int32 BuyInvertory { get; set; }

        /// <summary>
        /// 今日结算价
        /// </summary>
        public Int32 SettlementPrice { get; set; }

        /// <summary>
        /// 总金额
        /// </summary>
        public Int32 Amount { get; set; }

        /// <summary>
        /// 总量
        /// </summary>
        public Int32 Volume { get; set; }

        /// <summary>
        /// 今日保证金
        /// </summary>
        public Int64 DayDeposit { get; set; }

        /// <summary>
        /// 昨日保证金
        /// </summary>
        public Int64 LastDayDeposit { get; set; }

        /// <summary>
        /// 是否是主力合约
        /// </summary>
        public byte FuturesMainLabel { get; set; }

        /// <summary>
        /// 现手
        /// </summary>
        public Int16 NumberData { get; set; }

        /// <summary>
        /// 最小变动价格
        /// </summary>
        public Int32 BasisOfPrice { get; set; }

        /// <summary>
        /// 最小跳变数量
        /// </summary>
        public Int32 BasisOfNumber { get; set; }

        /// <summary>
        /// 前前收价
        /// </summary>
        public Int32 ThreePreviousClosePrice { get; set; }

        /// <summary>
        /// 期货板块名称
        /// </summary>
        public string VarietyName { get; set; }
    }
}
