/*
 * Fetches market news, per-stock news, news detail and watch-list news from HTTP services whose
 * base URLs and dealer come from the configuration service. The three GET methods build a query
 * string, request it with a 30-second timeout and deserialize the JSON with NewtonJsonHelper,
 * using only the first element of the returned array. QueryOptionalInformations instead POSTs a
 * JSON body. Errors are logged, not thrown: the list GET methods then return an empty list, the
 * detail method null, and the POST method null.
 */
using WelbeVel.Base;
using WelbeVel.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Information
{
    using Base = WelbeVel.Base;
    using Log = WelbeVel.Base.Log;
    public class InformationService : DALServiceBase, WelbeVel.DAL.Information.IInformation
    {
        /// <summary>
        /// Timeout in milliseconds for the three GET requests; the POST in
        /// QueryOptionalInformations passes its own 1500.
        /// </summary>
        public const int HTTP_REQUEST_TIMEOUT = 30000;//ms

        /// <summary>
        /// Sent as pageSize by both GET list methods; QueryOptionalInformations takes its own
        /// pageSize argument instead.
        /// </summary>
        public const int PageSize = 20;//资讯请求每页的条数

        /// <summary>
        /// totalSize is written only when a response element arrives, so callers should initialise
        /// it; StartId is passed through as the startId cursor.
        /// </summary>
        public System.Collections.Generic.List<WelbeVel.DAL.Entity.InformationDAL> GetMarketInformationDALLst(ref int totalSize, int InfoTypeCode, string StartId)
        {

            List<InformationDAL> lstInfo = new List<InformationDAL>();
            string getaddress = "";
            try
            {
                // The parameters are appended straight after the configured base URL, so that
                // value must already end where the query string begins.
                getaddress = string.Format("{0}cateId={1}&dealer={2}&pageSize={3}&startId={4}",
                    clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_SERVICE_HTTPS_MARKET),
                    InfoTypeCode.ToString(),
                    clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_DEALER),
                    PageSize.ToString(),
                    StartId);
            }
            catch (Exception ex)
            {
                Log.Logger.Error("获取市场资讯列表参数异常", ex);
            }

            // An exception while reading configuration leaves getaddress empty, which skips the
            // request and returns the empty list.
            if (!string.IsNullOrEmpty(getaddress))
            {
                try
                {
                    var lstInformationHttpResponse = WelbeVel.Base.Helpers.NewtonJsonHelper.ToObject<List<WelbeVel.DAL.BRIVIFEN.Entity.InformationHttpResponse>>(WelbeVel.Base.Utils.HttpUtil.HttpGet(getaddress, WelbeVel.DAL.BRIVIFEN.Information.InformationService.HTTP_REQUEST_TIMEOUT, null));
                    if (lstInformationHttpResponse != null && lstInformationHttpResponse.Count > 0)
                    {
                        // lstInfo takes the data list as deserialized, which can be null; if
                        // header is absent the next line throws, the error is logged and this data
                        // is still returned.
                        lstInfo = lstInformationHttpResponse[0].data;
                        totalSize = lstInformationHttpResponse[0].header.totalsize;
                    }
                }
                catch (Exception ex)
                {
                    Log.Logger.Error("获取市场资讯列表异常Url：" + getaddress, ex);
                }
            }
            return lstInfo;
        }

        public System.Collections.Generic.List<WelbeVel.DAL.Entity.InformationDAL> GetStockInformationDALLst(ref bool isMore, int InfoTypeCode, string StockLabel, StockTypeEnum StockType, string MarketCode, int pageNo)
        {
            List<InformationDAL> lstInfo = new List<InformationDAL>();
            // Cleared first so every exit, including the early return below, reports no further
            // pages.
            isMore = false;

            string getaddress = "";

            // Index requests outside the BI market are sent with the fixed label SH000001; a BI
            // market index returns an empty list without any request.
            if (StockType == StockTypeEnum.INDEX)
            {
                if (MarketCode != "BI")
                {
                    StockLabel = "SH000001";

                }
                else
                {
                    return lstInfo;
                }
            }

            try
            {
                // cate is the InformationTypeEnum name of InfoTypeCode, so a code with no matching
                // member is sent as its number.
                getaddress = string.Format("{0}cate={1}&dealer={2}&stocks={3}&pageSize={4}&page={5}",
                   clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_SERVICE_HTTPS_STOCK),
                   ((InformationTypeEnum)InfoTypeCode).ToString(),
                   clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_DEALER),
                   StockLabel,
                   PageSize.ToString(),
                   pageNo.ToString());
            }
            catch (Exception ex)
            {
                Log.Logger.Error("获取个股资讯列表参数异常", ex);
            }

            if (!string.IsNullOrEmpty(getaddress))
            {
                try
                {
                    var lstInformationHttpResponse = WelbeVel.Base.Helpers.NewtonJsonHelper.ToObject<List<WelbeVel.DAL.BRIVIFEN.Entity.InformationHttpResponse>>(WelbeVel.Base.Utils.HttpUtil.HttpGet(getaddress, WelbeVel.DAL.BRIVIFEN.Information.InformationService.HTTP_REQUEST_TIMEOUT, null));
                    if (lstInformationHttpResponse != null && lstInformationHttpResponse.Count > 0)
                    {
                        lstInfo = lstInformationHttpResponse[0].data;
                        var nextPage = lstInformationHttpResponse[0].header.nextPage;
                        // A nextPage that is null, empty or 0 means no further page; any other
                        // value, such as 3, sets isMore.
                        isMore = !string.IsNullOrEmpty(nextPage) && (nextPage != "0");
                    }
                }
                catch (Exception ex)
                {
                    Log.Logger.Error("获取个股资讯列表异常Url：" + getaddress, ex);
                }
            }
            return lstInfo;
        }

        public WelbeVel.DAL.Entity.InformationDAL GetInformationJsonDALDetail(string DetailUrl)
        {
            // Stays null for an empty URL, a failed request or an empty array; otherwise the first
            // element is returned.
            InformationDAL info = null;
            if (!string.IsNullOrEmpty(DetailUrl))
            {
                try
                {
                    var lstInformationDAL = WelbeVel.Base.Helpers.NewtonJsonHelper.ToObject<List<WelbeVel.DAL.Entity.InformationDAL>>(WelbeVel.Base.Utils.HttpUtil.HttpGet(DetailUrl, WelbeVel.DAL.BRIVIFEN.Information.InformationService.HTTP_REQUEST_TIMEOUT, null));
                    if (lstInformationDAL != null && lstInformationDAL.Count > 0)
                    {
                        info = lstInformationDAL[0];
                    }
                }
                catch (Exception ex)
                {
                    Log.Logger.Error("获取资讯详情异常Url：" + DetailUrl, ex);
                }
            }
            return info;
        }

        /// <summary>
        /// 自选股新闻
        /// </summary>
        /// <param name="type">咨询类型 个股直播：1  快讯：2</param>
        /// <param name="stocks">股票编号代码</param>
        /// <param name="hasNextPage">后面是否有新闻</param>
        /// <param name="totalNum">新闻总条数</param>
        /// <param name="pageNum">第几页</param>
        /// <param name="pageSize">一页的条数</param>
        /// <param name="sortType">排序方式</param>
        /// <returns></returns>
        public List<Model.Information.OptionalInformationItem> QueryOptionalInformations(string type, string stocks, ref bool hasNextPage, ref int totalNum, int pageNum = 1, int pageSize = 20, string sortType = "2")
        {
            List<Model.Information.OptionalInformationItem> optionalInformations = new List<Model.Information.OptionalInformationItem>();
            var serverUrl = clientAppContext.ConfigService.GetString(ConfigKeys.OPTIONAL_INFORMATION_SERVICE_HTTPS_STOCK);

            Dictionary<string, string> queryDic = new Dictionary<string, string>();
            queryDic.Add("cate", type);
            var dealer = clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_DEALER);
            queryDic.Add("dealer", dealer);
            queryDic.Add("pageNum", pageNum.ToString());
            queryDic.Add("pageSize", pageSize.ToString());
            queryDic.Add("sort", sortType);
            queryDic.Add("stocks", stocks);
            try
            {
                // The dictionary is serialized into a JSON object whose keys cate, dealer,
                // pageNum, pageSize, sort and stocks form the POST body.
                var body = Base.Helpers.NewtonJsonHelper.ToJson(queryDic);

                // Unlike the GET methods, this passes a timeout of 1500 and deserializes a single
                // OptionalInformationResponse rather than an array.
                var reponse = Base.Helpers.NewtonJsonHelper.ToObject<WelbeVel.DAL.Entity.OptionalInformationResponse>(Base.Utils.HttpUtil.HttpsPostAsJson(serverUrl, body, 1500, null));
                if (reponse != null)
                {
                    optionalInformations = reponse.Data;
                    hasNextPage = reponse.NextStatus;
                    totalNum = reponse.Total;
                }
                else
                {
                    // A null response or any exception yields null instead of an empty list, and
                    // hasNextPage and totalNum keep their incoming values.
                    optionalInformations = null;
                }
            }
            catch (Exception ex)
            {
                Log.Logger.Error("请求自选股列表新闻异常：" + (ex == null ? null : ex.ToString()), (Exception)null);
                optionalInformations = null;

            }

            return optionalInformations;
        }
    }
}
