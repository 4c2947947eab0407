using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询股票的简盘盘后交易数据的响应。
     */
    public class QuerySBMLateTradingResponse
    {
        /***
         * 股票代码。
         * 请求的股票代码。
         */
        public string StockLabel { get; set; }

        /***
         * 结束行号。
         * 返回的数据的结束行号。
         */
        public short EndRow { get; set; }
        /***
         * 记录数量。
         * 记录的数量。
         */
        public short RecordCount { get; set; }

        /***
         * 交易记录。
         */
        public List<RecordLateTradingDataItem> Records { get; set; }
    }

    /***
     * 描述股票的交易记录。
     */
    public class RecordLateTradingDataItem
    {
        /***
         * 时间
         * 
         * #Type HHMM
         */
        public DateTime BiddingTime { get; set; }
        /***
         * 申买价。
         */
        public decimal NewPrice { get; set; }
        /***
         * 达成交易量。
         */
        public decimal Volume { get; set; }
    }
}
