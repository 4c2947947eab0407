/*
 * Request fields: a byte type, a stock label, an int location, an Int16 amount, an int mask, and a
 * Stocks array that may be left null.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3205Request
    {
        public byte Type { get; set; }
        public string StockLabel { get; set; }
        public int Location { get; set; }
        public Int16 Amount { get; set; }
        public int Mask { get; set; }
        public string[] Stocks { get; set; }
    }
}
