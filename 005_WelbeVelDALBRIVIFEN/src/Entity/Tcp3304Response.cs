/*
 * Three float figures, three ushort values and six uint counts and prices, the same members as
 * Tcp3314Response.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3304Response
    {
        /// <summary>
        /// A float keeps about seven significant digits, so a large capital figure can lose its
        /// last digits.
        /// </summary>
        public float TotalCapital { get; set; }
        public float CapitalEmis { get; set; }
        public float WithStocks { get; set; }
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
