/*
 * Request combining a market scope, an Int32 FieldAttn, sort and paging values, a block code, a
 * stock code array, and two market-type fields.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5990Request
    {
        public int RequestType { get; set; }
        public UInt16 MarketScope { get; set; }
        public Int32 FieldAttn { get; set; }
        public byte SortFieldId { get; set; }
        public byte SortType { get; set; }
        /// <summary>
        /// StartSeq and RowCount are Int16, which caps each at 32,767.
        /// </summary>
        public Int16 StartSeq { get; set; }
        public Int16 RowCount { get; set; }
        public string BlockCode { get; set; }
        public string[] StockCodeLst { get; set; }
        public Int16 HKAMType { get; set; }
        public byte MultiMarketType { get; set; }
    }
}
