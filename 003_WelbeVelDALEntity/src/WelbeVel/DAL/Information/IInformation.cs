using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using WelbeVel.Model.Information;
using System.Collections.Generic;

namespace WelbeVel.DAL.Information
{
    /// <summary>
    /// News queries. Paging state comes back to the caller through ref parameters: totalSize,
    /// isMore, hasNextPage and totalNum are written by the call, so pass variables whose old values
    /// may be overwritten. The market list pages by StartId, the stock list pages by pageNo, and
    /// the watchlist news pages by pageNum and pageSize.
    /// </summary>
    public interface IInformation
    {
        /// <summary>
        /// 资讯-加载市场数据
        /// </summary>
        /// <param name="totalSize">输出 总数据条数</param>
        /// <returns></returns>
        List<InformationDAL> GetMarketInformationDALLst(
            ref int totalSize,
            int InfoTypeCode,
            string StartId);

        /// <summary>
        /// 资讯-加载公司数据
        /// </summary>
        /// <param name="isMore">是否还有更多</param>
        /// <param name="StockLabel">股票代码</param>
        /// <param name="pageNo">请求页码</param>
        /// <returns></returns>
        List<InformationDAL> GetStockInformationDALLst(
            ref bool isMore,
            int InfoTypeCode,
            string StockLabel,
            StockTypeEnum StockType,
            string MarketCode,
            int pageNo);

        /// <summary>
        /// 资讯详情
        /// </summary>
        /// <returns></returns>
        InformationDAL GetInformationJsonDALDetail(string DetailUrl);

        /// <summary>
        /// 10009 - 请求自选资讯
        /// </summary>
        /// <param name="type">资讯类型标识</param>
        /// <param name="stocks">股票代码</param>
        /// <param name="hasNextPage">是否有下一页</param>
        /// <param name="totalNum">数据总条数</param>
        /// <param name="pageNum">页码</param>
        /// <param name="pageSize">页面大小</param>
        /// <param name="sortType">排序方式1时间升序;2时间降序</param>
        /// <returns></returns>
        List<OptionalInformationItem> QueryOptionalInformations(string type, string stocks, ref bool hasNextPage, ref int totalNum, int pageNum = 1, int pageSize = 20, string sortType = "2");
    }
}
