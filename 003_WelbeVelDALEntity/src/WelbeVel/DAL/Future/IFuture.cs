using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.Future;

namespace WelbeVel.DAL.Future
{
    /// <summary>
    /// Futures queries: the foreign futures ranking list and the futures classification list.
    /// GetClassification takes no request body, only the optional serviceKey.
    /// </summary>
    public interface IFuture
    {
        /// <summary>
        /// c_0460 外盘期货排行列表 1659
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryFutureListResponse GetFutureListData(
            QueryFutureListRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_0306 期货分类取得 01414
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryClassificationResponse GetClassification(
            string serviceKey = "");
    }
}
