using System;

namespace WelbeVel.DAL.Entity
{
    /***
       * 描述查询股票的简盘盘后交易数据的响应。
       */
    public class QuerySBMHandicapLateTradingDataResponse
    {
        /***
         * 分时总数。
         */
        public Int16 TotalTimesharing { get; set; }
        /***
         * 交易状态。
         */
        public char TradingStatus { get; set; }

        /***
         * 定盘价。
         * 简盘盘后交易信息的定价。
         */
        public Decimal RegularPrice { get; set; }
        /***
         * 达成交易量。
         */
        public Decimal AfterVolume { get; set; }
        /***
         * 达交易金额。
         */
        public Int64 AfterAmount { get; set; }
        /***
         * 申买价。
         */
        public Decimal BuyPrice { get; set; }
        /***
         * 申报交易量。
         */
        public Decimal Purchaseuantity { get; set; }
        /***
         * 申卖价。
         */
        public Decimal SellPrice { get; set; }
        /***
         * 申报交易量。
         */
        public Decimal SalesReport { get; set; }
        /***
         * 达成交易数目。
         */
        public Decimal DealOfNumb { get; set; }
        /***
         * 申买数目。
         */
        public Decimal BuyerCancellationsNum { get; set; }
        /***
         * 申买金额。
         */
        public Int64 BuyerCancellationsCount { get; set; }
        /***
         * 申卖数目。
         */
        public Decimal SellerCancellationsNum { get; set; }
        /***
         * 申卖金额。
         */
        public Int64 SellerCancellationsCount { get; set; }
    }
}
