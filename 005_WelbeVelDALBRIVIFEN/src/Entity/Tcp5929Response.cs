/*
 * Two Int16 counts, TotalNumber and RecordNumber, beside a contribution list that is null until it
 * is assigned.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp5929Response
    {
        public Int16 TotalNumber        { get; set; }
        public Int16 RecordNumber { get; set; }
        public List<DAL.Entity.QueryStockIndexContributionItem> StockIndexContributions { get; set; }
    }
}
