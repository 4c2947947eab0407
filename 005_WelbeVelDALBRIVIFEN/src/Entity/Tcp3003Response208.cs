/*
 * Has the same members as Tcp3003Response204, as a separate type deriving from
 * Tcp3003ResponseBase.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3003Response208 : Tcp3003ResponseBase
    {
        public string GrpID
        {
            get;
            set;
        }
        public string GrpVer
        {
            get;
            set;
        }
    }
}
