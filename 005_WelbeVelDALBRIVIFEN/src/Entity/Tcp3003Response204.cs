/*
 * Adds group id and version strings to the Code and Msg inherited from Tcp3003ResponseBase.
 */
namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3003Response204 : Tcp3003ResponseBase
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
