using WelbeVel.Base;
using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    #region 请求参数
    /// <summary>
    /// 获取分时数据协议请求参数
    /// </summary>
    public class QueryHistoryTimeSharingRequest
    {
        /// <summary>
        /// 产品代码
        /// </summary>
        public String StockLabel { get; set; }
        /// <summary>
        ///0：数据最后一段，非最后一段填1，可理解为数据终止标识位
        /// </summary>
        public char Lastdata { get; set; }
        /// <summary>
        /// 数据是否有中断填 1，无中断填0
        /// </summary>
        public char Databreak { get; set; }
        /// <summary>
        /// Selects which trend data is returned; char, like Lastdata and Databreak.
        /// </summary>
        public char TrendMask { get; set; }
        /// <summary>
        /// 数据段起始位置，从0开始，填0表示从最新数据起
        /// </summary>
        public short DataLocation { get; set; }
        /// <summary>
        /// 请求的数据条数
        /// </summary>
        public short DataNumb { get; set; }
        /// <summary>
        /// 日期
        /// </summary>
        public string DateTime { get; set; }
    }
    #endregion
    /// <summary>
    /// 获取分时数据协议应答数据
    /// </summary>
    public class QueryHistoryTimeSharingResponse
    {
        /// <summary>
        /// 分时数据掩码
        /// </summary>
        public char TrendDataMask { get; set; }
        /// <summary>
        /// 返回数据开始位置，我们可以把从0点开始记录数据，到现在交易时间的记录数看成一个有序的队列，该字段指示这段记录中，本协议所返回数据之前的数据个数，如果该字段为0，表示第一个数据被包含在本次应答数据中
        /// </summary>
        public short DataLocation { get; set; }
        /// <summary>
        /// 返回数据个数
        /// </summary>
        public short RecordCount { get; set; }
        /// <summary>
        /// 返回分时数据
        /// </summary>
        public List<HistoryTimeSharingItem> HistoryTimeSharingDatas { get; set; }
        /// <summary>
        /// 当前请求的数据序列中的第一个数据时间点，时间格式为：DateTime：DataMarker = 0时， = year << 20 + month << 16 + day << 11 + trade_minute，只包含年月日 DataMarker = 1时， = year << 20 + month << 16 + day << 11 + trade_minute 只包含时间（分）
        /// </summary>
        public Int32 Date { get; set; }
        /// <summary>
        /// 当前时间的上一个数据的价格（价格精度和 WH_Quotation.dll的价格精度一致）
        /// </summary>
        public decimal LastPrice { get; set; }
        /// <summary>
        /// 通过分时数据索引当前交易商品所处的交易阶段. 0 - 9 或wh_const.TRADE_STATE_AUCTION_MARKET (9:15:00~9:30:00市场售出)	1 - 10 或wh_const.TRADE_STATE_CONTIUOUS (9:30:01—11:29:59 11:30:01—12:59:59连续竞价)	2 - 4 或wh_const.TRADE_STATE_AUCTION_CLOSE (15:00:00-15:30:00—连续竞价时段)
        /// </summary>
        public char TradingTrend { get; set; }
        /// <summary>
        /// 交易产品的交易时间段，可以多个时间段同时存在
        /// </summary>
        public List<QueryHistoryTimeSharingTradeTime> TradeTimes { get; set; }
        /// <summary>
        /// 当日的走势总数
        /// </summary>
        public Int32 TotalValueCount { get; set; }
        /// <summary>
        /// 分时一条代表几分钟（1或5 或30）
        /// </summary>
        public Int32 Interval { get; set; } = 1;
    }

    /// <summary>
    /// 交易产品的交易时间段，可以多个时间段同时存在
    /// </summary>
    public class QueryHistoryTimeSharingTradeTime
    {
        /// <summary>
        /// Session start minute; a session is one mOpen to mEnd pair, and several may exist per
        /// day.
        /// </summary>
        public Int16 mOpen { get; set; }
        /// <summary>
        /// Session end minute, paired with mOpen.
        /// </summary>
        public Int16 mEnd { get; set; }
    }
}
