/*
 * One row: an int time and four int prices, a uint Volume and Amount, and an int Position; no
 * price scale is stored here.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5944ResponseItem
    {
        public int KLineDateTime { get; set; }
        public int OpenPrice { get; set; }
        public int HighPrice { get; set; }
        public int LowPrice { get; set; }
        public int ClosePrice { get; set; }
        public uint Volume { get; set; }
        public uint Amount { get; set; }
        public int Position { get; set; }
    }
}
