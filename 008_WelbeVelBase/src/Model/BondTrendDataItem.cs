/*
 * One trend point: average and latest price, time, volume and yield.
 */
namespace WelbeVel.Model
{
    public class BondTrendDataItem
    {
        public decimal AveragePrice { get; set; }
        public decimal NewPrice { get; set; }
        public int TrendTime { get; set; }
        public long Volume { get; set; }
        public decimal Yield { get; set; }
    }
}
