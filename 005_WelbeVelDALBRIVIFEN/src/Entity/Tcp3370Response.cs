/*
 * A stock label, four short counters and a list of Tcp3370ResonseItem; none of the counters is
 * checked against NewPrices.Count.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3370Response
    {
        public string StockLabel { get; set; }
        public short TotalCount { get; set; }
        public short StartRow { get; set; }
        public short Count { get; set; }
        public short ReduceCount { get; set; }
        public List<Tcp3370ResonseItem> NewPrices { get; set; }
    }
}
