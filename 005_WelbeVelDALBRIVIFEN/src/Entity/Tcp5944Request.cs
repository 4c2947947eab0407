/*
 * Same members as Tcp3303Request and Tcp3313Request, defined again as its own class.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5944Request
    {
        public string StockLabel { get; set; }
        public byte KLineType { get; set; }
        public int EndData { get; set; }
        public Int16 DataCount { get; set; }
        public byte EXFlag { get; set; }
    }
}
