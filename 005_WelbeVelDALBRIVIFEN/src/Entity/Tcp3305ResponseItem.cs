/*
 * Each item wraps one int, Measured, which is zero until it is set.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3305ResponseItem
    {
        public int Measured { get; set; }
    }
}
