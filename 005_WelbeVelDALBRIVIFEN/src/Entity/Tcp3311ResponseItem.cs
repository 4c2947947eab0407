/*
 * Same members as Tcp3301ResponseItem: BiddingTime is Int16, NewPrice is int and MatchVol is uint.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3311ResponseItem
    {
        public Int16 BiddingTime { get; set; }
        public int NewPrice { get; set; }
        public uint MatchVol { get; set; }
    }
}
