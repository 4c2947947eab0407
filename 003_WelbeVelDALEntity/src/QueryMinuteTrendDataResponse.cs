/*
 * Holds one minute-trend reply: small header fields (flags, rating, start row, date or end time, a
 * value count), the per-minute rows and the trading-time entries. Nothing here links the two lists
 * or checks them against CurrentValueCount.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述股票的分时走势数据。
     */
    public class QueryMinuteTrendDataResponse
    {
        /***
         * 开始行号。
         * 以 0 开始。
         */
        public byte PositionFlag { get; set; }
        /***
         * 地雷数无。
         */
        public byte InfoLandminesNum { get; set; }
        /***
         * 五星评级。
         * 范围 1 - 5。
         */
        public byte FiveStarRate { get; set; }
        /***
         * 启始行。
         */
        public short StartRow { get; set; }
        /***
         * 分时数据的当前的日期或是结束时间。
         */
        public int Datetime { get; set; }

        /// <summary>
        /// Per-minute rows, kept separately from TradeTimes; the list may be null until a caller
        /// assigns it.
        /// </summary>
        public List<QueryMinuteTrendDataItem> MinuteTrendDataLst { get; set; }
        public List<QueryHistoryTimeSharingTradeTime> TradeTimes { get; set; }
        /***
         * 最小值的数量。
         */
        public int CurrentValueCount { get; set; }
    }
}
