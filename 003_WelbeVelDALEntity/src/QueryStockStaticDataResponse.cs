using System;

namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 描述股票的静态数据。
    /// </summary>
    public class QueryStockStaticDataResponse
    {
        /// <summary>
        /// 股票代码。
        /// </summary>
        public string StockLabel { get; set; }
        /// <summary>
        /// 股票名称。
        /// </summary>
        public string StockName { get; set; }
        /// <summary>
        /// 证券种类。
        /// </summary>
        public Byte StockType { get; set; }
        /// <summary>
        /// 价格精度。
        /// </summary>
        public Byte PriceDigit { get; set; }
        /// <summary>
        /// 量单位。
        /// </summary>
        public Int16 VolUnit { get; set; }
        /// <summary>
        /// 昨收价。
        /// </summary>
        public int LastClosePrice { get; set; }
        /// <summary>
        /// 最高限价。
        /// </summary>
        public int AdvStopPrice { get; set; }
        /// <summary>
        /// 最低限价。
        /// </summary>
        public int DecStopPrice { get; set; }
        /// <summary>
        /// 流通股本。
        /// </summary>
        public Int64 FloatIssued { get; set; }
        /// <summary>
        /// 总股本。
        /// </summary>
        public Int64 TotalIssued { get; set; }
        /// <summary>
        /// 融资融券标志。
        /// </summary>
        public Byte FlagMarginTrading { get; set; }
        /// <summary>
        /// 交易量单位。
        /// </summary>
        public Int32 TradeVolUnit { get; set; }
        /// <summary>
        /// 可转股债券分类。
        /// </summary>
        public byte ZQKZFL { get; set; }
        /// <summary>
        /// 标杆。
        /// </summary>
        public Int16 ZQBJ { get; set; }
        /// <summary>
        /// AH溢价率。
        /// </summary>
        public Int32 AHPremiumRate { get; set; }
        /// <summary>
        /// AH比价股票代码。
        /// </summary>
        public string AHStockLabel { get; set; }
        /// <summary>
        /// 做市商数量。
        /// </summary>
        public Int16 DealerNumber { get; set; }
        /// <summary>
        /// 传输方式。
        /// </summary>
        public byte TransferMethod { get; set; }
        /// <summary>
        /// 转股价格。
        /// </summary>
        public Int64 ZQKZBJ { get; set; }
        /// <summary>
        /// 延时分钟数。
        /// </summary>
        public Int16 DelayMinutes { get; set; }
        /// <summary>
        /// 国籍名称。
        /// </summary>
        public string Nationality { get;set; }
        /// <summary>
        /// 货币单位。
        /// </summary>
        public string Currency { get; set; }
        /// <summary>
        /// 交易状态。
        /// 
        /// 当值为0 = 正在交易；
        /// 值为1 = 停牌。
        /// </summary>
        public byte TradingStatus { get; set; }
    }
}
