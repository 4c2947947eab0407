/*
 * Groups a batch of K-line items with the K-line type and XRFlag they belong to.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.Entity.Universal
{
    public class QueryStockKLineDataActionMsg
    {
        public List<QueryStockKLineDataItem> KLineDataItems { get; set; }

        public int KLineType { get; set; }

        public int XRFlag { get; set; }
    }
}
