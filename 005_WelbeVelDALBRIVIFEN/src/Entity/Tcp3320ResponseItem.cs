/*
 * An int BiddingTime and NewPrice, with two uint volumes, MatchVol and NoMatchVol.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3320ResponseItem
    {
        public int BiddingTime { get; set; }
        public int NewPrice { get; set; }
        public uint MatchVol { get; set; }
        public uint NoMatchVol { get; set; }
    }
}
