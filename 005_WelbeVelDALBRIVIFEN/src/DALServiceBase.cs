/*
 * Base class for data-access services. Its constructor resolves the shared ClientAppContext from
 * the Caliburn.Micro IoC container, and subclasses pass results to OnDALData subscribers through
 * onData.
 */
using WelbeVel.Base.Utils;
using WelbeVel.Core.Business;
using WelbeVel.Common;
using WelbeVel.DAL.Base;
using Caliburn.Micro;

namespace WelbeVel.DAL.BRIVIFEN
{
    /// <summary>
    /// service基础
    /// </summary>
    public class DALServiceBase : IDALServiceBase
    {
        public event OnDataDel OnDALData;


        public DALServiceBase()
        {
            clientAppContext = IoC.Get<ClientAppContext>();
        }

        public void SubScribe(string svrId, string[] topics)
        { }

        public void UnSubScribe(string svrId, string[] topics)
        { }

        protected ClientAppContext clientAppContext { get; private set; }

        protected void onData(object o)
        {
            // With no handler attached, onData silently drops the object instead of raising the
            // event.
            if (OnDALData != null)
            {
                OnDALData(o);
            }
        }
    }
}
