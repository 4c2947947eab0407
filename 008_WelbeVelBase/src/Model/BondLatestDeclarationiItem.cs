/*
 * Defines one quote row as a flat record with no logic. The Buy and Sell sides mirror each other
 * field for field: time, period, way, numbers, labels, service name and volumes. Keep the two
 * sides symmetric when editing.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 一条债券报价：买卖价、收益率、数量，及买卖双方的交易员与结算信息。
    /// </summary>
    public class BondLatestDeclarationiItem
    {
        public uint DeclarationKey { get; set; }
        /// <summary>
        /// Typed as BondTradeTypeEnum, so only mode codes 1 to 5 map to a named member.
        /// </summary>
        public BondTradeTypeEnum DeclareMeans { get; set; }
        public int DeclareTime { get; set; }
        /// <summary>
        /// BidPrice pairs with SellPrice as the two quoted sides. Their yields are kept separately
        /// in BuyPriceYield and SellPriceYield.
        /// </summary>
        public decimal BidPrice { get; set; }
        public long BidVolume { get; set; }
        public decimal SellPrice { get; set; }
        public long SellVolume { get; set; }
        public decimal BuyPriceYield { get; set; }
        public decimal SellPriceYield { get; set; }
        public int BuyTime { get; set; }
        public int BuyPeriod { get; set; }
        public int BuyWay { get; set; }
        public string BuyNumb { get; set; }
        public string BugStockLable { get; set; }
        public string BuyStraightType { get; set; }
        public string BuyStraightLabel { get; set; }
        public string BuyServiceName { get; set; }
        public string BuyTarderNumb { get; set; }
        public int SellTime { get; set; }
        public int SellPeriod { get; set; }
        public int SellWay { get; set; }
        public string SellNumb { get; set; }
        public string SellStockLable { get; set; }
        public string SellStraightType { get; set; }
        public string SellStraightLabel { get; set; }
        public string SellServiceName { get; set; }
        public string SellTarderNumb { get; set; }
        /// <summary>
        /// The back and transaction volumes are kept per side, separate from BidVolume and
        /// SellVolume.
        /// </summary>
        public long BuyBackVolume { get; set; }
        public long BuyTransactionVolume { get; set; }
        public long SellBackVolume { get; set; }
        public long SellTransactionVolume { get; set; }
    }
}
