/*
 * One fund row of Tcp2993Response: three strings, a byte PriceDigit, and price, volume, rate and
 * fee figures held as integers.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2993ResponseItem
    {
        public string FundLabel { get; set; }
        public string FundName { get; set; }
        public string FollowIndex { get; set; }
        public byte PriceDigit { get; set; }
        public int LastClosePrice { get; set; }
        public int OpenPrice { get; set; }
        public int NewPrice { get; set; }
        public int HighPrice { get; set; }
        public int LowPrice { get; set; }
        /// <summary>
        /// Amount and Volume are uint, unlike the int fields around them, so they cannot be
        /// negative but can reach 4,294,967,295.
        /// </summary>
        public uint Amount { get; set; }
        public uint Volume { get; set; }
        public int NetValueRealTme { get; set; }
        public int Premium { get; set; }
        /// <summary>
        /// IndexRoseRate is the only short in this class, so it is limited to -32,768 through
        /// 32,767.
        /// </summary>
        public short IndexRoseRate { get; set; }
        public int TurnoverRate { get; set; }
        public int VolPercentage { get; set; }
        public int PurchaseFee { get; set; }
        public int RedemptionFee { get; set; }
    }
}
