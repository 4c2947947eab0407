/*
 * Same five members as Tcp3303Request; DataCount is Int16, so it cannot exceed 32,767.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3313Request
    {
        public string StockLabel { get; set; }
        public byte KLineType { get; set; }
        public int EndData { get; set; }
        public Int16 DataCount { get; set; }
        public byte EXFlag { get; set; }
    }
}
