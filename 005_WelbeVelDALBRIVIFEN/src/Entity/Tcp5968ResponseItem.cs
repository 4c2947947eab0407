/*
 * Like Tcp2969BlockItem but with a byte StockType and no block id: label, name, digit, price and
 * rate.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5968ResponseItem
    {
        public string StockLabel { get; set; }
        public string StockName { get; set; }
        public byte StockType { get; set; }
        public byte PriceDigit { get; set; }
        public int NewPrice { get; set; }
        public int RoseRateToday { get; set; }
    }
}
