/*
 * Request holding sort, paging and attention fields plus a stock code array, with a method that
 * renders them all as one line of text.
 */
using System;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5978Request
    {
        /// <summary>
        /// Emits name:value pairs in a fixed order; a null StockCode becomes empty, and otherwise
        /// the codes are joined with commas, so codes A and B give A,B.
        /// </summary>
        public string Obj2String() {
            string s2 = (StockCode == null) ? "" : string.Join(",", StockCode);
            // FieldAttnFirst and FieldAttn are cast to uint, so a negative value such as -1 prints
            // as 4294967295.
            return string.Format("MsgType:{0},FieldAttnFirst:{1},FieldAttn:{2},ProductId:{3},SortType:{4},SortField:{5},SeqStart:{6},MsgRow:{7},codes;{8}", this.MsgType, (uint)this.FieldAttnFirst, (uint)this.FieldAttn, this.ProductId, this.SortType, this.SortField, this.SeqStart, this.MsgRow, s2);
        }
        public short MsgType { get; set; }
        public Int32 FieldAttnFirst { get; set; }
        public Int32 FieldAttn { get; set; }
        public Int16 ProductId { get; set; }
        public byte SortType { get; set; }
        public byte SortField { get; set; }
        public Int16 SeqStart { get; set; }
        public Int16 MsgRow { get; set; }
        public string[] StockCode { get; set; }
    }
}
