/*
 * Adds a group id, a version and a Stocks list to the inherited Code and Msg; Stocks stays null
 * unless it is set.
 */
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Entity
{
    public class Tcp3003Response206 : Tcp3003ResponseBase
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
