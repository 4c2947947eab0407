/*
 * One tick in BondBidTrend's list: price, time, volume and yield.
 */
namespace WelbeVel.Model
{
    public class BondBidTrendItem
    {
        public decimal Price { get; set; }
        public int TrendTime { get; set; }
        public long Volume { get; set; }
        public decimal Yield { get; set; }
    }
}
