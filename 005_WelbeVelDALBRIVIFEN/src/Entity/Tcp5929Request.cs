/*
 * Request fields: an Int16 MarketCode, a byte SortType, and an int StartSeq and RowCount.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5929Request
    {
        public Int16 MarketCode { get; set; }
        public byte SortType { get; set; }
        public int StartSeq { get; set; }
        public int RowCount { get; set; }
    }
}
