/*
 * Mirrors Tcp3305Response: a char status, a byte mark, an int count and a list of
 * Tcp3315ResponseItem.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3315Response
    {
        public char TradingStatus { get; set; }
        public byte TradeMark { get; set; }
        public int RecordCount { get; set; }
        public List<Tcp3315ResponseItem> Items { get; set; }
    }
}
