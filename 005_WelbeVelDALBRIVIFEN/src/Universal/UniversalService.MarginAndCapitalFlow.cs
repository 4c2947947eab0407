/*
 * Sends market-data queries to a remote market service over TCP and turns the binary replies into
 * response models; it also makes one signed HTTPS call for marquee entries. Each query method
 * packs its arguments into bytes with TcpSocketHelper.ValueToBytes and wraps them in a
 * non-subscribing TcpSocketMsg tagged with a service id. It sends the message through
 * TcpSocketManager.Instance.TcpRequest. Only when a reply with non-empty content comes back does
 * it pass that reply to a Convert method, which reads fields one after another with a shared
 * offset, and then often to a second method that maps the result to the public response type
 * through Mapper. What a caller gets when no reply content arrives depends on the query: the 3370
 * and 2965 queries return an empty list, the 3382 and 5929 queries return a default response
 * object, and the 3016 query, the 3366 query and a failed marquee call return null.
 */
using WelbeVel.Base;
using WelbeVel.Base.Encrypt;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;
using WelbeVel.Base.Utils;
using WelbeVel.Common;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.Universal;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    public partial class UniversalService : DALServiceBase, IUniversal
    {
        #region 根据股票查询是股票走势数据
        /// <summary>
        /// 根据股票查询是股票走势数据
        /// </summary>
        /// <param name="requests"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public List<SimpleTimeSharingResponse> QuerySimpleTimeSharingData(List<QuerySimpleTimeSharingRequest> requests, string serviceKey = "")
        {
            List<SimpleTimeSharingResponse> resultRsp = new List<SimpleTimeSharingResponse>();
            // An empty request list returns the empty result at once, and no message is built or
            // sent.
            if (requests.Count == 0)
            {
                return resultRsp;
            }
            List<byte> byteArray = new List<byte>();
            // The payload starts with the number of requests as a short, followed by a label and a
            // StartRow for each request in list order. For example, two requests give: short 2,
            // label1, row1, label2, row2. The cast keeps only the low 16 bits of the count.
            byteArray.AddRange(TcpSocketHelper.ValueToBytes((short)requests.Count));
            foreach (var item in requests)
            {
                byteArray.AddRange(TcpSocketHelper.ValueToBytes(item.StockLabel));
                byteArray.AddRange(TcpSocketHelper.ValueToBytes(item.StartRow));
            }

            var rq = byteArray.ToArray();

            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)3370;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            requestMsg.RequestContent = rq;
            // The original list is kept on the message so that
            // ConvertTcpSocketMsgToTcp3370Response can find each stock's requested StartRow when
            // it parses the reply.
            requestMsg.RequestObject = requests;
            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3370（股票简易走势数据）: code:{0}", string.Join(",", requests.Select(t => "(" + t.StockLabel + ":" + t.StartRow.ToString() + ")")));
            // The service id is set on the message and is also passed to TcpRequest, which sends
            // the request to the BrivifenMarket service type selected by serviceKey.
            TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3370, ServiceTypeEnum.BrivifenMarket, serviceKey);
            if (response != null)
            {
                // A null reply, or one without content, leaves resultRsp as the empty list created
                // above.
                if (response.ResponseContent != null && response.ResponseContent.Length > 0)
                {
                    var rsp = this.ConvertTcpSocketMsgToTcp3370Response(response);
                    resultRsp = this.ConvertTcp3370ResponseToSimpleTimeSharingResponse(rsp);
                }
            }
            return resultRsp;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public List<Tcp3370Response> ConvertTcpSocketMsgToTcp3370Response(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            // The parser relies on RequestObject holding the List<QuerySimpleTimeSharingRequest>
            // attached by QuerySimpleTimeSharingData, because the lookup further down reads it for
            // every stock.
            var requests = msg.RequestObject as List<QuerySimpleTimeSharingRequest>;
            List<Tcp3370Response> simData = new List<Tcp3370Response>();

            int begin = 0;
            // The reply opens with a short stock count. Each later read advances begin, so these
            // reads must stay in exactly this order.
            short count = TcpSocketHelper.BToShort(result, ref begin);
            for (int j = 0; j < count; j++)
            {
                Tcp3370Response responseItem = new Tcp3370Response();
                responseItem.NewPrices = new List<Tcp3370ResonseItem>();
                // Names the single property, NewPrice, that BToObject fills for each trend point.
                List<string> dics = new List<string>() { "NewPrice" };
                // Each stock's header is read in this order: label, total count, start row, point
                // count and reduce count, with the points following.
                responseItem.StockLabel = TcpSocketHelper.BToString(result, ref begin);
                responseItem.TotalCount = TcpSocketHelper.BToShort(result, ref begin);
                responseItem.StartRow = TcpSocketHelper.BToShort(result, ref begin);
                responseItem.Count = TcpSocketHelper.BToShort(result, ref begin);
                responseItem.ReduceCount = TcpSocketHelper.BToShort(result, ref begin);
                for (int k = 0; k < responseItem.Count; k++)
                {
                    // Reading stops once no bytes remain after begin. A reply shorter than its
                    // announced Count therefore yields fewer points, and the parser does not read
                    // past the end of the buffer.
                    if (result != null && result.Length - begin > 0)
                    {
                        Tcp3370ResonseItem model1 = new Tcp3370ResonseItem();
                        responseItem.NewPrices.Add(TcpSocketHelper.BToObject<Tcp3370ResonseItem>(model1, dics.ToArray(), result, ref begin));
                    }
                }
                // Matches the reply to a request by stock label. If the same label was requested
                // more than once, the first request is used.
                var request = requests.FirstOrDefault(r => r.StockLabel == responseItem.StockLabel);
                // Example: the request had StartRow 241 and the reply reports TotalCount 242 and
                // StartRow 0, so TotalCount becomes 0 and the points are dropped. A stock with no
                // matching request keeps its data unchanged.
                if (request != null && request.StartRow == responseItem.TotalCount - 1 && responseItem.StartRow == 0)
                {
                    //当请求的起始等于总数-1时,需要将TotalCount设为0,去掉空数据
                    responseItem.TotalCount = 0;
                    responseItem.NewPrices.Clear();
                }
                simData.Add(responseItem);
            }
            return simData;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public List<SimpleTimeSharingResponse> ConvertTcp3370ResponseToSimpleTimeSharingResponse(List<Tcp3370Response> rsp)
        {
            List<SimpleTimeSharingResponse> result = new List<SimpleTimeSharingResponse>();
            // Produces one output entry for each parsed stock, in reply order, and copies the
            // header fields as they are.
            foreach (var item in rsp)
            {
                result.Add(new SimpleTimeSharingResponse()
                {
                    StockLabel = item.StockLabel,
                    StartRow = item.StartRow,
                    TotalCount = item.TotalCount,
                    NewPrices = item.NewPrices.Select(t => (decimal)t.NewPrice).ToList(),
                    Count = item.Count
                });
            }
            return result;

        }
        #endregion 根据股票查询是股票走势数据

        #region 京(沪、深)融资额度-股票3382
        /// <summary>
        /// 京(沪、深)融资额度-股票3382
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBalanceTwoFinancialResponse QueryBalanceTwoFinancial(QueryBalanceTwoFinancialRequest request, string serviceKey = "")
        {
            // This default, with an empty Items list, is what the caller receives when the reply
            // is missing or empty.
            QueryBalanceTwoFinancialResponse response = new QueryBalanceTwoFinancialResponse();
            response.Items = new List<QueryBalanceTwoFinanciaItem>();

            List<byte> byteArray = new List<byte>();
            // The payload order is label, KLineType, ExpirationDate, RequestNumb, Flag. Each value
            // is written by the ValueToBytes overload for its own type.
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.KLineType));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.ExpirationDate));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.RequestNumb));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.Flag));
            var rq = byteArray.ToArray();

            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)3382;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            requestMsg.RequestContent = rq;
            requestMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3382（京沪深个股融资额度）: {0}", request.Obj2String());
            TcpSocketMsg response1 = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3382, ServiceTypeEnum.BrivifenMarket, serviceKey);

            if (response1 != null && response1.ResponseContent != null && response1.ResponseContent.Length > 0)
            {
                // Parsing is done in two steps: the bytes are first read into Tcp3382Response, and
                // that object is then mapped to the public response.
                var rsp = this.ConvertTcpSocketMsgToTcp3382Response(response1);
                response = this.ConvertTcp3382ResponseToQueryBalanceTwoFinancialResponse(rsp);
                // Logs the reply's request id together with the mapped response serialized as
                // JSON.
                Logger.Debug("【3382】:Response: "
                    + response1.RequestId + " - " + NewtonJsonHelper.ToJson(response));
            }
            return response;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Tcp3382Response ConvertTcpSocketMsgToTcp3382Response(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            // The message attributes are decoded from the reply. When they mark the content as
            // bit-compressed, none of it is parsed and rsp is returned with its default field
            // values.
            MsgAttrModel model = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            Tcp3382Response rsp = new Tcp3382Response();

            if (!model.IsBrivifenBitCompress)
            {
                Int32 offset = 0;
                // The layout is a Flag byte, then a Size short, then the item list, and each read
                // moves offset forward.
                rsp.Flag = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset);
                rsp.Size = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                // Each item is filled with Datetime, BalanceOfFinancing and NetPurchase, in this
                // order.
                string[] dics = new List<string>() { "Datetime", "BalanceOfFinancing", "NetPurchase" }.ToArray();
                rsp.Items = TcpSocketHelper.BToListObject<Tcp3382ResponseItem>(dics, msg.ResponseContent, ref offset);
                // The inflow summary is read only when Flag is non-zero. With Flag 0, LastestDate
                // and the five inflow totals keep their default value of 0.
                if (rsp.Flag != 0)
                {
                    rsp.LastestDate = TcpSocketHelper.BToUInt(msg.ResponseContent, ref offset);
                    rsp.LatestInflow = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
                    rsp.ThreeDaysInflow = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
                    rsp.FiveDaysInflow = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
                    rsp.TwentyDaysInflow = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
                    rsp.SixtyDaysInflow = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
                }
            }
            return rsp;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public QueryBalanceTwoFinancialResponse ConvertTcp3382ResponseToQueryBalanceTwoFinancialResponse(Tcp3382Response rsp)
        {
            QueryBalanceTwoFinancialResponse reps = new QueryBalanceTwoFinancialResponse();
            reps.Items = new List<QueryBalanceTwoFinanciaItem>();

            // Copies the scalar fields unchanged. Only the item list goes through Mapper.
            reps.Flag = rsp.Flag;
            reps.Size = rsp.Size;
            reps.LastestDate = rsp.LastestDate;
            reps.LatestInflow = rsp.LatestInflow;
            reps.ThreeDaysInflow = rsp.ThreeDaysInflow;
            reps.FiveDaysInflow = rsp.FiveDaysInflow;
            reps.TwentyDaysInflow = rsp.TwentyDaysInflow;
            reps.SixtyDaysInflow = rsp.SixtyDaysInflow;
            reps.Items = Mapper.Map<Tcp3382ResponseItem, QueryBalanceTwoFinanciaItem>(rsp.Items);
            return reps;
        }
        #endregion 京(沪、深)融资额度-股票3382

        #region 融资融券差额查询-股票3016
        /// <summary>
        /// 融资融券差额查询-股票3016
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QuerySecuritiesMarginResponse QuerySecuritiesMargin(QuerySecuritiesMarginRequest request, string serviceKey = "")
        {
            QuerySecuritiesMarginResponse response = new QuerySecuritiesMarginResponse();
            response.Items = new List<SecuritiesMarginItem>();

            List<byte> byteArray = new List<byte>();
            // The payload order is RuturnTag, StockLabel, DateTime, RequestNumb.
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.RuturnTag));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.DateTime));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.RequestNumb));
            var rq = byteArray.ToArray();

            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)3016;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            requestMsg.RequestContent = rq;
            requestMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3016（融资融券差额查询）: code:{0} endtime:{1} count:{2}", request.StockLabel, request.DateTime, request.RequestNumb);
            TcpSocketMsg response1 = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3016, ServiceTypeEnum.BrivifenMarket, serviceKey);

            // The response built at the top is returned only through the mapping below. Without
            // reply content the method returns null, which differs from the empty object the 3382
            // query returns.
            if (response1 != null && response1.ResponseContent != null && response1.ResponseContent.Length > 0)
            {
                var rsp = this.ConvertTcpSocketMsgToTcp3016Response(response1);
                response = this.ConvertTcp3016ResponseToQuerySecuritiesMarginResponse(rsp);
                return response;
            }
            return null;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public Tcp3016Response ConvertTcpSocketMsgToTcp3016Response(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            MsgAttrModel model = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);

            Tcp3016Response rsp = new Tcp3016Response()
            {
                Tcp3016ResponseItems = new List<Tcp3016ResponseItem>()
            };

            Int32 offset = 0;
            // A one-character ReturnTag comes first and is followed directly by the item list.
            // This layout does not depend on the compression flag.
            rsp.ReturnTag = TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
            // Each margin item is filled with DateTime, Financing, SecuritiesLoan,
            // DifferentialSection and NetPurchase, in this order.
            string[] dics = new List<string>() { "DateTime", "Financing", "SecuritiesLoan", "DifferentialSection", "NetPurchase" }.ToArray();
            rsp.Tcp3016ResponseItems = TcpSocketHelper.BToListObject<Tcp3016ResponseItem>(dics, msg.ResponseContent, ref offset);
            return rsp;
        }

        /// <summary>
        /// ConvertTcp3016ResponseToQuerySecuritiesMarginResponse
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public QuerySecuritiesMarginResponse ConvertTcp3016ResponseToQuerySecuritiesMarginResponse(Tcp3016Response rsp)
        {
            QuerySecuritiesMarginResponse reps = new QuerySecuritiesMarginResponse();
            reps.Items = new List<SecuritiesMarginItem>();

            // ReturnTag is copied unchanged and the items are mapped by Mapper.
            reps.ReturnTag = rsp.ReturnTag;
            reps.Items = Mapper.Map<Tcp3016ResponseItem, SecuritiesMarginItem>(rsp.Tcp3016ResponseItems);
            return reps;
        }
        #endregion 融资融券差额查询-股票3016

        #region 获取level2的主力资金流-股票3366
        /// <summary>
        /// 获取level2的主力资金流-股票3366
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="datetime"></param>
        /// <param name="numb"></param>
        /// <param name="cycle"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public List<QueryMajorCapitalFlowResponse> QueryMajorCapitalFlow(string stockLabel, int datetime, short numb, char cycle, string serviceKey = "")
        {
            List<QueryMajorCapitalFlowResponse> response = new List<QueryMajorCapitalFlowResponse>();
            List<byte> byteArray = new List<byte>();
            // The payload order is label, int datetime, short numb, then cycle as a char.
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(stockLabel));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(datetime));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(numb));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(cycle));
            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)3366;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            requestMsg.RequestContent = byteArray.ToArray();
            // The request is kept as a pipe-joined string. For example, label "L", datetime 1,
            // numb 10 and cycle 'D' give "L|1|10|D".
            requestMsg.RequestObject = stockLabel + "|" + datetime + "|" + numb + "|" + cycle;

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3366（level2的主力资金流）: code:{0}，date:{1}, count:{2}, cycle:{3}", stockLabel, datetime, numb, cycle);
            TcpSocketMsg response1 = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3366, ServiceTypeEnum.BrivifenMarket, serviceKey);

            if (response1 != null && response1.ResponseContent != null && response1.ResponseContent.Length > 0)
            {
                var rsp = this.ConvertTcpSocketMsgToTcp3366Response(response1);
                response = this.ConvertTcp3366ResponseToQueryMajorCapitalFlowResponse(rsp);
            }
            else
            {
                // When no reply content arrives, the method logs it and returns null rather than
                // an empty list, so callers must check for null.
                Logger.Debug("【3366】:Response: Null");
                return null;
            }

            return response;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        public List<Tcp3366Response> ConvertTcpSocketMsgToTcp3366Response(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            MsgAttrModel model = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            List<Tcp3366Response> rsp = new List<Tcp3366Response>();
            // A bit-compressed reply is not parsed, and the method returns an empty list.
            if (model.IsBrivifenBitCompress)
            {
                return rsp;
            }
            Int32 offset = 0;
            // Each capital-flow point is filled with DateTime and Capital, in this order.
            string[] dics = new List<string>() { "DateTime", "Capital" }.ToArray();
            rsp = TcpSocketHelper.BToListObject<Tcp3366Response>(dics, msg.ResponseContent, ref offset);
            return rsp;
        }

        /// <summary>
        /// 转换3366响应对象为QueryMajorCapitalFlowResponse
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public List<QueryMajorCapitalFlowResponse> ConvertTcp3366ResponseToQueryMajorCapitalFlowResponse(List<Tcp3366Response> rsp)
        {
            List<QueryMajorCapitalFlowResponse> reps = new List<QueryMajorCapitalFlowResponse>();

            // The result is the list produced by Mapper from the parsed points.
            return Mapper.Map<Tcp3366Response, QueryMajorCapitalFlowResponse>(rsp);
        }
        #endregion 获取level2的主力资金流-股票3366

        #region 上海证券所涨跌幅度查询-指数2965
        /// <summary>
        /// 上海证券所涨跌幅度查询-指数2965
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="startRow"></param>
        /// <returns></returns>
        public List<int> QuerySHSZTread(string stockLabel, short startRow, string serviceKey = "")
        {
            // An empty list is returned when the reply is missing or empty.
            List<int> response = new List<int>();

            #region 2965-涨跌家数
            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)2965;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            List<byte> byteArray = new List<byte>();
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(stockLabel));
            // The payload is the label followed by startRow as a short.
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(startRow));
            requestMsg.RequestContent = byteArray.ToArray();
            // The label is stored as StockType on the typed request object attached to the
            // message.
            requestMsg.RequestObject = new Tcp2965Request() { StockType = stockLabel, StartRow = startRow };

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 2965（涨跌家数）: code:{0}", stockLabel);
            TcpSocketMsg responseMsg = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)2965, ServiceTypeEnum.BrivifenMarket, serviceKey);
            if (responseMsg != null && responseMsg.ResponseContent != null && responseMsg.ResponseContent.Length > 0)
            {
                var responsePara = this.ConvertTcpSocketMsgToTcp2965Response(responseMsg);
                foreach (var item in responsePara)
                {
                    // Each parsed Numb is converted to int, and the server's order is kept in the
                    // returned list.
                    response.Add(Convert.ToInt32(item.Numb));
                }
            }
            #endregion
            return response;
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private List<Tcp2965Response> ConvertTcpSocketMsgToTcp2965Response(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            List<Tcp2965Response> rsp1 = new List<Tcp2965Response>();
            Int32 offset = 0;
            // Each entry in the reply carries a single field, Numb.
            string[] dics = new List<string>() { "Numb" }.ToArray();
            return TcpSocketHelper.BToListObject<Tcp2965Response>(dics, msg.ResponseContent, ref offset);
        }
        #endregion 上海证券所涨跌幅度查询-指数2965

        #region 领涨领跌指数-5929
        /// <summary>
        /// 领涨领跌指数-5929
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryStockIndexContributionResponse QueryStockIndexContribution(QueryStockIndexContributionRequest request, string serviceKey = "")
        {
            // This default object is returned unchanged when no reply content arrives.
            QueryStockIndexContributionResponse response = new QueryStockIndexContributionResponse();

            TcpSocketMsg requestMsg = new TcpSocketMsg();
            requestMsg.IsSubscribe = false;
            requestMsg.ServiceId = (short)5929;
            requestMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // The payload is built by ConvertRequest5929ToBytes.
            requestMsg.RequestContent = this.ConvertRequest5929ToBytes(request);
            requestMsg.RequestObject = request;

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 5929（指数贡献）: code:{0} start:{1}, count:{2}", request.MarketCode, request.StartSeq, request.RowCount);
            TcpSocketMsg responseMsg = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)5929, ServiceTypeEnum.BrivifenMarket, serviceKey);
            if (responseMsg != null && responseMsg.ResponseContent != null && responseMsg.ResponseContent.Length > 0)
            {
                response = this.ConvertTcpSocketMsgToQueryStockIndexContributionResponse(responseMsg);
            }

            return response;
        }

        /// <summary>
        /// Packs MarketCode, SortType, StartSeq and RowCount in the order the request is sent.
        /// </summary>
        private byte[] ConvertRequest5929ToBytes(QueryStockIndexContributionRequest request)
        {
            List<byte> byteArray = new List<byte>();
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.MarketCode));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
            byteArray.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));

            return byteArray.ToArray();
        }

        /// <summary>
        /// 转换
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryStockIndexContributionResponse ConvertTcpSocketMsgToQueryStockIndexContributionResponse(TcpSocketMsg msg)
        {
            byte[] result = msg.ResponseContent;
            QueryStockIndexContributionResponse response = new QueryStockIndexContributionResponse();

            Int32 offset = 0;
            Tcp5929Response response1 = new Tcp5929Response();
            // A short TotalNumber comes first and is followed by the contribution items.
            response1.TotalNumber = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            // Each item is filled with StockLabel, StockName, ContributionPoints and
            // RoseRateToday, in this order.
            string[] dics = new List<string>() { "StockLabel", "StockName", "ContributionPoints", "RoseRateToday" }.ToArray();
            response1.StockIndexContributions = TcpSocketHelper.BToListObject<QueryStockIndexContributionItem>(dics, msg.ResponseContent, ref offset);
            // The internal Tcp5929Response is mapped as a whole to the public response type.
            return Mapper.Map<Tcp5929Response, QueryStockIndexContributionResponse>(response1);
        }
        #endregion 领涨领跌指数-5929

        #region 公告栏
        /// <summary>
        /// Fetches marquee entries over HTTPS with a signed JSON POST. It returns null on any
        /// exception, and otherwise returns the deserialized reply.
        /// </summary>
        public HttpResponse<List<MarqueeDataResponse>> GetMarquee()
        {
            HttpResponse<List<MarqueeDataResponse>> result = new HttpResponse<List<MarqueeDataResponse>>();
            // The endpoint URL is read from configuration.
            string Url = clientAppContext.ConfigService.GetString(ConfigKeys.SHELL_MARQUEE_LIST_URL); //域名
            string Sign = "";
            string data2 = "";
            try
            {
                // The timestamp is taken from clientAppContext.BusinessTime rather than the local
                // clock, so the request carries the application's business time.
                var requestDate = DataConvert.GetTimeStampTen(clientAppContext.BusinessTime);
                // The signature is an MD5 hash over a string made of the nonce, the timestamp and
                // a key, and it is sent in the "sign" header.
                Sign = EncryptHelper.Md5($"nonce:123456,timestamp:" + requestDate + ",key:YOUR_SIGN_KEY");
                Dictionary<string, string> header1 = new Dictionary<string, string>
                { { "sign", Sign } };
                // The JSON body repeats the timestamp and nonce used in the signed string and asks
                // for "10" entries.
                data2 = NewtonJsonHelper.ToJson(new Dictionary<string, string>
                {
                { "timestamp", requestDate.ToString() },
                { "nonce", "123456" },
                { "number", "10" }
                });
                var response = HttpUtil.HttpsPostAsJson(Url, data2, 20000, header1);
                // The raw response text is deserialized straight into the wrapper type and
                // returned without further checks.
                result = NewtonJsonHelper.ToObject<HttpResponse<List<MarqueeDataResponse>>>(response);
            }
            catch (Exception ex)
            {
                // Any failure in signing, posting or deserializing is logged with the URL and
                // request body, and the method returns null.
                Logger.Error("请求跑马灯列表异常" + "Url:" + Url + " " + "Data：" + data2, ex);
                return null;
            }
            return result;
        }
        #endregion
    }
}
