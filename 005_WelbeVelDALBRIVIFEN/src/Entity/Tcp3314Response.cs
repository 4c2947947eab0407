/*
 * Same twelve members as Tcp3304Response, kept as a distinct class.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3314Response
    {
        public float TotalCapital { get; set; }
        public float CapitalEmis { get; set; }
        public float WithStocks { get; set; }
        /// <summary>
        /// The three ushort fields range from 0 to 65,535; the six uint fields below them reach
        /// 4,294,967,295 but cannot be negative.
        /// </summary>
        public ushort ApplicationScope { get; set; }
        public ushort DaysOfPriceTouch { get; set; }
        public ushort DaysOfNumbTouch { get; set; }
        public uint TradingVolume { get; set; }
        public uint HoldersNumb { get; set; }
        public uint UpThirtyPrice { get; set; }
        public uint UpSixtyPrice { get; set; }
        public uint DownThirtyPrice { get; set; }
        public uint DownSixtyPrice { get; set; }
    }
}
