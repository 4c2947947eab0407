/*
 * Int16 scope and counts with an Int32 FieldAttn; MarketScope is Int16 here but UInt16 in
 * Tcp5990Request, and the counts are not tied to StockSHSZLst.Count.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5990Response
    {
        public Int16 MarketScope { get; set; }
        public Int32 FieldAttn { get; set; }
        public Int16 TotalRowCount { get; set; }
        public Int16 RowCount { get; set; }
        public List<DAL.Entity.QueryStockSHSZItem> StockSHSZLst { get; set; }
    }
}
