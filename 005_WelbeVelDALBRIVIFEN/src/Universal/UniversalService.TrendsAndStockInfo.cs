/*
 * Runs market-data queries over a numbered TCP request/response service. Each public method builds
 * a TcpSocketMsg with a service id, attribute flags and a serialized request body, then sends it
 * through the shared TcpSocketManager instance. It then turns the reply bytes into a query
 * response. Parsing walks the reply with a position counter: header fields are read first, then
 * lists whose per-item field order comes from arrays of names. Bit-compressed minute-trend replies
 * are expanded before parsing, and fixed-point prices and rates are divided back into decimals
 * after mapping. K-line data is different: it goes out as a multi-part request, and its results
 * reach the caller through a callback.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Base.Archive;
using WelbeVel.Base.Log;
using WelbeVel.Common;
using WelbeVel.DAL;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;
using Mapper = WelbeVel.Base.Mapper;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.ComponentModel.Composition;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    /// <summary>
    /// 通用接口服务
    /// </summary>
    public partial class UniversalService : DALServiceBase, IUniversal
    {
        /// <summary>
        /// 将TCP响应转化为QueryTimeDivisionTransactionResponse
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryTimeDivisionTransactionResponse ConvertTcpSocketMsgToQueryTimeDivisionTransactionResponse(TcpSocketMsg msg)
        {
            byte[] bResponse = msg.ResponseContent;

            QueryTimeDivisionTransactionResponse response = new QueryTimeDivisionTransactionResponse();

            // Every BTo* call reads at pos and moves it forward, so the header must be read first
            // and in this order: a one-byte position flag, then an int starting row.
            int pos = 0;
            Tcp2970Response rsp = new Tcp2970Response();
            rsp.PositionFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.StartRow = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            // The names set the order in which each item's fields are read from the byte stream,
            // so they have to match the reply layout.
            List<string> lstFieldOrder = new List<string> { "TransactionTime", "TransactionPrice", "TransactionVol" };

            // When the position flag is 1, every item carries one more trailing value. Position is
            // therefore appended after the three fixed fields.
            if (rsp.PositionFlag == 1)
            {
                lstFieldOrder.Add("Position");
            }
            var lstOrder = lstFieldOrder.ToArray();
            rsp.TimeDivisionTransactions = TcpSocketHelper.BToListObject<QueryTimeDivisionTransactionItem>(lstOrder, msg.ResponseContent, ref pos);

            // Row numbers are assigned in list order from the header's starting row. For example,
            // a StartRow of 100 gives the third item (i = 2) a RowNum of 102.
            for (int i = 0; i < rsp.TimeDivisionTransactions.Count; i++)
            {
                rsp.TimeDivisionTransactions[i].RowNum = rsp.StartRow + i;

                // int.MinValue has only the sign bit set, so the test below asks whether the
                // price's top bit is set. That bit carries the buy/sell marker rather than part of
                // the price.
                int transactionBS = int.MinValue;
                if ((rsp.TimeDivisionTransactions[i].TransactionPrice & transactionBS) == transactionBS)
                {
                    // The marker is moved into TransactionBuySell, and the price is masked with
                    // ~int.MinValue (int.MaxValue) to clear the bit. A raw value of -2147473648
                    // (int.MinValue + 10000) becomes BuySell 1 with a price of 10000.
                    rsp.TimeDivisionTransactions[i].TransactionBuySell = 1;
                    rsp.TimeDivisionTransactions[i].TransactionPrice &= ~transactionBS;
                }
                else
                {
                    // With the top bit clear, the price is already the plain value and only the
                    // side is set to 0.
                    rsp.TimeDivisionTransactions[i].TransactionBuySell = 0;
                }
            }
            // The response is produced by mapping, so the RowNum and BuySell values set above must
            // be in place before this call.
            response = Mapper.Map<Tcp2970Response, QueryTimeDivisionTransactionResponse>(rsp);
            return response;

        }

        #region 分时走势
        /// <summary>
        /// 分时走势
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryMinuteTrendDataResponse QueryMinuteTrendData(QueryMinuteTrendDataRequest request, string serviceKey = "")
        {
            // This empty response is returned when no reply arrives or the reply has no content,
            // so callers get an empty object rather than null.
            QueryMinuteTrendDataResponse response = new QueryMinuteTrendDataResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)2942;
            // The request uses a default attribute model with no flags set. The reply's own
            // attributes later decide whether it needs expanding.
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpMsg.RequestContent = ConvertRequest2942ToBytes(request);
            tcpMsg.RequestObject = request;

            // The guard keeps the arguments from being formatted unless debug logging is on.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2942（分时走势）: code:{0},index:{1}", request.StockLabel, request.StartRow);
            }

            // The call blocks until it returns a reply message, which may be null. Only replies
            // that carry content are parsed.
            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)2942, ServiceTypeEnum.MarketDataService, serviceKey);
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                response = ConvertTcpSocketMsgToQueryMinuteTrendDataResponse(msg);
            }
            return response;
        }

        /// <summary>
        /// The request body is the stock label, the starting row and the trend time, concatenated
        /// in that order.
        /// </summary>
        private byte[] ConvertRequest2942ToBytes(QueryMinuteTrendDataRequest request)
        {
            List<byte> lst = new List<byte>();
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.TrendTime));
            return lst.ToArray();
        }

        private QueryMinuteTrendDataResponse ConvertTcpSocketMsgToQueryMinuteTrendDataResponse(TcpSocketMsg msg)
        {
            byte[] bResponse = msg.ResponseContent;

            // The reply's attribute short is decoded to check the bit-compression flag. When set,
            // ResponseContent is replaced with the expanded bytes, so every read below works on
            // the expanded data. The caller's msg object is changed as a side effect.
            if (TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs).IsBrivifenBitCompress)
            {
                msg.ResponseContent = BrivifenBitCompressHelper.ExpandMinData(bResponse);
            }

            QueryMinuteTrendDataResponse response = new QueryMinuteTrendDataResponse();

            // The header is read in order: position flag, two one-byte values, then a short
            // starting row. The item list follows directly after.
            int pos = 0;
            Tcp2942Response rsp = new Tcp2942Response();
            rsp.PositionFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.InfoLandminesNum = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.FiveStarRate = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.StartRow = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            List<string> lstFieldOrder;

            // A position flag of 1 adds a fifth per-item field, Position, after AveragePrice. Any
            // other value reads four fields per item.
            if (rsp.PositionFlag == 1)
            {
                lstFieldOrder = new List<string> { "TrendTime", "NewPrice", "Volume", "AveragePrice", "Position" };
            }
            else
            {
                lstFieldOrder = new List<string> { "TrendTime", "NewPrice", "Volume", "AveragePrice" };
            }
            var lstOrder = lstFieldOrder.ToArray();
            rsp.MinuteTrendDataLst = TcpSocketHelper.BToListObject<QueryMinuteTrendDataItem>(lstOrder, msg.ResponseContent, ref pos);
            response = Mapper.Map<Tcp2942Response, QueryMinuteTrendDataResponse>(rsp);
            return response;
        }
        #endregion

        #region 带日期分时走势
        /// <summary>
        /// 带日期分时走势 
        /// </summary>
        public QueryMinuteTrendDataResponse QueryMinuteTrendDataWithDateTime(QueryMinuteTrendDataRequest request, string serviceKey = "")
        {
            // Like QueryMinuteTrendData, this returns an empty response on no reply, except in the
            // NotFound case handled below.
            QueryMinuteTrendDataResponse response = new QueryMinuteTrendDataResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)5942;
            // Unlike QueryMinuteTrendData, this request sets the bit-compression flag in its
            // attributes.
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()
            {
                IsBrivifenBitCompress = true
            });
            tcpMsg.RequestContent = ConvertRequest5942ToBytes(request);
            tcpMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 5942（分时走势）: code:{0},index:{1}", request.StockLabel, request.StartRow);
            }

            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)5942, ServiceTypeEnum.MarketDataService, serviceKey);

            // There are three outcomes: content is parsed; a NotFound status returns null rather
            // than an empty object, so callers must handle null; anything else returns the empty
            // response.
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                return ConvertMinuteTrendDataWithDateTimeTcpSocketMsgToQueryMinuteTrendDataResponse(msg);
            }
            else if (msg != null && msg.RequestStatus == RequestStatusEnum.NotFound)
            {
                return null;
            }
            return response;
        }

        /// <summary>
        /// This body has the same layout as the other minute-trend request: stock label, starting
        /// row and trend time, in that order.
        /// </summary>
        private byte[] ConvertRequest5942ToBytes(QueryMinuteTrendDataRequest request)
        {
            List<byte> lst = new List<byte>();
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.TrendTime));
            return lst.ToArray();
        }

        private QueryMinuteTrendDataResponse ConvertMinuteTrendDataWithDateTimeTcpSocketMsgToQueryMinuteTrendDataResponse(TcpSocketMsg msg)
        {
            byte[] bResponse = msg.ResponseContent;

            // The decoded attributes are kept in a local because the compression flag is tested
            // twice. It is tested once to expand the bytes and once to decide whether a trade-time
            // section follows the item list.
            MsgAttrModel attrModel = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);

            if (attrModel.IsBrivifenBitCompress)
            {
                // Compressed replies are expanded with ExpandNewMinData, not the ExpandMinData
                // used by the other minute-trend parser.
                msg.ResponseContent = BrivifenBitCompressHelper.ExpandNewMinData(bResponse);
            }

            QueryMinuteTrendDataResponse response = new QueryMinuteTrendDataResponse();

            // The header matches the other minute-trend reply, followed by an extra int DateTime
            // that has to be read before the item list.
            int pos = 0;
            Tcp5942Response rsp = new Tcp5942Response();
            rsp.PositionFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.InfoLandminesNum = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.FiveStarRate = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            rsp.StartRow = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            rsp.DateTime = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            List<string> lstFieldOrder;

            if (rsp.PositionFlag == 1)
            {
                lstFieldOrder = new List<string> { "TrendTime", "NewPrice", "Volume", "AveragePrice", "Position" };
            }
            else
            {
                lstFieldOrder = new List<string> { "TrendTime", "NewPrice", "Volume", "AveragePrice" };
            }
            var lstOrder = lstFieldOrder.ToArray();
            rsp.MinuteTrendDataLst = TcpSocketHelper.BToListObject<QueryMinuteTrendDataItem>(lstOrder, msg.ResponseContent, ref pos);


            // Only compressed replies carry a trailing section after the items. It holds a short
            // count, that many open/end pairs of shorts, then an int CurrentValueCount.
            // Uncompressed replies stop after the items, so TradeTimeNumb is set to 0.
            if (attrModel.IsBrivifenBitCompress)
            {
                rsp.TradeTimeNumb = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
                rsp.TradeTimes = new List<TradeTime>();

                // The loop runs TradeTimeNumb times, reading two shorts per entry. A count of 0
                // reads no pairs and goes straight to CurrentValueCount.
                for (int i = 0; i < rsp.TradeTimeNumb; i++)
                {
                    TradeTime tt = new TradeTime();

                    tt.mOpen = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
                    tt.mEnd = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);

                    rsp.TradeTimes.Add(tt);
                }
                rsp.CurrentValueCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            }
            else
            {
                rsp.TradeTimeNumb = 0;
            }

            // After the general mapping, the header values, trade times and current value count
            // are assigned from rsp directly. This makes them carry the parsed values whatever the
            // mapper does for these members.
            response = Mapper.Map<Tcp5942Response, QueryMinuteTrendDataResponse>(rsp);
            response.PositionFlag = rsp.PositionFlag;
            response.InfoLandminesNum = rsp.InfoLandminesNum;
            response.FiveStarRate = rsp.FiveStarRate;
            response.StartRow = rsp.StartRow;
            response.Datetime = rsp.DateTime;
            // Each TradeTime is mapped to QueryHistoryTimeSharingTradeTime for the returned list.
            response.TradeTimes = Mapper.Map<TradeTime, QueryHistoryTimeSharingTradeTime>(rsp.TradeTimes);
            response.CurrentValueCount = rsp.CurrentValueCount;

            return response;
        }
        #endregion

        #region 所属板块
        /// <summary>
        /// 所属板块
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryStockBelongBlockResponse QueryStockBelongBlock(string stockLabel, string serviceKey = "")
        {
            // Parsing happens in two steps: the bytes are decoded to Tcp2969Response, and the
            // decoded items are then converted with scaling. No reply or empty content leaves this
            // empty response.
            QueryStockBelongBlockResponse response = new QueryStockBelongBlockResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)2969;
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // The request body is just the serialized stock label.
            tcpMsg.RequestContent = TcpSocketHelper.ValueToBytes(stockLabel);
            tcpMsg.RequestObject = stockLabel;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2969（所属板块）: code:{0}", stockLabel);
            }

            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)2969, ServiceTypeEnum.MarketDataService, serviceKey);
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                Tcp2969Response rsp = ConvertTcpSocketMsgToTcp2969Response(msg);
                response = ConvertTcp2969ResponseToQueryStockBelongBlockResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// 将TCP响应转化为Tcp2969Response
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Tcp2969Response ConvertTcpSocketMsgToTcp2969Response(TcpSocketMsg msg)
        {
            byte[] bResponse = msg.ResponseContent;

            Tcp2969Response rsp = new Tcp2969Response();
            int pos = 0;
            // The reply has no header; the whole content is one item list read with these six
            // fields per item, in this order.
            List<string> lstFieldOrder = new List<string> { "StockLabel", "StockName", "PriceDigit", "NewPrice", "RoseRateToday", "StockBloakId" };
            var lstOrder = lstFieldOrder.ToArray();
            rsp.StockBlocklst = TcpSocketHelper.BToListObject<Tcp2969BlockItem>(lstOrder, msg.ResponseContent, ref pos);
            return rsp;
        }

        private QueryStockBelongBlockResponse ConvertTcp2969ResponseToQueryStockBelongBlockResponse(Tcp2969Response rsp)
        {
            QueryStockBelongBlockResponse response = new QueryStockBelongBlockResponse();
            response.StockBelongBlocks = new List<QueryStockBelongBlockItem>();
            // The result list is always created, so callers get an empty list rather than null
            // when there are no items.
            if (rsp != null && rsp.StockBlocklst != null && rsp.StockBlocklst.Count > 0)
            {
                rsp.StockBlocklst.ForEach(n =>
                {
                    QueryStockBelongBlockItem item = new QueryStockBelongBlockItem();
                    item = Mapper.Map<Tcp2969BlockItem, QueryStockBelongBlockItem>(n);
                    // RoseRateToday arrives scaled by 10000, so 12345 becomes 1.2345.
                    item.RoseRateToday =(decimal)n.RoseRateToday / 10000;
                    response.StockBelongBlocks.Add(item);
                });
            }
            return response;
        }
        #endregion

        #region 完整财务
        /// <summary>
        /// 完整财务
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryCompleteFinancialDataResponse QueryCompleteFinancialData(string stockLabel, string serviceKey = "")
        {
            // An empty response is returned unless a reply with content arrives. The reply is
            // decoded into one Tcp2974Response and then scaled.
            QueryCompleteFinancialDataResponse response = new QueryCompleteFinancialDataResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)2974;
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpMsg.RequestContent = TcpSocketHelper.ValueToBytes(stockLabel);
            tcpMsg.RequestObject = stockLabel;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2974（完整财务）: code:{0}", stockLabel);
            }

            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)2974, ServiceTypeEnum.MarketDataService, serviceKey);
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                Tcp2974Response rsp = ConvertTcpSocketMsgToTcp2974Response(msg);
                response = ConvertTcp2974ResponseToQueryCompleteFinancialDataResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// 将TCP响应转化为Tcp2974Response
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private Tcp2974Response ConvertTcpSocketMsgToTcp2974Response(TcpSocketMsg msg)
        {
            byte[] bResponse = msg.ResponseContent;

            Tcp2974Response response = new Tcp2974Response();
            int pos = 0;
            // The reply is a single record read field by field in this order. Adding, removing or
            // reordering names shifts every later field.
            List<string> lstFieldOrder = new List<string>
            {"IssueDate","ReportDate","ListingDate","EarningsPerShare","NetAssetValuePerShare","ROE","OperatingCashPerShare","ReserveFundPerShare","UDPPS","EquityRatio","NetProfitYoY","MainRevenueYoY","GrossMargin","Adjepa","TotalAssets","LiquidAssets","FixedAssets","IntangibleAssets","LiquidLiabilities","LongtermLiabilities","TotalLiabilities","Equity","CapitalReserve","OperatingCashFlow","InvestmentCashFlow","FinancingCashFlow","IncreaseCash","SalesRevenue","CoreProfit","OperatingProfit","InvestmentIncome","NonOperatingIncome","TotalProfit","NetProfit","UndistributedProfit","TotalIssued","TotalUnlimitedIssued","IssuedA","IssuedB","OverseasListedIssued","OtherIssued","TotalLimitedIssued","NationalShareholding","StateownLegalpersonShareholding","DomesticLegalpersonShareholding","DomesticNaturalpersonShareholding","OtherSponsorsIssued","CorporateIssued","OverseasLegalPersonsShareholding","OverseasNaturalPersonsShareholding","PreferredIssued"
            };
            var lstOrder = lstFieldOrder.ToArray();
            // BToObject reads one object, not a list, starting at the beginning of the content.
            response = TcpSocketHelper.BToObject<Tcp2974Response>(lstOrder, msg.ResponseContent, ref pos);
            return response;
        }

        private QueryCompleteFinancialDataResponse ConvertTcp2974ResponseToQueryCompleteFinancialDataResponse(Tcp2974Response rsp)
        {
            QueryCompleteFinancialDataResponse response = new QueryCompleteFinancialDataResponse();
            // Mapping copies all fields first. The lines below then overwrite the date, ratio and
            // amount fields with converted values. Fields from TotalIssued onward keep their
            // mapped values with no scaling here.
            response = Mapper.Map<Tcp2974Response, QueryCompleteFinancialDataResponse>(rsp);

            // The dates arrive as integers that are formatted with ToString and parsed with the
            // yyyyMMdd pattern into nullable DateTime values.
            response.IssueDate = DataConvert.ToNullableDateTime(rsp.IssueDate.ToString(), "yyyyMMdd");
            response.ReportDate = DataConvert.ToNullableDateTime(rsp.ReportDate.ToString(), "yyyyMMdd");
            response.ListingDate = DataConvert.ToNullableDateTime(rsp.ListingDate.ToString(), "yyyyMMdd");
            // Per-share values and ratios are fixed-point with four decimal places: a raw 1500
            // becomes 0.15, and a raw 12345 becomes 1.2345.
            response.EarningsPerShare = DataConvert.Object2Decimal(rsp.EarningsPerShare, 0) / 10000;
            response.NetAssetValuePerShare = DataConvert.Object2Decimal(rsp.NetAssetValuePerShare, 0) / 10000;
            response.ROE = DataConvert.Object2Decimal(rsp.ROE, 0) / 10000;
            response.OperatingCashPerShare = DataConvert.Object2Decimal(rsp.OperatingCashPerShare, 0) / 10000;
            response.ReserveFundPerShare = DataConvert.Object2Decimal(rsp.ReserveFundPerShare, 0) / 10000;
            response.UDPPS = DataConvert.Object2Decimal(rsp.UDPPS, 0) / 10000;
            response.EquityRatio = DataConvert.Object2Decimal(rsp.EquityRatio, 0) / 10000;
            response.NetProfitYoY = DataConvert.Object2Decimal(rsp.NetProfitYoY, 0) / 10000;
            response.MainRevenueYoY = DataConvert.Object2Decimal(rsp.MainRevenueYoY, 0) / 10000;
            response.GrossMargin = DataConvert.Object2Decimal(rsp.GrossMargin, 0) / 10000;
            response.Adjepa = DataConvert.Object2Decimal(rsp.Adjepa, 0) / 10000;
            // Balance-sheet, cash-flow and profit amounts are first converted by
            // DataConvert.SMWORD2Long, then divided by 10.
            response.TotalAssets = DataConvert.SMWORD2Long(rsp.TotalAssets) / 10;
            response.LiquidAssets = DataConvert.SMWORD2Long(rsp.LiquidAssets) / 10;
            response.FixedAssets = DataConvert.SMWORD2Long(rsp.FixedAssets) / 10;
            response.IntangibleAssets = DataConvert.SMWORD2Long(rsp.IntangibleAssets) / 10;
            response.LiquidLiabilities = DataConvert.SMWORD2Long(rsp.LiquidLiabilities) / 10;
            response.LongtermLiabilities = DataConvert.SMWORD2Long(rsp.LongtermLiabilities) / 10;
            response.TotalLiabilities = DataConvert.SMWORD2Long(rsp.TotalLiabilities) / 10;
            response.Equity = DataConvert.SMWORD2Long(rsp.Equity) / 10;
            response.CapitalReserve = DataConvert.SMWORD2Long(rsp.CapitalReserve) / 10;
            response.OperatingCashFlow = DataConvert.SMWORD2Long(rsp.OperatingCashFlow) / 10;
            response.InvestmentCashFlow = DataConvert.SMWORD2Long(rsp.InvestmentCashFlow) / 10;
            response.FinancingCashFlow = DataConvert.SMWORD2Long(rsp.FinancingCashFlow) / 10;
            response.IncreaseCash = DataConvert.SMWORD2Long(rsp.IncreaseCash) / 10;
            response.SalesRevenue = DataConvert.SMWORD2Long(rsp.SalesRevenue) / 10;
            response.CoreProfit = DataConvert.SMWORD2Long(rsp.CoreProfit) / 10;
            response.OperatingProfit = DataConvert.SMWORD2Long(rsp.OperatingProfit) / 10;
            response.InvestmentIncome = DataConvert.SMWORD2Long(rsp.InvestmentIncome) / 10;
            response.NonOperatingIncome = DataConvert.SMWORD2Long(rsp.NonOperatingIncome) / 10;
            response.TotalProfit = DataConvert.SMWORD2Long(rsp.TotalProfit) / 10;
            response.NetProfit = DataConvert.SMWORD2Long(rsp.NetProfit) / 10;
            response.UndistributedProfit = DataConvert.SMWORD2Long(rsp.UndistributedProfit) / 10;


            return response;
        }
        #endregion

        #region 键盘宝
        /// <summary>
        /// 键盘宝
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryStockByKeywordResponse QueryStockByKeyword(QueryStockByKeywordRequest request, string serviceKey = "")
        {
            // Like the other queries, this decodes the reply to Tcp5968Response and then converts
            // and scales it. It returns an empty response when no reply or content arrives.
            QueryStockByKeywordResponse response = new QueryStockByKeywordResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)5968;
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpMsg.RequestContent = ConvertRequest5968ToBytes(request);
            tcpMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 5968（键盘宝）: keyword:{0}, market:{1}", request.Keyword, request.MarketCode);
            }

            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)5968, ServiceTypeEnum.MarketDataService, serviceKey);
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                Tcp5968Response rsp = ConvertTcpSocketMsgToTcp5968Response(msg);
                response = ConvertTcp5968ResponseToQueryStockByKeywordResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// The request body is the keyword, the sign value and the market code, concatenated in
        /// that order.
        /// </summary>
        private byte[] ConvertRequest5968ToBytes(QueryStockByKeywordRequest request)
        {
            List<byte> lst = new List<byte>();
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.Keyword));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.Sign));
            lst.AddRange(TcpSocketHelper.ValueToBytes(request.MarketCode));
            return lst.ToArray();
        }

        private Tcp5968Response ConvertTcpSocketMsgToTcp5968Response(TcpSocketMsg msg)
        {
            // This guard repeats the caller's check and returns null on an empty reply. The
            // following converter accepts a null rsp and yields an empty list.
            if (msg == null || msg.ResponseContent == null || msg.ResponseContent.Length == 0)
            {
                return null;
            }
            byte[] bResponse = msg.ResponseContent;

            Tcp5968Response rsp = new Tcp5968Response();
            int pos = 0;
            // Each item is read as these six fields, in this order. PriceDigit has to come before
            // NewPrice, because the converter uses it to scale that price.
            List<string> lstFieldOrder = new List<string> { "StockLabel", "StockName", "StockType", "PriceDigit", "NewPrice", "RoseRateToday" };

            var lstOrder = lstFieldOrder.ToArray();
            rsp.Stocks = TcpSocketHelper.BToListObject<Tcp5968ResponseItem>(lstOrder, msg.ResponseContent, ref pos);
            return rsp;
        }

        private QueryStockByKeywordResponse ConvertTcp5968ResponseToQueryStockByKeywordResponse(Tcp5968Response rsp)
        {
            QueryStockByKeywordResponse response = new QueryStockByKeywordResponse();
            response.Stocks = new List<QueryStockByKeywordItem>();
            // Stocks is always created, so no reply or no items gives an empty list.
            if (rsp != null && rsp.Stocks != null && rsp.Stocks.Count > 0)
            {
                rsp.Stocks.ForEach(n =>
                {
                    QueryStockByKeywordItem item = new QueryStockByKeywordItem();
                    item = Mapper.Map<Tcp5968ResponseItem, QueryStockByKeywordItem>(n);
                    // Each item carries its own decimal places. With PriceDigit 2, the divisor is
                    // 10^2 = 100, and a raw NewPrice of 1234 becomes 12.34. A PriceDigit of 0
                    // gives a divisor of 1, which leaves the price unchanged.
                    decimal priceDivisor = DataConvert.Object2Decimal(Math.Pow(10, n.PriceDigit), 0);
                    item.NewPrice = DataConvert.Object2Decimal(n.NewPrice, 0) / priceDivisor;
                    // The rise rate uses four fixed decimal places: a raw 250 becomes 0.025.
                    item.RoseRateToday = DataConvert.Object2Decimal(n.RoseRateToday, 0) / 10000;
                    response.Stocks.Add(item);
                });
            }
            return response;
        }
        #endregion

        #region K线数据

        public void QueryStockKLineData(QueryStockKLineDataRequest request, byte requestId, System.Action<object> msgMethod, string serviceKey = "")
        {
            // A null request returns at once without sending anything, and msgMethod is never
            // called.
            if (request == null)
            {
                return;
            }
            // The caller's request is first converted to Tcp5944Request, which is then serialized
            // as the message body.
            Tcp5944Request tcpRequest = ConvertQueryStockKLineDataRequestToRequest5944(request);
            QueryStockKLineDataResponse response = new QueryStockKLineDataResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)5944;
            // The caller-supplied requestId goes on the message, together with the service id.
            tcpMsg.RequestId = requestId;
            // Zip compression is explicitly turned off in the request attributes.
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()
            {
                IsZipCompress = false
            });
            tcpMsg.RequestContent = Convert5944ToBytes(tcpRequest);
            tcpMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 5944（K线）:{0}", request.Obj2String());
            }

            // The request is sent as a multi-part request. The parts are handed to msgMethod
            // instead of being returned, so this method gives the caller no result of its own.
            TcpSocketManager.Instance.TcpMutlPartRequest(tcpMsg, msgMethod, ServiceTypeEnum.MarketDataService, serviceKey);

        }
        #endregion
    }
}
