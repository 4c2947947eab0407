using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.DAL.Option
{
    /// <summary>
    /// Option queries: expiry dates for an underlying, the option list, the merged list, and detail
    /// quotes by stock and date. Each summary gives the request code that is used.
    /// </summary>
    public interface IOption
    {
        /// <summary>
        /// c_0513 返回期权标的到期日（15022）
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryExpirationDateResponse OptionExpirationDate(
            string stockLabel,
            string serviceKey = "");


        /// <summary>
        /// c_0517 查询期权列表(15018)
        /// </summary>
        /// <param name="resquest"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryOptionListResponse QueryOptionListDate(
            QueryOptionListResquest resquest,
            string serviceKey = "");


        /// <summary>
        /// c_0516	期权合并列表(15024)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryOptionMergeListResponse QuertOptionMergeList(
            QueryOptionMergeListRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_0514	期权明细行情(15020)
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QuertOptionInformationResponse QuertOptionMergeInformation(
            string stockLabel,
            int date,
            string serviceKey = "");
    }
}
