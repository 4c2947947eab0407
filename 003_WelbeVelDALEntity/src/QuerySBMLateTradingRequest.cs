namespace WelbeVel.DAL.Entity
{
    /***
     * 描述查询股票的简盘盘后交易数据的请求。
     */
    public class QuerySBMLateTradingRequest
    {
        /***
         * 股票代码。
         */
        public string StockLabel { get; set; }
        /***
         * 分时数据位置。
         */
        public short DataPosition { get; set; }
    }
}
