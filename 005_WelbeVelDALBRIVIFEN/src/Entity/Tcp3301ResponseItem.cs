/*
 * BiddingTime is Int16 here, whereas Tcp3320ResponseItem holds it as an int.
 */
using System;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3301ResponseItem
    {
        public Int16 BiddingTime { get; set; }
        public int NewPrice { get; set; }
        public uint MatchVol { get; set; }
    }
}
