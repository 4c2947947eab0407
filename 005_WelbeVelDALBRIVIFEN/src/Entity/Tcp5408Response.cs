/*
 * An int MarketScope and int row counts with an Int64 FieldAttn; RowCount and TotalRowCount are
 * kept separate from IndexStockList.Count.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5408Response
    {
        public int MarketScope { get; set; }
        public Int64 FieldAttn { get; set; }
        public int TotalRowCount { get; set; }
        public int RowCount { get; set; }
        public List<DAL.Entity.QueryIndexStockItem> IndexStockList { get; set; }
    }
}
