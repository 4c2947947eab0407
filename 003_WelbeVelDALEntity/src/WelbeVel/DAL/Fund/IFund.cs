/*
 * Fund data-access contract with a single query: it sends a FOF request, with an optional service
 * key, and gets back the FOF list.
 */
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.DAL.Fund
{
    public interface IFund
    {
        /// <summary>
        /// 查询基金FOF行情列表总集
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryFundFOFResponse QueryFundFOFList(
            QueryFundFOFRequest request,
            string serviceKey = "");
    }
}
