/*
 * Contract for a data service that raises OnDALData and subscribes or unsubscribes topics per
 * server id.
 */
using WelbeVel.Base.Utils;

namespace WelbeVel.DAL
{
    public interface IDALServiceBase
    {
        event OnDataDel OnDALData;

        void SubScribe(string svrId, string[] topics);

        void UnSubScribe(string svrId, string[] topics);
    }
}
