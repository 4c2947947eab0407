/*
 * Extends StockPrice with convertible bond data as plain auto-properties. It covers the ZG stock
 * quote, conversion worth and premiums, key dates, three parallel trigger groups, and issue and
 * registration data.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 可转债行情：转债与正股（ZG）的价格、转股价值、溢价、触发条款与日期。
    /// </summary>
    public class ConvBondStockPrice : StockPrice
    {
        /// <summary>
        /// The ZG* fields describe the ZG stock, apart from the bond's own price in
        /// ConvBondNewPrice.
        /// </summary>
        public string ZGStockLabel { get; set; }
        public string ZGStockDisplayCode { get; set; }
        public string ZGStockName { get; set; }
        public decimal ZGNewPrice { get; set; }
        public decimal ZGLastClosePrice { get; set; }
        public decimal ZGIncrease { get; set; }
        public decimal ConvBondNewPrice { get; set; }
        public decimal Worth { get; set; }
        public decimal PremiumRate { get; set; }
        public decimal BondPremium { get; set; }
        public decimal ArbitrageInterestRate { get; set; }
        /// <summary>
        /// ExpiryDate, NextInterestPaymentDate, StartDate and the other dates here are ints, not
        /// DateTime values.
        /// </summary>
        public int ExpiryDate { get; set; }
        public decimal ExpiryYield { get; set; }
        public string DebtGrade { get; set; }
        public string MainGrade { get; set; }
        /// <summary>
        /// IsIncludeInterest is a byte flag rather than a bool.
        /// </summary>
        public byte IsIncludeInterest { get; set; }
        public decimal ExpiryRedeemPrice { get; set; }
        public long CirculateBalance { get; set; }
        public int NextInterestPaymentDate { get; set; }
        public int NextResaleDate { get; set; }
        public int NextRedeemDate { get; set; }
        public int StartDate { get; set; }
        public int ResaleStartDate { get; set; }
        public int RedeemStartDate { get; set; }
        /// <summary>
        /// Trigger data comes in three groups: unprefixed, Resale and Redeem. Each group has
        /// SatisfyDays, CalDays, UpStandardDays, TriggerProgress, TriggerPrice and TriggerRate
        /// counterparts. The day counts are short, so each holds at most 32767.
        /// </summary>
        public short SatisfyDays { get; set; }
        public short ResaleSatisfyDays { get; set; }
        public short RedeemSatisfyDays { get; set; }
        public short CalDays { get; set; }
        public short ResaleCalDays { get; set; }
        public short RedeemCalDays { get; set; }
        public short UpStandardDays { get; set; }
        public short ResaleUpStandardDays { get; set; }
        public short RedeemUpStandardDays { get; set; }
        public decimal TriggerProgress { get; set; }
        public decimal ResaleTriggerProgress { get; set; }
        public decimal RedeemTriggerProgress { get; set; }
        public decimal TriggerPrice { get; set; }
        public decimal ResaleTriggerPrice { get; set; }
        public decimal RedeemTriggerPrice { get; set; }
        public decimal TriggerRate { get; set; }
        public decimal ResaleTriggerRate { get; set; }
        public decimal RedeemTriggerRate { get; set; }
        /// <summary>
        /// SuccessRate and the issue fields after it belong to no trigger group.
        /// </summary>
        public decimal SuccessRate { get; set; }
        public decimal IssuePrice { get; set; }
        public int ListingDate { get; set; }
        public decimal FirstDayOpenPrice { get; set; }
        public decimal PlacementAmount { get; set; }
        /// <summary>
        /// The StkRightRegis* fields pair a registration date with the close and average prices
        /// around that date.
        /// </summary>
        public int StkRightRegisDate { get; set; }
        public decimal StkRightRegisDateClosePrice { get; set; }
        public decimal StkRightRegisDateAvgPrice { get; set; }
        public decimal StkRightRegisNextDateAvgPrice { get; set; }
        public decimal LowPriceThisYear { get; set; }
    }
}
