/*
 * Plain data carrier holding four strings, Order, GrpID, GrpName and GrpVer, plus a Stocks list of
 * strings, with no behaviour of its own.
 */
using WelbeVel.Common;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.StockOptional
{
    public class StockOptTraderGroupInf
    {
        public string Order { get; set; }
        public string GrpID { get; set; }
        public string GrpName { get; set; }
        public string GrpVer { get; set; }
        public List<string> Stocks { get; set; }
    }
}
