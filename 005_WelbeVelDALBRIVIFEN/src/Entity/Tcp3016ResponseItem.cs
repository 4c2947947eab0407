/*
 * One row: a uint named DateTime rather than a System.DateTime, plus four Int64 amounts that can
 * hold very large signed values.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3016ResponseItem
    {
        public uint DateTime { get; set; }
        public Int64 Financing { get; set; }
        public Int64 SecuritiesLoan { get; set; }
        public Int64 DifferentialSection { get; set; }
        public Int64 NetPurchase { get; set; }
    }
}
