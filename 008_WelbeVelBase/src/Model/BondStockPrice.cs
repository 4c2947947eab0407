/*
 * Extends StockPrice with bond quote data: average price, stop prices, matched and deal figures,
 * per-mode status flags, yield and ratings, issuer data, mirrored buy and sell entrust data, date
 * fields and buy-back figures. The class has no logic of its own; every member is an independent
 * auto-property with no validation or cross-field checks.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 债券行情。
    /// </summary>
    public class BondStockPrice : StockPrice
    {
        public decimal AveragePrice { get; set; }
        public decimal AdvStopPrice { get; set; }
        public decimal DecStopPrice { get; set; }
        /// <summary>
        /// The Match* fields and the Deal* fields (DealNewPrice, DealLots) are separate groups set
        /// independently, so one group can change while the other stays.
        /// </summary>
        public decimal MatchNewPrice { get; set; }
        public long MatchAmount { get; set; }
        public long MatchVolume { get; set; }
        public int DealDatetime { get; set; }
        public byte DealMode { get; set; }
        public byte ValuationMode { get; set; }
        public decimal DealNewPrice { get; set; }
        public long DealLots { get; set; }
        public long BuyDeclareLots { get; set; }
        public long SellDeclareLots { get; set; }
        /// <summary>
        /// Each status byte is independent; nothing here keeps them consistent with TradingStatus
        /// or with each other.
        /// </summary>
        public byte TradingStatus { get; set; }
        public byte ClickStatus { get; set; }
        public byte ConsultStatus { get; set; }
        public byte EnquiryStatus { get; set; }
        public byte BidStatus { get; set; }
        public byte MatchStatus { get; set; }
        public byte IntentionStatus { get; set; }
        public byte PropertyMark { get; set; }
        public decimal Yield { get; set; }
        public decimal HundredInterest { get; set; }
        /// <summary>
        /// 剩余期限（天）。
        /// </summary>
        public int RemainMaturity { get; set; }
        public decimal CouponRate { get; set; }
        public long BondRemainSum { get; set; }
        public string MainGrade { get; set; }
        public string DebtGrade { get; set; }
        public string TradeName { get; set; }
        public string AreaName { get; set; }
        public string EnterpriseNatureName { get; set; }
        public string BondTypeName { get; set; }
        /// <summary>
        /// IsUDIC is a byte flag rather than a bool, so callers compare it against a value instead
        /// of testing true or false.
        /// </summary>
        public byte IsUDIC { get; set; }
        public int IssuerCode { get; set; }
        public string IssuerName { get; set; }
        public byte TradeMode { get; set; }
        public int RecordDateTime { get; set; }
        public decimal DealPrice { get; set; }
        public decimal DealPriceYield { get; set; }
        public long DealVolume { get; set; }
        public int SettlementCycle { get; set; }
        public int SettlementMode { get; set; }
        /// <summary>
        /// From here down, the Buy* and Sell* entrust fields mirror each other: price, price yield,
        /// settlement cycle and mode, deal volume, dealer main type, dealer code and trader code.
        /// </summary>
        public decimal BuyEntrustPrice { get; set; }
        public decimal BuyEntrustPriceYield { get; set; }
        public int BuySettlementCycle { get; set; }
        public int BuySettlementMode { get; set; }
        public long BuyDealVolume { get; set; }
        public short BuyDealerMainType { get; set; }
        public string BuyDealerCode { get; set; }
        public string BuyTraderCode { get; set; }
        public decimal SellEntrustPrice { get; set; }
        public decimal SellEntrustPriceYield { get; set; }
        public int SellSettlementCycle { get; set; }
        public int SellSettlementMode { get; set; }
        public long SellDealVolume { get; set; }
        public short SellDealerMainType { get; set; }
        public string SellDealerCode { get; set; }
        public string SellTraderCode { get; set; }
        /// <summary>
        /// ValueDate, ExpiryDate, InterestValueDate and QuotationDate are stored as ints rather
        /// than DateTime.
        /// </summary>
        public int ValueDate { get; set; }
        public int ExpiryDate { get; set; }
        public int InterestValueDate { get; set; }
        public int BondMaturity { get; set; }
        public decimal NewYieldPrice { get; set; }
        public decimal NewYield { get; set; }
        public int NewSettlementCycle { get; set; }
        public int CanUseDays { get; set; }
        public int CanGoBackDays { get; set; }
        /// <summary>
        /// TotalDays is a short while the neighbouring day counts are int, so it holds at most
        /// 32767.
        /// </summary>
        public short TotalDays { get; set; }
        public int QuotationDate { get; set; }
        /// <summary>
        /// The BuyBack* fields form their own group; BuyBackBP is an int beside two decimal prices.
        /// </summary>
        public decimal BuyBackAveragePrice { get; set; }
        public decimal BuyBackLastClosePrice { get; set; }
        public int BuyBackBP { get; set; }
    }
}
