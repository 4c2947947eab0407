/*
 * Each item holds only an int NewPrice, which is zero until it is set.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3370ResonseItem
    {

        public int  NewPrice { get; set; }


    }
}
