namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    /// <summary>
    /// One 3357 row with its wire widths (price as a raw integer, yield scaled by 1000000), mapped
    /// onto QueryBondBidTrendItem after reading.
    /// </summary>
    public class Tcp3357ResponseItem
    {
        public int TrendTime { get; set; }
        public int Price { get; set; }
        public long Volume { get; set; }
        public int Yield { get; set; }
    }
}
