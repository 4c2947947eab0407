/*
 * A byte flag and an Int16 position with a list of Tcp3320ResponseItem rows, which is null until
 * it is assigned.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3320Response
    {
        public byte BiddingFlag { get; set; }
        public Int16 DataPosition { get; set; }
        public List<Tcp3320ResponseItem> BeforeOpeningPriceDatas { get; set; }
    }
}
