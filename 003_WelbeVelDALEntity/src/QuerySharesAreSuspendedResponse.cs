using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 查询交易状态
    /// </summary>
    public class QuerySharesAreSuspendedRequest
    {
        /// <summary>
        /// 代码
        /// </summary>
        public string StockLabel { get; set; }

        /// <summary>
        /// 请求标志（国内股票：1=沪A，2=深A，国内基金：1=沪，2=深）（港美股：0）
        /// </summary>
        public Int32 RequestMark { get; set; }
    }

    /// <summary>
    /// 查询交易状态
    /// </summary>
    public class QuerySharesAreSuspendedResponse
    {
        /// <summary>
        /// 返回标志
        /// </summary>
        public Int32 TagOfResponse { get; set; }
        /// <summary>
        /// 代码
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public byte TradingStatus { get; set; }
        /// <summary>
        /// 停牌状态
        /// </summary>
        public byte SuspensionStatus { get; set; }
        /// <summary>
        /// 停牌开始时间
        /// </summary>
        public uint SuspensionStartTime { get; set; }
        /// <summary>
        /// 停牌结束时间
        /// </summary>
        public uint SuspendedEndTime { get; set; }
        /// <summary>
        /// 恢复交易方式
        /// </summary>
        public byte ResumptionTradingType { get; set; }
        /// <summary>
        /// 退市起始时间
        /// </summary>
        public uint DelistedStratDate { get; set; }
        /// <summary>
        /// 退市结束时间
        /// </summary>
        public uint DelistedEndDate { get; set; }
        /// <summary>
        /// 距退市剩余天数
        /// </summary>
        public ushort DelistedRemainingDays { get; set; }
        /// <summary>
        /// 退市扩展简称
        /// </summary>
        public string ExtensionAbbreviation { get; set; }
    }
}
