/*
 * Sends Level2 market-data queries through the shared TCP socket manager and turns the binary
 * replies into response models. Each Query method builds a TcpSocketMsg from a service id, default
 * message attributes and a request payload, then sends it with
 * TcpSocketManager.Instance.TcpRequest. Only when the reply has non-empty content does it run two
 * steps: a parser that walks ResponseContent with one position cursor, then a mapper to the
 * caller's model. When there is no reply or no content, the caller gets the freshly built model.
 * Parsers read fields strictly in sequence, so each read depends on where the previous read left
 * the cursor.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using WelbeVel.Base.Log;
using WelbeVel.Base;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;
using WelbeVel.Common;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    /// <summary>
    /// 公共服务
    /// </summary>
    public partial class UniversalService : DALServiceBase, IUniversal
    {
        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        public Tcp3305Response ConvertTcpSocketMsgToTcp3305Response(TcpSocketMsg msg)
        {            
            var buffer = msg.ResponseContent;
            // The cursor starts at zero and each helper read moves it past the bytes it consumed,
            // so the reads below must stay in the order the reply lays them out.
            int position = 0;
            Tcp3305Response response = new Tcp3305Response();
            response.TradingStatus = (char)TcpSocketHelper.BToChar(msg.ResponseContent, ref position);

            // A zero status stops parsing here: the trade mark and items are never read, so the
            // result carries only the status and Items stays null.
            if (response.TradingStatus == 0)
            {
                return response;
            }
            response.TradeMark = (byte)TcpSocketHelper.BToByte(msg.ResponseContent, ref position);
            // The helper fills each item's Measured property from the buffer, continuing from the
            // cursor left just after the trade mark byte.
            string[] listPropertys = (new List<string> { "Measured" }).ToArray();
            response.Items = TcpSocketHelper.BToListObject<Tcp3305ResponseItem>(listPropertys, msg.ResponseContent, ref position);

            return response;
        }

        /// <summary>
        /// 转换请求股票盘口数据返回实体
        /// </summary>
        public QuerySTAREntrustQueueResponse ConvertTcp3305ResponseToQuerySTAREntrustQueueResponse(Tcp3305Response rsp)
        {
            // Recards starts as an empty list so callers get an empty collection, not null, when
            // the parsed reply has no items, as after the zero-status return in the 3305 parser.
            QuerySTAREntrustQueueResponse response = new QuerySTAREntrustQueueResponse
            {
                Recards = new List<EntrustQueueRecard>()
            };
            response.TradingStatus = rsp.TradingStatus;
            response.TradeMark = rsp.TradeMark;

            if (rsp.Items == null)
            {
                return response;
            }

            // Each parsed item becomes one record carrying only its Measured value, in the order
            // the items were received.
            foreach (var item in rsp.Items)
            {
                var data = new EntrustQueueRecard { Measured = item.Measured };
                response.Recards.Add(data);
            }

            return response;
        }

        /// <summary>
        /// Requests the 3311 series for one stock, starting from the data position given in the
        /// request.
        /// </summary>
        public QuerySBMLateTradingResponse QuerySBMLateTrading(QuerySBMLateTradingRequest request, string serviceKey = "")
        {
            // Records is set up front so a missing or empty reply still returns an empty list
            // rather than null.
            QuerySBMLateTradingResponse response = new QuerySBMLateTradingResponse();
            response.Records = new List<RecordLateTradingDataItem>();
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3311,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = ConvertQuerySBMLateTradingDataRequestToBytes(request),
                RequestObject = request//保存请求对象(过滤条件),返回报文请求
            };

            // The debug check means the log line is only formatted when debug output is enabled.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3311（创业板盘后交易走势）: code:{0},pos:{1}", request.StockLabel, request.DataPosition);
            }

            // TcpRequest gets the same service id as the message, the Level2 service type and the
            // caller's serviceKey. A null reply or empty content skips parsing, and the empty
            // response built above is returned.
            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3311, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp = ConvertTcpSocketMsgToTcp3311Response(rsp);
                // The converted response replaces the placeholder from the top, so nothing set on
                // the placeholder survives a successful reply.
                response = ConvertTcp3311ResponseToQuerySBMLateTradingDataResponse(responsetcp);
            }
            return response;

        }

        /// <summary>
        /// 封装3311请求参数
        /// </summary>
        private byte[] ConvertQuerySBMLateTradingDataRequestToBytes(QuerySBMLateTradingRequest request)
        {
            List<byte> tcpRequestMsg = new List<byte>();

            // The payload is the stock label bytes followed at once by the data position bytes,
            // and this order is the wire layout, so swapping the two lines changes the request.
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));

            //截取数据的开仓位置
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.DataPosition));

            return tcpRequestMsg.ToArray();
        }

        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        private Tcp3311Response ConvertTcpSocketMsgToTcp3311Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            int position = 0;

            // The reply starts with a short data position, read before the item list. The mapper
            // later exposes it to callers as EndRow.
            Tcp3311Response response = new Tcp3311Response
            {
                DataPosition = TcpSocketHelper.BToShort(msg.ResponseContent, ref position)
            };

            // Each item is filled by name from BiddingTime, NewPrice and MatchVol, continuing from
            // the cursor left after the data position.
            string[] listPropertys = (new List<string> { "BiddingTime", "NewPrice", "MatchVol" }).ToArray();
            response.Records = TcpSocketHelper.BToListObject<Tcp3311ResponseItem>(listPropertys, msg.ResponseContent, ref position);

            return response;
        }

        /// <summary>
        /// 转换请求股票走势数据返回实体
        /// </summary>
        private QuerySBMLateTradingResponse ConvertTcp3311ResponseToQuerySBMLateTradingDataResponse(Tcp3311Response rsp)
        {
            QuerySBMLateTradingResponse response = new QuerySBMLateTradingResponse
            {
                Records = new List<RecordLateTradingDataItem>()
            };
            response.RecordCount = rsp.RecordCount;
            response.EndRow = rsp.DataPosition;
            foreach (var item in rsp.Records)
            {
                // BiddingTime is turned into text and parsed with the HHmm pattern, so a raw 1505
                // means 15:05. When that conversion yields no value, GetValueOrDefault falls back
                // to default(DateTime). The price goes through Object2Decimal and the matched
                // volume through MWORD2Long.
                var data = new RecordLateTradingDataItem
                {
                    BiddingTime = DataConvert.ToNullableDateTime(item.BiddingTime.ToString(), "HHmm").GetValueOrDefault(),
                    NewPrice = DataConvert.Object2Decimal(item.NewPrice),
                    Volume = DataConvert.MWORD2Long(item.MatchVol)
                };
                response.Records.Add(data);
            }

            return response;
        }

        /// <summary>
        /// Requests the 3312 snapshot for one stock, whose payload is just the stock label bytes.
        /// </summary>
        public QuerySBMHandicapLateTradingDataResponse QuerySBMHandicapLateTradingData(string stockLabel, string serviceKey = "")
        {
            // Unlike the list queries, this response starts with no fields set, so a missing reply
            // returns an object holding only defaults.
            QuerySBMHandicapLateTradingDataResponse response = new QuerySBMHandicapLateTradingDataResponse();
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3312,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel //保存请求对象(过滤条件),返回报文请求
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3312（创业板盘后交易盘口）: code:{0}", stockLabel);
            }

            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3312, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp = ConvertTcpSocketMsgToTcp3312Response(rsp);
                response = ConvertTcp3312ResponseToQuerySBMHandicapLateTradingDataResponse(responsetcp);
            }
            return response;

        }

        /// <summary>
        /// 转换请求盘后交易盘口数据返回实体
        /// </summary>
        public QuerySBMHandicapLateTradingDataResponse ConvertTcp3312ResponseToQuerySBMHandicapLateTradingDataResponse(Tcp3312Response rsp)
        {
            // Price-like fields are cast straight to decimal, while volume, amount and
            // cancellation-count fields go through MWORD2Long. When parsing stopped at a zero
            // trading status, those source fields are still the defaults of the parsed object, and
            // they are mapped from there.
            QuerySBMHandicapLateTradingDataResponse response = new QuerySBMHandicapLateTradingDataResponse
            {
                TotalTimesharing = rsp.TotalTimesharing,
                TradingStatus = rsp.TradingStatus,
                RegularPrice = (decimal)rsp.RegularPrice,
                AfterVolume = DataConvert.MWORD2Long(rsp.AfterVolume),
                AfterAmount = DataConvert.MWORD2Long(rsp.AfterAmount),
                BuyPrice = (decimal)rsp.BuyPrice,
                Purchaseuantity = (decimal)rsp.Purchaseuantity,
                SellPrice = (decimal)rsp.SellPrice,
                SalesReport = (decimal)rsp.SalesReport,
                DealOfNumb = (decimal)rsp.DealOfNumb,
                BuyerCancellationsNum = (decimal)rsp.BuyerCancellationsNum,
                BuyerCancellationsCount = DataConvert.MWORD2Long(rsp.BuyerCancellationsCount),
                SellerCancellationsNum = (decimal)rsp.SellerCancellationsNum,
                SellerCancellationsCount = DataConvert.MWORD2Long(rsp.SellerCancellationsCount),
            };
            return response;
        }

        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        public Tcp3312Response ConvertTcpSocketMsgToTcp3312Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            int position = 0;

            Tcp3312Response response = new Tcp3312Response();
            // The header is a short total followed by a status char, both read before the status
            // test.
            response.TotalTimesharing = TcpSocketHelper.BToShort(msg.ResponseContent, ref position);
            response.TradingStatus = (char)TcpSocketHelper.BToChar(msg.ResponseContent, ref position);
            // On a zero status the body is not read, so every price and volume field keeps its
            // default.
            if (response.TradingStatus == 0)
            {
                return response;
            }
            // The twelve names list the body fields that follow the header. BToObject builds a new
            // Tcp3312Response from them, starting at the current cursor, so the list has to follow
            // the body's field order.
            List<string> listPropertys = new List<string>
                { "RegularPrice", "AfterVolume", "AfterAmount", "BuyPrice", "Purchaseuantity"
                    , "SellPrice", "SalesReport", "DealOfNumb"
                    , "BuyerCancellationsNum", "BuyerCancellationsCount", "SellerCancellationsNum", "SellerCancellationsCount"};
            var tcpData = TcpSocketHelper.BToObject<Tcp3312Response>(listPropertys.ToArray(), msg.ResponseContent, ref position);
            // The two header values are not among the listed names, so they are copied onto the
            // object BToObject returned. Without these lines the result would lose the total and
            // status already read.
            tcpData.TotalTimesharing = response.TotalTimesharing;
            tcpData.TradingStatus = response.TradingStatus;
            
            return tcpData;
        }

        public QuerySBMTurnoverVolumeFrontResponse QuerySBMTurnoverVolumeFront(QuerySBMTurnoverVolumeFrontRequest request, string serviceKey = "")
        {
            QuerySBMTurnoverVolumeFrontResponse response = new QuerySBMTurnoverVolumeFrontResponse();
            response.TurnoverVolumeRecords = new List<TurnoverVolumeFrontRecordItem>();
            // The caller's request is first mapped to the wire request, and it is that wire
            // object, not the caller's request, that is kept as RequestObject.
            var reqtcp3313 = ConvertQuerySBMTurnoverVolumeFrontRequestToTcp3313Request(request);

            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3313,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = Convert3313ToBytes(reqtcp3313),
                RequestObject = reqtcp3313
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3313（创业板盘后交易信息）: code:{0}", request.StockLabel);
            }

            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3313, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var returntcp3313 = ConvertTcpSocketMsgToTcp3313Response(rsp);
                response = ConvertTcp3313ResponseToQuerySBMTurnoverVolumeFrontResponse(returntcp3313);
            }

            return response;

        }

        /// <summary>
        /// 将请求实体转换为3313请求实体
        /// </summary>
        public Tcp3313Request ConvertQuerySBMTurnoverVolumeFrontRequestToTcp3313Request(QuerySBMTurnoverVolumeFrontRequest request)
        {
            Tcp3313Request tcprequest = new Tcp3313Request();
            // Mapper.Map returns its own object, which replaces the one created on the previous
            // line. EndData and KLineType are then set explicitly below.
            tcprequest = WelbeVel.Base.Mapper.Map<QuerySBMTurnoverVolumeFrontRequest, Tcp3313Request>(request);
            // A request without an end date sends 0 as the end value.
            if (request.EndDate == null)
            {
                tcprequest.EndData = 0;
            }
            else
            {
                var KLineType = request.KLineType;

                // Minute-based K-line types pack the end time into one int: 12 bits of year, 4 of
                // month, 5 of day, 5 of hour and 6 of minute, joined as a binary string and parsed
                // in base 2. For hour 9 and minute 30 the low eleven bits hold 9*64+30 = 606, and
                // day, month and year sit above them, shifted by 11, 16 and 20 bits.
                if (KLineType == KLineTypeEnum.Minute1 || KLineType == KLineTypeEnum.Minute5 || KLineType == KLineTypeEnum.Minute15 || KLineType == KLineTypeEnum.Minute30 || KLineType == KLineTypeEnum.Minute60 || KLineType == KLineTypeEnum.Minute120)
                {
                    //年
                    string YearBin = Convert.ToString(request.EndDate.Value.Year, 2).PadLeft(12, '0');
                    //月
                    string MonBin = Convert.ToString(request.EndDate.Value.Month, 2).PadLeft(4, '0');
                    //日
                    string DayBin = Convert.ToString(request.EndDate.Value.Day, 2).PadLeft(5, '0');
                    //时
                    string HourBin = Convert.ToString(request.EndDate.Value.Hour, 2).PadLeft(5, '0');
                    //分
                    string MinBin = Convert.ToString(request.EndDate.Value.Minute, 2).PadLeft(6, '0');

                    //合并
                    tcprequest.EndData = Convert.ToInt32(YearBin + MonBin + DayBin + HourBin + MinBin, 2);
                }
                else
                {
                    // Every other K-line type sends only the date, as the decimal number formed by
                    // its yyyyMMdd digits, so the time of day is dropped.
                    tcprequest.EndData = Int32.Parse(request.EndDate.Value.ToString("yyyyMMdd"));
                }
            }
            // KLineType is set from the enum's integer value converted to a byte, which overrides
            // whatever the mapper produced.
            tcprequest.KLineType = DataConvert.ObjectInt2Byte((int)request.KLineType);
            return tcprequest;
        }

        /// <summary>
        /// 根据reqtcp3313封装tcp请求消息
        /// </summary>
        private byte[] Convert3313ToBytes(Tcp3313Request request)
        {
            // The payload is stock label, K-line type, end value, data count, then EXFlag. This
            // sequence is the wire layout, so reordering these lines changes the request.
            List<byte> tcpRequestMsg = new List<byte>();
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.KLineType));
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.EndData));
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.DataCount));
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(request.EXFlag));
            return tcpRequestMsg.ToArray();
        }

        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        public Tcp3313Response ConvertTcpSocketMsgToTcp3313Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            int position = 0;
            Tcp3313Response response = new Tcp3313Response();
            // The whole reply is a list read from offset zero. Each item carries a DataDate plus
            // two values for volume and amount.
            string[] KLinePropertys = (new List<string> { "DataDate", "AfterVolume", "AfterAmount" }).ToArray();
            response.TurnoverRecords = TcpSocketHelper.BToListObject<Tcp3313ResponseItem>(KLinePropertys, msg.ResponseContent, ref position);
            return response;
        }

        /// <summary>
        /// 转换请求股票走势数据返回实体
        /// </summary>
        public QuerySBMTurnoverVolumeFrontResponse ConvertTcp3313ResponseToQuerySBMTurnoverVolumeFrontResponse(Tcp3313Response rsp)
        {
            QuerySBMTurnoverVolumeFrontResponse response = new QuerySBMTurnoverVolumeFrontResponse
            {
                TurnoverVolumeRecords = new List<TurnoverVolumeFrontRecordItem>()
            };
            foreach (var item in rsp.TurnoverRecords)
            {
                // DataDate is turned into text and parsed as yyyyMMdd. If no date results, the
                // record gets default(DateTime). Both volume and amount go through MWORD2Long.
                var data = new TurnoverVolumeFrontRecordItem
                {
                    DataTime = DataConvert.ToNullableDateTime(item.DataDate.ToString(), "yyyyMMdd").GetValueOrDefault(),
                    //成交量
                    AfterVolume = DataConvert.MWORD2Long(item.AfterVolume),
                    //成交额
                    AfterAmount = DataConvert.MWORD2Long(item.AfterAmount)
                };
                response.TurnoverVolumeRecords.Add(data);
            }

            return response;
        }


        /// <summary>
        /// 获取盘后交易财务数据
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QuerySBMDiskFinancialDataResponse QuerySBMDiskFinancialData(string stockLabel, string serviceKey = "")
        {
            var response = new QuerySBMDiskFinancialDataResponse();
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3314,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel //保存请求对象(过滤条件),返回报文请求
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3314（深证盘后交易盘口财务数据）: code:{0}", stockLabel);
            }

            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3314, ServiceTypeEnum.Level2, serviceKey);
            // The null-conditional test works the same as the explicit checks in the other
            // queries: parsing runs only on a non-null reply with non-empty content.
            if (rsp?.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp = ConvertTcpSocketMsgToTcp3314Response(rsp);
                response = ConvertTcp3314ResponseToQuerySBMDiskFinancialDataResponse(responsetcp);
            }

            return response;
        }

        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        public Tcp3314Response ConvertTcpSocketMsgToTcp3314Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            int position = 0;

            Tcp3314Response response = new Tcp3314Response();
            // The twelve names are in body order. The reply has no header, so reading starts at
            // offset zero and no status is checked first.
            List<string> listPropertys = new List<string>
                { "TotalCapital", "CapitalEmis", "WithStocks", "ApplicationScope", "DaysOfPriceTouch"
                    , "DaysOfNumbTouch", "TradingVolume", "HoldersNumb",
                    "UpThirtyPrice", "UpSixtyPrice","DownThirtyPrice","DownSixtyPrice"};
            return TcpSocketHelper.BToObject<Tcp3314Response>(listPropertys.ToArray(), msg.ResponseContent, ref position);
        }

        /// <summary>
        /// 转换盘后交易财务数据
        /// </summary>
        /// <param name="rsp"></param>
        /// <returns></returns>
        public QuerySBMDiskFinancialDataResponse ConvertTcp3314ResponseToQuerySBMDiskFinancialDataResponse(Tcp3314Response rsp)
        {
            // Share-capital figures pass through Object2Float, ApplicationScope through
            // Object2Short and TradingVolume through MWORD2Long. The two day counts and the holder
            // count are copied unchanged. The four limit prices are divided by 100d, so a raw 1234
            // becomes 12.34.
            QuerySBMDiskFinancialDataResponse response = new QuerySBMDiskFinancialDataResponse
            {
                //总股本
                TotalCapital = DataConvert.Object2Float(rsp.TotalCapital),
                //蒋发行股本
                CapitalEmis = DataConvert.Object2Float(rsp.CapitalEmis),
                //已流通股本
                WithStocks = DataConvert.Object2Float(rsp.WithStocks),
                //申购上限
                ApplicationScope = DataConvert.Object2Short(rsp.ApplicationScope),
                //连续X天价格触及涨跌停
                DaysOfPriceTouch = rsp.DaysOfPriceTouch,
                //连续X天成交量触及涨跌停
                DaysOfNumbTouch = rsp.DaysOfNumbTouch,
                //成交量
                TradingVolume = DataConvert.MWORD2Long(rsp.TradingVolume),
                //股东户数
                HoldersNumb = rsp.HoldersNumb,
                //涨跌幅30%价格
                UpThirtyPrice = rsp.UpThirtyPrice / 100d,
                //涨跌幅60%价格
                UpSixtyPrice = rsp.UpSixtyPrice / 100d,
                //涨跌幅30%价格
                DownThirtyPrice = rsp.DownThirtyPrice / 100d,
                //涨跌幅60%价格
                DownSixtyPrice = rsp.DownSixtyPrice / 100d
            };
            return response;
        }


        /// <summary>
        /// 获取盘后交易委托队列
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QuerySBMEntrustQueueResponse QuerySBMEntrustQueue(string stockLabel, string serviceKey = "")
        {
            QuerySBMEntrustQueueResponse response = new QuerySBMEntrustQueueResponse();
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3315,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel //保存请求对象(过滤条件),返回报文请求
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3315（创业板盘后交易盘口）: code:{0}", stockLabel);
            }

            // Same round trip as the other single-label queries, with service id 3315 and the
            // Level2 service type.
            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)3315, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp3305 = ConvertTcpSocketMsgToTcp3315Response(rsp);
                response = ConvertTcp3315ResponseToQuerySBMEntrustQueueResponse(responsetcp3305);
            }

            return response;

        }

        /// <summary>
        /// 将TCPSocket返回的消息转换为实体
        /// </summary>
        public Tcp3315Response ConvertTcpSocketMsgToTcp3315Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            int position = 0;
            Tcp3315Response response = new Tcp3315Response();
            // The 3315 reply is read like the 3305 one: a status char, an early return on zero,
            // then a trade mark byte and a list of Measured items.
            response.TradingStatus = TcpSocketHelper.BToChar(msg.ResponseContent, ref position);

            if (response.TradingStatus == 0)
            {
                return response;
            }
            response.TradeMark = TcpSocketHelper.BToByte(msg.ResponseContent, ref position);
            string[] listPropertys = (new List<string> { "Measured" }).ToArray();
            response.Items = TcpSocketHelper.BToListObject<Tcp3315ResponseItem>(listPropertys, msg.ResponseContent, ref position);
            return response;
        }

        /// <summary>
        /// 转换请求创业板盘后交易委托队列返回实体
        /// </summary>
        public QuerySBMEntrustQueueResponse ConvertTcp3315ResponseToQuerySBMEntrustQueueResponse(Tcp3315Response rsp)
        {
            QuerySBMEntrustQueueResponse response = new QuerySBMEntrustQueueResponse
            {
                Recards = new List<SBMEntrustQueueRecard>()
            };
            response.TradingStatus = rsp.TradingStatus;
            response.TradeMark = rsp.TradeMark;

            // Items is null when parsing stopped at a zero status. The mapped response then keeps
            // its empty Recards list, with only the status and trade mark set.
            if (rsp.Items == null)
            {
                return response;
            }

            foreach (var item in rsp.Items)
            {
                var data = new SBMEntrustQueueRecard { Measured = item.Measured };
                response.Recards.Add(data);
            }

            return response;
        }





        /// <summary>
        /// Requests the 2206 figures for the given stock label and maps the single reply record
        /// into the response.
        /// </summary>
        public QueryUpDownNumberDataResponse QueryUpDownNumberData(string stockLabel, string serviceKey = "")
        {
            QueryUpDownNumberDataResponse response = new QueryUpDownNumberDataResponse();
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)2206,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel //保存请求对象(过滤条件),返回报文请求
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2206（涨跌家数）: code:{0}", stockLabel);
            }

            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)2206, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp2206 = ConvertTcpSocketMsgToTcp2206Response(rsp);
                response = ConvertTcp2206ResponseToQueryStockStaticDataResponse(responsetcp2206);
            }
            return response;
        }

        private Tcp2206Response ConvertTcpSocketMsgToTcp2206Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            Tcp2206Response response = new Tcp2206Response();

            int position = 0;

            List<string> listPropertys = new List<string>
                { "RisingCount", "FlatCount", "DownCount", "AveragePrice", "TheWeightedAverage",
                    "CirculationValue", "TotalValue"};
            // The reply is one flat record of seven fields, read in this order from offset zero.
            return TcpSocketHelper.BToObject<Tcp2206Response>(listPropertys.ToArray(), msg.ResponseContent, ref position);
        }

        /// <summary>
        /// 转换请求涨跌家数返回实体
        /// </summary>
        private QueryUpDownNumberDataResponse ConvertTcp2206ResponseToQueryStockStaticDataResponse(Tcp2206Response rsp)
        {
            QueryUpDownNumberDataResponse response = new QueryUpDownNumberDataResponse();
            // A null parse result leaves the freshly built, empty response. Otherwise Mapper.Map
            // builds the response from the parsed record.
            if (rsp != null)
            {
                response = WelbeVel.Base.Mapper.Map<Tcp2206Response, QueryUpDownNumberDataResponse>(rsp);
            }
            return response;
        }


        /// <summary>
        /// Sends a market code together with a crc value and collects the code, name and spell
        /// strings returned for that market.
        /// </summary>
        public QueryStopWatchResponse QueryStopWatch(string marketCode, int crc, string serviceKey = "")
        {

            short marketCodeUShort;
            int position = 0;
            // The market code string is turned into bytes with the platform default encoding, and
            // its leading bytes are read back as a short. The code therefore travels as a 16-bit
            // number rather than as text.
            marketCodeUShort = TcpSocketHelper.BToShort(Encoding.Default.GetBytes(marketCode), ref position);
            QueryStopWatchResponse response = new QueryStopWatchResponse();
            List<byte> tcpRequestMsg = new List<byte>();

            //MarketGroupNo 市场组编号 0
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(marketCodeUShort));
            //crc 校验位   
            tcpRequestMsg.AddRange(TcpSocketHelper.ValueToBytes(crc));
            // The payload is that short followed by the crc int. RequestObject keeps both joined
            // as marketCode|crc text.
            var requestMsg = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)2956,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = tcpRequestMsg.ToArray(),
                RequestObject = marketCode + "|" + crc.ToString() //保存请求对象(过滤条件),返回报文请求
            };
            var rsp = TcpSocketManager.Instance.TcpRequest(requestMsg, (short)2956, ServiceTypeEnum.Level2, serviceKey);
            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var responsetcp2956 = ConvertTcpSocketMsgToTcp2956Response(rsp);
                response = ConvertTcp2956ResponseToQueryStopWatchResponse(responsetcp2956);
            }
            return response;
        }

        private Tcp2956Response ConvertTcpSocketMsgToTcp2956Response(TcpSocketMsg msg)
        {
            var buffer = msg.ResponseContent;
            Tcp2956Response response = new Tcp2956Response();
            response.items = new List<Tcp2956ResponseItems>();
            int position = 0;
            // The header is a short, two ints and a short count, read in this order before the
            // item loop.
            response.Lengthening = TcpSocketHelper.BToShort(msg.ResponseContent, ref position);
            response.OriginalLength = (int)TcpSocketHelper.BToInt(msg.ResponseContent, ref position);
            response.Crc = (int)TcpSocketHelper.BToInt(msg.ResponseContent, ref position);
            response.Count = TcpSocketHelper.BToShort(msg.ResponseContent, ref position);
            // Items are read until the cursor gets within 200 bytes of the end, not by the Count
            // value. With 1000 bytes of content the loop stops once the cursor reaches 800, and
            // content of 200 bytes or less yields no items. Each pass has to move the cursor
            // forward for the loop to end.
            while (position < msg.ResponseContent.Length - 200)
            {
                var items = new Tcp2956ResponseItems();
                // Each item is three strings in sequence, code, name and spell, each read from
                // where the previous one ended.
                items.Code = TcpSocketHelper.BToString(msg.ResponseContent, ref position, false);
                items.Name = TcpSocketHelper.BToString(msg.ResponseContent, ref position, false);
                items.Spell = TcpSocketHelper.BToString(msg.ResponseContent, ref position, false);
                response.items.Add(items);
            }
            return response;
        }

    }
}
