using System;

namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询设备组成员大盘财务数据的响应。
     */
    public class QuerySTARTDiskFinancialDataResponse
    {
        /***
         * 总额独资本。
         */
        public Single TotalCapital { get; set; }
        /***
         * A股流通股本。
         */
        public Single CapitalEmis { get; set; }
        /***
         * B股流通股本。
         */
        public Single WithStocks { get; set; }
        /***
         * 涨停家数。
         */
        public Int16 ApplicationScope { get; set; }
        /***
         * 价格天数。
         */
        public Int32 DaysOfPriceTouch { get; set; }
        /***
         * 天数大于。
         */
        public Int32 DaysOfNumbTouch { get; set; }
        /***
         * 交易量。
         */
        public Int64 TradingVolume { get; set; }
        /***
         * 红盘价家数。
         */
        public UInt32 HoldersNumb { get; set; }
        /***
         * 上涨30%以上家数。
         */
        public Double UpThirtyPrice { get; set; }
        /***
         * 上涨60%以上家数。
         */
        public Double UpSixtyPrice { get; set; }
        /***
         * 下跌30%以上家数。
         */
        public Double DownThirtyPrice { get; set; }
        /***
         * 下跌60%以上家数。
         */
        public Double DownSixtyPrice { get; set; }
        
    }
}
