/*
 * A flat record of fifty-one int properties covering dates, per-share figures, balance-sheet,
 * cash-flow and profit totals, and share-structure counts, with no lists or nested types.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2974Response
    {
        /// <summary>
        /// IssueDate, ReportDate and ListingDate are ints, not DateTime, so how a date is encoded
        /// is left to whoever fills or reads them.
        /// </summary>
        public int IssueDate { get; set; }
        public int ReportDate { get; set; }
        public int ListingDate { get; set; }
        /// <summary>
        /// An int holds whole numbers from -2,147,483,648 to 2,147,483,647 only, so a fraction or a
        /// larger total cannot be stored as it is in any field from here down.
        /// </summary>
        public int EarningsPerShare { get; set; }
        public int NetAssetValuePerShare { get; set; }
        public int ROE { get; set; }
        public int OperatingCashPerShare { get; set; }
        public int ReserveFundPerShare { get; set; }
        public int UDPPS { get; set; }
        public int EquityRatio { get; set; }
        public int NetProfitYoY { get; set; }
        public int MainRevenueYoY { get; set; }
        public int GrossMargin { get; set; }
        public int Adjepa { get; set; }
        /// <summary>
        /// The balance-sheet, cash-flow and profit totals below use int as well, so they share the
        /// same range limit as the per-share fields above.
        /// </summary>
        public int TotalAssets { get; set; }
        public int LiquidAssets { get; set; }
        public int FixedAssets { get; set; }
        public int IntangibleAssets { get; set; }
        public int LiquidLiabilities { get; set; }
        public int LongtermLiabilities { get; set; }
        public int TotalLiabilities { get; set; }
        public int Equity { get; set; }
        public int CapitalReserve { get; set; }
        public int OperatingCashFlow { get; set; }
        public int InvestmentCashFlow { get; set; }
        public int FinancingCashFlow { get; set; }
        public int IncreaseCash { get; set; }
        public int SalesRevenue { get; set; }
        public int CoreProfit { get; set; }
        public int OperatingProfit { get; set; }
        public int InvestmentIncome { get; set; }
        public int NonOperatingIncome { get; set; }
        public int TotalProfit { get; set; }
        public int NetProfit { get; set; }
        public int UndistributedProfit { get; set; }
        /// <summary>
        /// The share counts from TotalIssued down are also ints, so a count above about 2.1 billion
        /// would not fit.
        /// </summary>
        public int TotalIssued { get; set; }
        public int TotalUnlimitedIssued { get; set; }
        public int IssuedA { get; set; }
        public int IssuedB { get; set; }
        public int OverseasListedIssued { get; set; }
        public int OtherIssued { get; set; }
        public int TotalLimitedIssued { get; set; }
        public int NationalShareholding { get; set; }
        public int StateownLegalpersonShareholding { get; set; }
        public int DomesticLegalpersonShareholding { get; set; }
        public int DomesticNaturalpersonShareholding { get; set; }
        public int OtherSponsorsIssued { get; set; }
        public int CorporateIssued { get; set; }
        public int OverseasLegalPersonsShareholding { get; set; }
        public int OverseasNaturalPersonsShareholding { get; set; }
        public int PreferredIssued { get; set; }
    }
}
