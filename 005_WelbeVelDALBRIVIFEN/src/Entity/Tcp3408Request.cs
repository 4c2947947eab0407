/*
 * Request fields: an int list type, an Int64 FieldAttn, an int StartSeq and RowCount, a byte sort
 * field and sort type, and a string Code.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3408Request
    {
        public int ListType { get; set; }
        public Int64 FieldAttn { get; set; }
        public int StartSeq { get; set; }
        public int RowCount { get; set; }
        public byte SortFieldId { get; set; }
        public byte SortType { get; set; }
        public string Code { get; set; }
    }
}
