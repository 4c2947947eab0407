using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.Universal;
using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.Universal
{
    /// <summary>
    /// Quote and chart queries for Shanghai, Shenzhen and the related markets. Subscriptions and
    /// K-line or name lookups are asynchronous: responses reach msgMethod tagged with requestId,
    /// and the matching Convert method turns the raw TcpSocketMsg into a response object. The
    /// Subscribe methods return a nullable byte id, and that id is what UnSubscribe5978 takes to
    /// cancel. ReSubscribe5978 replays the current subscriptions, for example after a reconnect.
    /// Where a summary says B shares are not supported, do not pass B-share codes.
    /// QueryMinuteTrendDataWithDateTime returns data that overlaps the previous push, so callers
    /// must drop duplicates.
    /// </summary>
    public interface IUniversal
    {
        /// <summary>
        /// _2611 请求上证/深证行情明细（70_MoveDataBase）
        /// </summary>
        /// <param name="request">请求消息体</param>
        /// <param name="serviceKey">外部运行参数</param>
        /// <param name="waitOut">外部运行参数</param>
        /// <remarks>说明</remarks>     
        /// <returns></returns>
        QueryStockSHSZLstResponse QueryStockSHSZLst(
            QueryStockSHSZLstRequest request,
            string serviceKey = "",
            int waitOut = 0);

        /// <summary>
        /// _2612 上证/深证行情明细订阅（70_PushDataBase）(备注:此处存在入参exchange，表示五档价格，true表示获取五档价格数据)
        /// </summary>
        /// <param name="req">请求包Body</param>
        /// <param name="requestId">确认的唯一标识，返回的数据该标识不会变，可以用byNumber代替</param>
        /// <param name="vmGuid">不知道</param>
        /// <param name="fields">返回field数据</param>
        /// <param name="serviceKey">外部运行参数</param>
        /// <param name="msgMethod">接收请求响应方法</param>
        byte? SubscribeStockSHSZLst(
            SubscribeStockSHSZLstRequest req,
            byte requestId,
            string vmGuid,
            Action<object> msgMethod,
            List<string> fields = null,
            string serviceKey = "");

        /// <summary>
        /// _2612 上证/深证行情明细订阅（70_PushDataBase） 备注:此项只获取五档价格
        /// </summary>
        /// <param name="req">请求包Body</param>
        /// <param name="requestId">确认的唯一标识，返回的数据该标识不会变，可以用byNumber代替</param>
        /// <param name="vmGuid">不知道</param>
        /// <param name="serviceKey">外部运行参数</param>
        /// <param name="msgMethod">接收请求响应方法</param>
        byte? SubscribeStockSHSZLstFivePrice(
            SubscribeStockSHSZLstRequest req,
            byte requestId,
            string vmGuid,
            Action<object> msgMethod,
            string serviceKey = "");

        /// <summary>
        /// Converts a pushed message from a _2612 subscription into the response type. FieldAttn in
        /// that response says which fields changed, and at most 100 rows are returned.
        /// </summary>
        SubscribeStockSHSZLstResponse ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse(TcpSocketMsg msg);

        /// <summary>
        /// _5978 取消上证/深证行情明细订阅（70_PushDataBase）
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        bool UnSubscribe5978(byte? requestId, string serviceKey = "");

        /// <summary>
        /// 重订阅
        /// </summary>
        void ReSubscribe5978();

        /// <summary>
        /// c_0380 取股票静态F10数据（70_TxtToDbDll1.ini(15015)）
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <param name="waitOut"></param>
        /// <returns></returns>
        QueryStockStaticDataResponse QueryStockStaticData(
            string stockLabel,
            string serviceKey = "",
            int waitOut = 0);


        /// <summary>
        /// c_2114   15013 (_sz1, _sh1)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryTimeDivisionTransactionResponse QueryTimeDivisionTransaction(
            QueryTimeDivisionTransactionRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_2622 盘后实时走势图 (10086_MoveDataBase) B盘股票实时走势图没有.
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryMinuteTrendDataResponse QueryMinuteTrendData(
            QueryMinuteTrendDataRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_2640 快速分时数据（10099_MoveDataBase） B盘股票不可以使用这个接口
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        List<SimpleTimeSharingResponse> QuerySimpleTimeSharingData(
            List<QuerySimpleTimeSharingRequest> request,
            string serviceKey = "");

        /// <summary>
        /// c_2622 盘后实时走势图 (10086_MoveDataBase) B盘股票实时走势图没有. 获取5秒钟返回一次的推送数据(上送上一个推送数据的结束日期,会返回这个推送数据和之后五秒钟内的数据，
        /// 与上一个数据有重复，要注意有无重复数据)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryMinuteTrendDataResponse QueryMinuteTrendDataWithDateTime(
            QueryMinuteTrendDataRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_2617 查询上证、深证、港股通、沪深港通股票的板块属性（10677_MoveDataBase）
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="startRow"></param>
        /// <returns></returns>
        List<int> QuerySHSZTread(string stockLabel, Int16 startRow, string serviceKey = "");

        /// <summary>
        /// c_2116   01419 (_sz1, _sh1)
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryStockBelongBlockResponse QueryStockBelongBlock(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// c_2119   01700 (_sz1, _sh1) , m_2485 01701 (_sz1, _sh1)
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns>QueryCompleteFinancialDataResponse</returns>
        QueryCompleteFinancialDataResponse QueryCompleteFinancialData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// c_0309	股票模糊查询	01417 (_sz1, _sh1,_sb1,_sf1)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryStockByKeywordResponse QueryStockByKeyword(
            QueryStockByKeywordRequest request,
            string serviceKey = "");

        /// <summary>
        /// _2185 股票K线数据
        /// </summary>
        QueryStockKLineDataResponse ConvertTcpSocketMsgToQueryStockKLineDataResponse(
            TcpSocketMsg msg,
            byte priceDigit = 2);

        /// <summary>
        /// Sends the K-line request asynchronously. Results arrive at msgMethod under requestId and
        /// are parsed with ConvertTcpSocketMsgToQueryStockKLineDataResponse, whose priceDigit
        /// defaults to 2 decimal places.
        /// </summary>
        void QueryStockKLineData(
            QueryStockKLineDataRequest request,
            byte requestId,
            Action<object> msgMethod,
            string serviceKey = "");

        /// <summary>
        /// c_2619 历史分钟数据（10097_MoveDataBase） B盘股票不可以使用这个接口
        /// </summary>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryStockXRDataResponse QueryStockXDData(
            QueryStockXRDataRequest request,
            string serviceKey = "");

        /// <summary>
        /// c_2625 历史分时数据(10115_MoveDataBase)，B盘股票不可以使用这个接口
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryHistoryTimeSharingResponse QueryHistoryTimeSharing(
            QueryHistoryTimeSharingRequest request,
            string serviceKey = "");

        /// <summary>
        /// Queries the ex-rights data for one stock code over the session chosen by serviceKey.
        /// </summary>
        QueryStockEXRightResponse QueryStockEXRight(string stockLabel, string serviceKey = "");

        /// <summary>
        /// c_0498	股票名查询（15037）
        /// </summary>
        /// <param name="request"></param>
        /// <param name="requestId"></param>
        /// <param name="msgMethod"></param>
        /// <param name="serviceKey"></param>
        void QueryStockNameLst(
            QueryStockNameRequest request,
            byte requestId,
            Action<object> msgMethod,
            string serviceKey = "");

        /// <summary>
        /// _5498
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        QueryStockNameResponse ConvertTcpSocketMsgToQueryStockNameResponse(TcpSocketMsg msg);

        /// <summary>
        /// c_0405	竞价时间对应的价格数据 (_sz1, _sh1)
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        QueryBeforeOpeningPriceDataResponse QueryBeforeOpeningPriceData(
            QueryBeforeOpeningPriceDataRequest request,
            string serviceKey = "");

        /// <summary>
        /// 资金流向
        /// </summary>
        QueryFundFlowInformationResponse QueryFundFlowInformation(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// c_2145	股票交易信息
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        RequestSingleStockTradingInformationResponse RequestSingleStockTradingInformation(
            RequestSingleStockTradingInformationRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查沪深股票盘后数据 _2187
        /// </summary>
        QuerySTARLateTradingDataResponse QuerySTARLateTradingData(
            QuerySTARLateTradingDataRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查沪深股票盘口盘后 _0473
        /// </summary>
        QuerySTARHandicapLateTradingDataResponse QuerySTARHandicapLateTradingData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// 查上证深证沪深股票成交额前一分钟数据_0161
        /// </summary>
        QuerySTARTurnoverVolumeFrontResponse QuerySTARTurnoverVolumeFront(
            QuerySTARTurnoverVolumeFrontRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查询沪深交股票财务数据_0137
        /// </summary>
        QuerySTARTDiskFinancialDataResponse QuerySTARTDiskFinancialData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// 查询沪深股票委托队列_0141
        /// </summary>
        QuerySTAREntrustQueueResponse QuerySTAREntrustQueue(
            string stockLabel,
            string serviceKey = "");

        #region 创业板北交所
        /// <summary>
        /// 查创业板北交所股票盘后数据 _2386
        /// </summary>
        QuerySBMLateTradingResponse QuerySBMLateTrading(
            QuerySBMLateTradingRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查创业板北交所股票交易盘口盘后 _0470
        /// </summary>
        QuerySBMHandicapLateTradingDataResponse QuerySBMHandicapLateTradingData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// 查创业板北交所股票成交额前一分钟数据 _0471
        /// </summary>
        QuerySBMTurnoverVolumeFrontResponse QuerySBMTurnoverVolumeFront(
            QuerySBMTurnoverVolumeFrontRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查询创业板北交所交股票财务数据_0472
        /// </summary>
        QuerySBMDiskFinancialDataResponse QuerySBMDiskFinancialData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// 查询创业板北交所股票委托队列_0474
        /// </summary>
        QuerySBMEntrustQueueResponse QuerySBMEntrustQueue(
            string stockLabel,
            string serviceKey = "");
        #endregion

        /// <summary>
        /// 查询涨跌停数据_0472
        /// </summary>
        QueryUpDownNumberDataResponse QueryUpDownNumberData(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// 查询持仓量、净持仓量表盘_5640
        /// </summary>
        QueryStopWatchResponse QueryStopWatch(
            string marketCode,
            int crc,
            string serviceKey = "");

        /// <summary>
        /// 短线精灵_2870
        /// </summary>
        QueryShortLineSpriteResponse QueryShortLineSprite(
            QueryShortLineSpriteRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查询暂停上市股票 4964
        /// </summary>
        QuerySharesAreSuspendedResponse QuerySharesAreSuspended(
            QuerySharesAreSuspendedRequest request,
            string serviceKey = "");

        /// <summary>
        /// 查询指数列表 _5469
        /// </summary>
        QueryExponentialListResponse QueryExponentialList(
            long optionAttn,
            string serviceKey = "");

        /// <summary>
        /// 查询成分股行情列表 _5470
        /// </summary>
        QueryIndexConstituentStockLstResponse QueryIndexConstituentStockLst(
            QueryIndexConstituentStockLstRequest request,
            string serviceKey = "");

        /// <summary>
        /// 融资融券趋势 c_2699
        /// </summary>
        QueryBalanceTwoFinancialResponse QueryBalanceTwoFinancial(
            QueryBalanceTwoFinancialRequest request,
            string serviceKey = "");

        /// <summary>
        /// 融资融券 c_0494
        /// </summary>
        QuerySecuritiesMarginResponse QuerySecuritiesMargin(
            QuerySecuritiesMarginRequest request,
            string serviceKey = "");

        /// <summary>
        /// 主力资金趋势_5545
        /// </summary>
        List<QueryMajorCapitalFlowResponse> QueryMajorCapitalFlow(
            string stockLabel,
            int datetime,
            short numb,
            char cycle,
            string serviceKey = "");

        /// <summary>
        /// 成分股贡献查询_6440
        /// </summary>
        QueryStockIndexContributionResponse QueryStockIndexContribution(
            QueryStockIndexContributionRequest request,
            string serviceKey = "");

        /// <summary>
        /// 获取资讯首页-市场要闻-跑马灯 6006 - 06185
        /// </summary>
        HttpResponse<List<MarqueeDataResponse>> GetMarquee();

        /// <summary>
        /// 获取资讯首页-市场要闻-跑马灯详情 6008 - 06187
        /// </summary>
        /// <returns></returns>
        HttpResponse<string> GetMarqueeDetail(string detailId);

        /// <summary>
        /// 查询公司概要信息下的事件提醒 01404/01699 (_sz1, _sh1)
        /// </summary>
        QueryStockEventReminderResponse QueryStockEventReminder(
            string stockLabel,
            string serviceKey = "");

        /// <summary>
        /// c_0321、c_0322、c_0323、c_0325、c_2681
        /// </summary>
        QueryRenewStockLabelResponse QueryRenewStockLabel(
            string stockLabel,
            string serviceKey = "");
    }
}
