/*
 * Has the same members as Tcp3003Response206 but is a separate type, so neither can be passed
 * where the other is expected.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3003Response207 : Tcp3003ResponseBase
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

        public List<string> Stocks
        {
            get;
            set;
        }
    }
}
