/*
 * A UInt16 MarketScope, byte sort fields, an Int16 StartSeq and RowCount, and a BlockLabel string;
 * the Int16 fields stop at 32,767.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5000Request
    {
        public UInt16 MarketScope { get; set; }
        public byte SortFieldId { get; set; }
        public byte SortType { get; set; }
        public Int16 StartSeq { get; set; }
        public Int16 RowCount { get; set; }
        public string BlockLabel { get; set; }
    }
}
