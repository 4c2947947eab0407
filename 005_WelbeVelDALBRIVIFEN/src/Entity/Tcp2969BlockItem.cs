/*
 * One entry of Tcp2969Response.StockBlocklst; prices and rates are plain ints that sit beside a
 * byte PriceDigit, not decimals.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp2969BlockItem
    {
        public string StockLabel { get; set; }
        public string StockName { get; set; }
        public byte PriceDigit { get; set; }
        public int NewPrice { get; set; }
        public int RoseRateToday { get; set; }
        public Int16 StockBloakId { get; set; }
    }
}
