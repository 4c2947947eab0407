/*
 * An int DataDate with a uint volume and a uint amount, neither of which can be negative.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3303ResponseItem
    {
        public int DataDate { get; set; }
        public uint AfterVolume { get; set; }
        public uint AfterAmount { get; set; }
    }
}
