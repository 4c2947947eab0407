/*
 * Same five members as Tcp3313Request and Tcp5944Request: a label, a byte type, an int EndData, an
 * Int16 DataCount and a byte flag.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3303Request
    {
        public string StockLabel { get; set; }
        public byte KLineType { get; set; }
        public int EndData { get; set; }
        public Int16 DataCount { get; set; }
        public byte EXFlag { get; set; }
    }
}
