using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.DAL.Bond
{
    /// <summary>
    /// Bond and convertible-bond queries. Each method names its request code in its summary.
    /// QueryBond reuses QueryConvBondRequest as its request type, so plain bonds and convertibles
    /// are asked for with the same shape. An empty serviceKey leaves the choice of session to the
    /// implementation.
    /// </summary>
    public interface IBond
    {
        /// <summary>
        /// 获取可转债列表数据（C_2630 1548）
        /// </summary>
        /// <param name="request">转债列表请求</param>
        /// <returns>转债列表结果集合</returns>
        QueryConvBondListResponse QueryConvBondList(
            QueryConvBondListRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取可转债明细数据（C_2640 1549）
        /// </summary>
        /// <param name="request">转债明细请求</param>
        /// <returns>转债明细</returns>
        QueryConvBondResponse QueryConvBond(
            QueryConvBondRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取可转债历史成交量（C_2707 01558）
        /// </summary>
        /// <param name="request">请求参数GetHistoryBondVolumeRequest</param>
        /// <returns>历史转股量集合</returns>
        QueryHistoryBondVolumeResponse QueryHistoryBondVolume(
            QueryHistoryBondVolumeRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取可转债最近申报数据（C_2708 01559）
        /// </summary>
        /// <param name="request">请求参数QueryLatestDeclarationRequest</param>
        /// <returns>最近申报数据</returns>
        QueryBondLatestDeclarationResponse QueryBondLatestDeclaration(
            QueryBondLastesRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取可转债申报报表数据（C_2709 01560）
        /// </summary>
        /// <param name="request">申报表请求参数QueryBondDeclarationFormsRequest</param>
        /// <returns>查询转债申报表数据</returns>
        QueryBondDeclarationFormsResponse QueryBondDeclarationForms(
            QueryBondDeclarationFormsRequest request,
            string serviceKey = "");

        /// <summary>
        /// 可转债竞价走势数据（C_2710 01561）
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns>竞价走势</returns>
        QueryBondBidTrendResponse QueryBondBidTrendData(
            QueryBondBidTrendRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取可转债走势数据（C_2705 01556）
        /// </summary>
        /// <param name="request">请求参数InquireBondTrend</param>
        /// <returns>可转债走势结果集合</returns>
        QueryBondTrendResponse QueryBondTrendData(
            QueryBondTrendRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取债券列表数据（C_0358 01438）
        /// </summary>
        /// <param name="request">债券列表请求</param>
        /// <returns>债券列表结果集</returns>
        QueryBondListResponse QueryBondList(QueryBondListRequest request, string serviceKey = "");

        /// <summary>
        /// 获取债券明细数据（C_0359 01439）
        /// </summary>
        /// <param name="request">债券明细请求</param>
        /// <returns>转债明细</returns>
        QueryBondResponse QueryBond(
            QueryConvBondRequest request,
            string serviceKey = "");
    }
}
