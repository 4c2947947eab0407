using System.Collections.Generic;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询股票的简盘盘后交易数据的响应。
     */
    public class QuerySTARLateTradingDataResponse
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
}
