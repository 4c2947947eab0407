/*
 * A char status, a byte mark, an int record count, and a list of single-value items.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3305Response
    {
        public char TradingStatus { get; set; }
        public byte TradeMark { get; set; }
        public int RecordCount { get; set; }
        public List<Tcp3305ResponseItem> Items { get; set; }
    }
}
