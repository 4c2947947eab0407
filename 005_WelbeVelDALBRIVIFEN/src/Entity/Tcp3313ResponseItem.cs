/*
 * Same as Tcp3303ResponseItem: an int DataDate, with uint AfterVolume and AfterAmount.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3313ResponseItem
    {
        public int DataDate { get; set; }
        public uint AfterVolume { get; set; }
        public uint AfterAmount { get; set; }
    }
}
