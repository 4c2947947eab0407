/*
 * Builds binary requests for several numbered TCP services, sends them through the shared
 * TcpSocketManager and turns the byte replies into model responses; the 2956 part only converts a
 * reply that is already parsed. Each Query method fills a TcpSocketMsg with the service id,
 * default message attributes and a byte body from its ConvertRequest helper. It then hands the
 * reply to a ConvertTcpSocketMsgTo parser and finally to a Mapper-based converter. Parsers walk
 * ResponseContent with one int offset passed by ref, so every read must happen in the exact order
 * the fields sit in the bytes. Bit masks in the replies decide which field groups are present;
 * each mask becomes a binary string padded to 32 characters, so index 31 is bit 0.
 */
using WelbeVel.Base;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    /// <summary>
    /// 通用类,指数相关
    /// </summary>
    public partial class UniversalService : DALServiceBase, IUniversal
    {
        #region 2956: 请求股票强弱度

        /// <summary>
        /// 请求股票强弱度
        /// </summary>
        /// <param name="rsp">2956响应</param>
        /// <returns>返回股票强弱度响应</returns>
        private QueryStopWatchResponse ConvertTcp2956ResponseToQueryStopWatchResponse(Tcp2956Response rsp)
        {
            // Starts from an empty response, so a null rsp yields an empty object rather than
            // null.
            QueryStopWatchResponse query = new QueryStopWatchResponse();
            if (rsp != null)
            {
                // Mapper fills the scalar fields; the item list is then rebuilt by hand below,
                // copying only Code, Name and Spell from each source item into a new
                // StopWatchItems.
                query = Mapper.Map<Tcp2956Response, QueryStopWatchResponse>(rsp);
                query.items = new List<StopWatchItems>();
                foreach (var item in rsp?.items)
                {
                    StopWatchItems items = new StopWatchItems();
                    items.Code = item.Code;
                    items.Name = item.Name;
                    items.Spell = item.Spell;
                    query.items.Add(items);
                }
            }
            return query;
        }

        #endregion 2956: 请求股票强弱度

        #region 3205:请求个股短线精灵

        /// <summary>
        /// 3205:请求个股短线精灵
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="serviceKey">服务Key</param>
        /// <returns>返回个股短线精灵</returns>
        public QueryShortLineSpriteResponse QueryShortLineSprite(QueryShortLineSpriteRequest request, string serviceKey = "")
        {
            // Stays null unless the request completes: callers get null for a missing reply or any
            // status other than Complete, and an empty response for a completed reply with no
            // content.
            QueryShortLineSpriteResponse response = null;
            Tcp3205Request request463 = new Tcp3205Request();
            // The request model is mapped to the wire model, whose fields
            // ConvertRequest3205ToBytes then serializes.
            request463 = Mapper.Map<QueryShortLineSpriteRequest, Tcp3205Request>(request);
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short) TcpSocketServiceIDEnum.TCP3205;
            // Default message attributes are packed into a short for the request; the reply's own
            // attributes are decoded again in the parser.
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3205ToBytes(request463);
            tcpSocketMsg.RequestObject = request463;

            if (Logger.IsDebugEnabled) Logger.Debug("request 3205（请求个股短线精灵）:{0}", request.Obj2String());
            // Unlike the other queries in this file, this call passes an explicit 3000 as the last
            // argument to TcpRequest.
            TcpSocketMsg resp = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, (short) TcpSocketServiceIDEnum.TCP3205,
                ServiceTypeEnum.TcpPush, serviceKey, 3000);
            // Only a Complete status is accepted here; the 3344, 3379 and 5408 queries check only
            // the content and never the status.
            if (resp != null && resp.RequestStatus == RequestStatusEnum.Complete)
            {
                if (resp.ResponseContent != null && resp.ResponseContent.Length > 0)
                {
                    // Bytes are parsed into the wire response first, then mapped to the public
                    // model; the mapped result is logged as JSON.
                    response = Mapper.Map<Tcp3205Response, QueryShortLineSpriteResponse>(ConvertTcpSocketMsgToTcp3205Response(resp));
                    Logger.Debug("【3205】:Response: " + resp.RequestId + " - " + response.ToJson());
                }
                else
                {
                    response = new QueryShortLineSpriteResponse();
                    Logger.Debug("【3205】:Response: 0");
                }
            }

            return response;
        }

        /// <summary>
        /// 3205 请求参数转byte
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns>byte[]</returns>
        private byte[] ConvertRequest3205ToBytes(Tcp3205Request request)
        {
            // Fields are appended in wire order: Type, Location, Amount, Mask; the byte form of
            // each comes from the ValueToBytes overload picked by the field's type.
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Type));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Location));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Amount));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Mask));
            // The stock list is sent only when Type is 0; for any other Type the body ends after
            // Mask.
            if (request.Type == 0)
            {
                bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Stocks.ToArray()));
            }

            return bytes.ToArray();
        }

        /// <summary>
        /// 3205返回数据转请求体
        /// </summary>
        /// <param name="msg">返回数据</param>
        /// <returns>Tcp3205Response</returns>
        private Tcp3205Response ConvertTcpSocketMsgToTcp3205Response(TcpSocketMsg msg)
        {
            Tcp3205Response response = new Tcp3205Response();
            // Shared read cursor: each BTo call reads at offset32 and advances it, so the reads
            // below must stay in this order.
            int offset32 = 0;
            // Decoded from the reply's message attributes; its IsIntDataCount flag is passed to
            // the list reader for the item count.
            MsgAttrModel attrModel = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Header in wire order: one byte Type, then the start and end positions as ints, then
            // the item list.
            response.Type = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
            response.StartingPosition = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            response.EndPosition = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            // Per-item field names in wire order; the list reader fills these properties of each
            // QueryShortLineSpriteItem in sequence.
            string[] tag = new List<string>() { "StockLabel", "StockName", "ShortLineSpriteType", "DelayMinutes", "Quantity" }.ToArray();
            response.ShortLineSpriteLst = TcpSocketHelper.BToListObject<QueryShortLineSpriteItem>(tag, msg.ResponseContent, ref offset32, attrModel.IsIntDataCount);
            // Stamps positions on the ends of the list: the first item gets StartingPosition and,
            // when there are at least two items, the last gets EndPosition. Example: three items
            // with start 10 and end 12 give ServiceIndex 10 on the first and 12 on the third,
            // while the middle item keeps what the list reader set. A single item gets only the
            // start.
            if (response.ShortLineSpriteLst != null && response.ShortLineSpriteLst.Count > 0)
            {
                response.ShortLineSpriteLst.First().ServiceIndex = response.StartingPosition;
                if (response.ShortLineSpriteLst.Count > 1)
                {
                    response.ShortLineSpriteLst.Last().ServiceIndex = response.EndPosition;
                }
            }

            return response;
        }

        #endregion 3205:请求个股短线精灵

        #region 3344 股票停牌状态

        /// <summary>
        /// 3344股票停牌状态
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="serviceKey">服务Key</param>
        /// <returns>返回是否停牌</returns>
        public QuerySharesAreSuspendedResponse QuerySharesAreSuspended(QuerySharesAreSuspendedRequest request, string serviceKey = "")
        {
            // Preset to an empty response, so a missing or empty reply returns an empty object,
            // not null.
            QuerySharesAreSuspendedResponse query = new QuerySharesAreSuspendedResponse();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short) TcpSocketServiceIDEnum.TCP3344;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3344ToBytes(request);
            tcpSocketMsg.RequestObject = request;

            if (Logger.IsDebugEnabled) Logger.Debug("request 3344（股票停牌状态）: code:{0}", request.StockLabel);
            TcpSocketMsg resp = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, (short) TcpSocketServiceIDEnum.TCP3344,
                ServiceTypeEnum.TcpPush, serviceKey);
            // Any non-empty ResponseContent is parsed; the request status is not looked at here.
            if (resp != null && resp.ResponseContent != null && resp.ResponseContent.Length > 0)
            {
                Tcp3344Response rsp = ConvertTcpSocketMsgToTcp3344Response(resp);
                query = ConvertTcp3344ResponseToQuerySharesAreSuspendedResponse(rsp);
            }

            return query;
        }

        /// <summary>
        /// 3344 请求参数转byte
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns>byte[]</returns>
        private byte[] ConvertRequest3344ToBytes(QuerySharesAreSuspendedRequest request)
        {
            // The body is the stock label followed by RequestMark, each serialized by its own
            // ValueToBytes overload.
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));
            return bytes.ToArray();
        }

        /// <summary>
        /// 3344返回数据转请求体
        /// </summary>
        /// <param name="msg">返回数据</param>
        /// <returns>Tcp3344Response</returns>
        public Tcp3344Response ConvertTcpSocketMsgToTcp3344Response(TcpSocketMsg msg)
        {
            Tcp3344Response response = new Tcp3344Response();
            int offset32 = 0;
            // The first int is a presence mask; each set bit means the matching field or field
            // group follows in the bytes.
            response.TagOfResponse = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            // Example: a mask of 5 is binary 101, so tagStr[31] and tagStr[29] are '1': StockLabel
            // and SuspensionStatus are read, and TradingStatus is skipped.
            string tagStr = Convert.ToString(response.TagOfResponse, 2).PadLeft(32, '0');
            // Names of the later fields, collected here and read in a single BToObject call after
            // all bits are checked.
            List<string> tag = new List<string>();
            // Bits 0 to 2 are read directly, in this order, before any field named in tag.
            if (tagStr[31] == '1')
            {
                response.StockLabel = TcpSocketHelper.BToString(msg.ResponseContent, ref offset32);
            }

            if (tagStr[30] == '1')
            {
                response.TradingStatus = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
            }

            if (tagStr[29] == '1')
            {
                response.SuspensionStatus = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);

                // The start and end times are expected only for a nonzero suspension status; with
                // status 0 nothing more is queued for bit 2.
                if (response.SuspensionStatus != 0)
                {
                    tag.AddRange(new List<string>() { "SuspensionStartTime", "SuspendedEndTime" });
                }
            }

            // Bits 3 to 5 only queue names; their order in tag must match the order in which these
            // fields follow the directly read ones.
            if (tagStr[28] == '1')
            {
                tag.Add("ResumptionTradingType");
            }

            if (tagStr[27] == '1')
            {
                tag.AddRange(new List<string>() { "DelistedStratDate", "DelistedEndDate", "DelistedRemainingDays" });
            }

            if (tagStr[26] == '1')
            {
                tag.Add("ExtensionAbbreviation");
            }

            // BToObject builds a new Tcp3344Response from the queued names, so the three directly
            // read values are copied onto it before it is returned.
            Tcp3344Response temp = TcpSocketHelper.BToObject<Tcp3344Response>(tag.ToArray(), msg.ResponseContent, ref offset32);
            temp.StockLabel = response.StockLabel;
            temp.TradingStatus = response.TradingStatus;
            temp.SuspensionStatus = response.SuspensionStatus;
            return temp;
        }

        /// <summary>
        /// 股票停牌状态
        /// </summary>
        /// <param name="rsp">3344响应</param>
        /// <returns>返回股票停牌状态</returns>
        public QuerySharesAreSuspendedResponse ConvertTcp3344ResponseToQuerySharesAreSuspendedResponse(Tcp3344Response rsp)
        {
            // The whole conversion is the Mapper mapping from the wire response to the public
            // model; nothing is set by hand.
            QuerySharesAreSuspendedResponse query = new QuerySharesAreSuspendedResponse();
            query = Mapper.Map<Tcp3344Response, QuerySharesAreSuspendedResponse>(rsp);
            return query;
        }

        #endregion 3344 股票停牌状态

        #region 3379: 请求指数列表类型

        /// <summary>
        /// 3379: 请求指数列表类型
        /// </summary>
        /// <param name="optionAttn">请求参数</param>
        /// <param name="serviceKey">服务Key</param>
        /// <returns>返回指数列表类型下的指数信息</returns>
        public QueryExponentialListResponse QueryExponentialList(long optionAttn, string serviceKey = "")
        {
            // Returned as is when the reply is missing or empty, so callers get an empty object
            // and not null.
            QueryExponentialListResponse resp = new QueryExponentialListResponse();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short) TcpSocketServiceIDEnum.TCP3379;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // The body is only optionAttn, serialized as a long; it also goes into RequestObject
            // as is.
            tcpSocketMsg.RequestContent = TcpSocketHelper.ValueToBytes(optionAttn);
            tcpSocketMsg.RequestObject = optionAttn;

            if (Logger.IsDebugEnabled) Logger.Debug("request 3379（指数列表类型）: optionAttn:{0}", optionAttn);
            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, (short) TcpSocketServiceIDEnum.TCP3379,
                ServiceTypeEnum.TcpPush, serviceKey);
            // Only the content length is checked; a reply with bytes is parsed and then converted.
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                Tcp3379Response response = ConvertTcpSocketMsgToTcp3379Response(msg);
                resp = ConvertTcp3379ResponseToQueryExponentialListResponse(response);
            }

            return resp;
        }

        /// <summary>
        /// 3379返回数据转请求体
        /// </summary>
        /// <param name="msg">返回数据</param>
        /// <returns>Tcp3379Response</returns>
        public Tcp3379Response ConvertTcpSocketMsgToTcp3379Response(TcpSocketMsg msg)
        {
            var returnbytes = msg.ResponseContent;
            Tcp3379Response response = new Tcp3379Response();
            int offset32 = 0;
            // The reply starts with a long mask; bits 0 to 4 each mark one of five fixed index
            // families whose type list follows.
            response.OptionAttn = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset32);
            response.IndexTypeInfos = new List<IndexTypeInfo>();
            // Example: OptionAttn 3 sets bits 0 and 1, so tagStr[31] and tagStr[30] are '1': the
            // SH block is read and then the SZ block, and the other three are skipped.
            string tagStr = Convert.ToString(response.OptionAttn, 2).PadLeft(32, '0');
            // Each list entry carries these two fields, and the same names are used for every
            // family.
            string[] tag = new string[] { "ListType", "TypeName" };
            // Blocks are checked in bit order 0 to 4 because each reads its list at the current
            // offset and advances it. Family name, code and market are fixed in code; only the
            // type list comes from the bytes, read with false as the count flag.
            if (tagStr[31] == '1')
            {
                IndexTypeInfo info = new IndexTypeInfo();
                info.TypeName = "上证指数";
                info.TypeCode = "SHSZIndex_SH";
                info.MarketCode = "SH";
                info.TypeNameLst = TcpSocketHelper.BToListObject<IndexTypeName>(tag, msg.ResponseContent, ref offset32, false);
                response.IndexTypeInfos.Add(info);
            }

            // Bit 1: the SZ family, whose list comes right after any SH list.
            if (tagStr[30] == '1')
            {
                IndexTypeInfo info = new IndexTypeInfo();
                info.TypeName = "深证指数";
                info.TypeCode = "SHSZIndex_SZ";
                info.MarketCode = "SZ";
                info.TypeNameLst = TcpSocketHelper.BToListObject<IndexTypeName>(tag, msg.ResponseContent, ref offset32, false);
                response.IndexTypeInfos.Add(info);
            }

            // Bit 2: the ZI family.
            if (tagStr[29] == '1')
            {
                IndexTypeInfo info = new IndexTypeInfo();
                info.TypeName = "中证指数";
                info.TypeCode = "SHSZIndex_ZI";
                info.MarketCode = "ZI";
                info.TypeNameLst = TcpSocketHelper.BToListObject<IndexTypeName>(tag, msg.ResponseContent, ref offset32, false);
                response.IndexTypeInfos.Add(info);
            }

            // Bit 3: the GZ family.
            if (tagStr[28] == '1')
            {
                IndexTypeInfo info = new IndexTypeInfo();
                info.TypeName = "国证指数";
                info.TypeCode = "SHSZIndex_GZ";
                info.MarketCode = "GZ";
                info.TypeNameLst = TcpSocketHelper.BToListObject<IndexTypeName>(tag, msg.ResponseContent, ref offset32, false);
                response.IndexTypeInfos.Add(info);
            }

            // Bit 4: the SW family, read last; higher bits add nothing.
            if (tagStr[27] == '1')
            {
                IndexTypeInfo info = new IndexTypeInfo();
                info.TypeName = "申万指数";
                info.TypeCode = "SHSZIndex_SW";
                info.MarketCode = "SW";
                info.TypeNameLst = TcpSocketHelper.BToListObject<IndexTypeName>(tag, msg.ResponseContent, ref offset32, false);
                response.IndexTypeInfos.Add(info);
            }

            return response;
        }

        /// <summary>
        /// 指数列表类型
        /// </summary>
        /// <param name="rsp">3379响应</param>
        /// <returns>返回指数列表类型下的指数信息</returns>
        public QueryExponentialListResponse ConvertTcp3379ResponseToQueryExponentialListResponse(Tcp3379Response rsp)
        {
            QueryExponentialListResponse query = new QueryExponentialListResponse();
            query = Mapper.Map<Tcp3379Response, QueryExponentialListResponse>(rsp);
            // IndexTypeInfos is assigned by hand after mapping, so the result holds the same list
            // instance the parser built.
            query.IndexTypeInfos = rsp.IndexTypeInfos;
            return query;
        }

        #endregion 3379: 请求指数列表类型

        #region 5408 指数成份股列表

        /// <summary>
        /// 5408:请求指数成份股列表
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <param name="serviceKey">服务Key</param>
        /// <returns>返回指数成份股列表</returns>
        public QueryIndexConstituentStockLstResponse QueryIndexConstituentStockLst(QueryIndexConstituentStockLstRequest request, string serviceKey = "")
        {
            // Used only on the success path; a missing or empty reply returns null below, unlike
            // the 3344 and 3379 queries, which return an empty object.
            QueryIndexConstituentStockLstResponse query = new QueryIndexConstituentStockLstResponse();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short) TcpSocketServiceIDEnum.TCP5408;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest5408ToBytes(request);
            tcpSocketMsg.RequestObject = request;

            if (Logger.IsDebugEnabled) Logger.Debug("request 5408（指数成份股列表）: {0}", request.Obj2String());
            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, (short) TcpSocketServiceIDEnum.TCP5408,
                ServiceTypeEnum.TcpPush, serviceKey);
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                Tcp5408Response response = ConvertTcpSocketMsgToTcp5408Response(msg);
                query = ConvertTcp5408ResponseToQueryIndexConstituentStockLstResponse(response);
            }
            else
            {
                return null;
            }

            return query;
        }

        /// <summary>
        /// 5408 请求参数转byte
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns>byte[]</returns>
        private byte[] ConvertRequest5408ToBytes(QueryIndexConstituentStockLstRequest request)
        {
            // Fields are appended in wire order: ListType, FieldAttn, StartSeq, RowCount,
            // SortFieldId, SortType, Code.
            List<byte> bytes = new List<byte>();
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.ListType));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.FieldAttn));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));
            bytes.AddRange(TcpSocketHelper.ValueToBytes(request.Code));
            return bytes.ToArray();
        }

        /// <summary>
        /// 5408返回数据转请求体
        /// </summary>
        /// <param name="msg">返回数据</param>
        /// <returns>Tcp5408Response</returns>
        public Tcp5408Response ConvertTcpSocketMsgToTcp5408Response(TcpSocketMsg msg)
        {
            var returnbytes = msg.ResponseContent;
            Tcp5408Response response = new Tcp5408Response();
            int offset32 = 0;
            // Fixed header in wire order: MarketScope, FieldAttn as a long, TotalRowCount, then
            // RowCount, which sets how many rows follow.
            response.MarketScope = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            response.FieldAttn = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset32);
            response.TotalRowCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            response.RowCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
            // FieldAttn drives the layout of every row; index 31 is bit 0 and index 20 is bit 11.
            // Example: FieldAttn 33 (binary 100001) sets bits 0 and 5, so each row reads the six
            // base fields and the eleven price fields, then a year count and its pairs.
            string attnStr = Convert.ToString((long) response.FieldAttn, 2).PadLeft(32, '0');
            List<QueryIndexStockItem> list = new List<QueryIndexStockItem>();
            // Runs RowCount times; a RowCount of 0 or less gives an empty list. All rows share one
            // layout and one offset, so a misread in one row shifts every later row.
            for (int i = 1; i <= response.RowCount; i++)
            {
                QueryIndexStockItem temp = new QueryIndexStockItem();
                List<string> tagAttn = new List<string>();
                // These six fields open every row, whatever the mask holds.
                tagAttn.AddRange(new List<string>() { "StockLabel", "StockName", "VolUnit", "PriceDigit", "StockType", "NewPrice"});
                // Bits 0 to 4 add name groups, in bit order, to one BToObject read, so their order
                // in tagAttn must match the bytes.
                if (attnStr[31] == '1')
                {
                    tagAttn.AddRange(new List<string>() { "LastClosePrice", "OpenPrice", "HighPrice", "LowPrice", "NewTickVol", "Volume", "Amount", "VolPercentage", "TurnoverRate", "RaisingSpeed", "EntrustPercentage" });
                }

                if (attnStr[30] == '1')
                {
                    tagAttn.AddRange(new List<string>() { "PE", "PB", "FloatIssued", "TotalIssued" });
                }

                if (attnStr[29] == '1')
                {
                    tagAttn.AddRange(new List<string>() { "DDXToDay", "DDYToDay", "DDZToDay", "FundsFlowInToday", "FundsFlowOutToday", "DDX10DayContinuousRedDayCount" });
                }

                if (attnStr[28] == '1')
                {
                    tagAttn.Add("ZQKZBJ");
                }
                if (attnStr[27] == '1')
                {
                    tagAttn.AddRange(new List<string>() { "ClosePrice7Day", "ClosePrice30Day", "ClosePrice90Day", "AnnualClosePrice" });
                }
                string[] tag = tagAttn.ToArray();
                // Reads all named fields at once into a new item; the parts for bits 5 to 11 below
                // follow them directly in the bytes.
                temp = TcpSocketHelper.BToObject<QueryIndexStockItem>(tag, msg.ResponseContent, ref offset32);
                // Bit 5: a short count, then that many (VintageData, Yield) pairs. Example: a
                // count of 2 reads two DataYear objects back to back; a count of 0 leaves an empty
                // DataYears list.
                if (attnStr[26] == '1')
                {
                    temp.NumberOfYears = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset32);

                    List<DataYear> dataYearsList = new List<DataYear>();
                    for (int f = 0; f < temp.NumberOfYears; f++)
                    {
                        #region 解析年份信息组
                        List<string> tagYear = new List<string>();
                        tagYear.AddRange(new List<string>() { "VintageData", "Yield" });
                        var tags1 = tagYear.ToArray();
                        dataYearsList.Add(TcpSocketHelper.BToObject<DataYear>(tags1, msg.ResponseContent, ref offset32)) ;
                        #endregion
                    }
                    temp.DataYears = dataYearsList;
                }
                // Bits 6 to 10 each start with a marker byte; the four ints behind it are read
                // only when the marker is exactly 1, otherwise only the byte is consumed.
                if (attnStr[25] == '1')
                {
                    temp.DataMarker1Year = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
                    if (temp.DataMarker1Year == 1)
                    {
                        temp.SharpRatio1Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.VIX1Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.Yield1Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.ClosePrice1Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    }
                }
                // Bit 7: the same marker pattern for the three-year fields.
                if (attnStr[24] == '1')
                {
                    temp.DataMarker3Year = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
                    if (temp.DataMarker3Year == 1)
                    {
                        temp.SharpRatio3Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.VIX3Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.Yield3Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.ClosePrice3Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    }
                }
                // Bit 8: the same pattern for the five-year fields.
                if (attnStr[23] == '1')
                {
                    temp.DataMarker5Year = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
                    if (temp.DataMarker5Year == 1)
                    {
                        temp.SharpRatio5Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.VIX5Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.Yield5Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.ClosePrice5Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    }
                }
                // Bit 9: the same pattern for the ten-year fields.
                if (attnStr[22] == '1')
                {
                    temp.DataMarker10Year = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
                    if (temp.DataMarker10Year == 1)
                    {
                        temp.SharpRatio10Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.VIX10Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.Yield10Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.ClosePrice10Year = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    }
                }
                // Bit 10: the same pattern again; its fourth int goes to ListingPrice.
                if (attnStr[21] == '1')
                {
                    temp.DataMarkerSinceListing = TcpSocketHelper.BToByte(msg.ResponseContent, ref offset32);
                    if (temp.DataMarkerSinceListing == 1)
                    {
                        temp.SharpRatioSinceListing = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.VIXSinceListing = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.YieldSinceListing = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                        temp.ListingPrice = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    }
                }
                // Bit 11: ten ints with no marker, read in this fixed order.
                if (attnStr[20] == '1')
                {
                    temp.FNTTM = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PE_HistoricalAverage = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PE_Percentile = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.JLLSD_Fall = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.JLLSD_Rise = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PE_DownAverageDay = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PE_UPAverageDay = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PB_TTM = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PB_HistoricalAverage = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                    temp.PB_Percentile = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset32);
                }
                list.Add(temp);
            }
            // The list built above becomes IndexStockList and holds one item per row in the order
            // read.
            response.IndexStockList = list;
            return response;
        }

        /// <summary>
        /// 返回指数成份股列表
        /// </summary>
        /// <param name="rsp">响应</param>
        /// <returns>返回指数成份股列表</returns>
        public QueryIndexConstituentStockLstResponse ConvertTcp5408ResponseToQueryIndexConstituentStockLstResponse(Tcp5408Response rsp)
        {
            QueryIndexConstituentStockLstResponse query = new QueryIndexConstituentStockLstResponse();
            // No field is assigned by hand here, unlike the 3379 converter; the result is whatever
            // the Mapper mapping produces.
            query = Mapper.Map<Tcp5408Response, QueryIndexConstituentStockLstResponse>(rsp);
            return query;
        }
        #endregion
    }
}
