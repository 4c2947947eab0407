/*
 * Builds binary requests for a set of numbered quote services, sends each through the shared
 * TcpSocketManager singleton and turns the byte replies into response entities. Each public query
 * method follows the same path: pack the parameters into RequestContent, log at debug level, call
 * TcpRequest with the service number, then parse the reply into a Tcp*Response and convert that
 * into the entity the caller gets. Parsing happens only when the reply has at least one byte of
 * content. All parsers share one rule: a readStart offset is passed by ref through the
 * TcpSocketHelper readers, so fields must be read in exactly the order they sit in the reply. When
 * no content comes back, callers get a freshly constructed response with default values rather
 * than null.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    public partial class UniversalService : DALServiceBase, WelbeVel.DAL.Universal.IUniversal
    {
        #region 证券开盘竞价
        /// <summary>
        /// Request body for the opening-auction query: the stock label bytes followed by the data
        /// position bytes. The append order is the wire order, so swapping the two lines changes
        /// the message.
        /// </summary>
        private byte[] ConvertQueryBeforeOpeningPriceDataRequestToBytes(QueryBeforeOpeningPriceDataRequest request)
        {
            // Each value is encoded by TcpSocketHelper.ValueToBytes, and the pieces are
            // concatenated with no separators or length prefix added here.
            var data = new List<byte>();
            data.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.DataPosition));
            return data.ToArray();
        }

        /// <summary>
        /// Reads a fixed header, then a repeated list of items. Each item is read field by field in
        /// the order of the name array. readStart moves forward with every read, so the header must
        /// be consumed before the list starts.
        /// </summary>
        private Tcp3320Response ConvertTcpSocketMsgToTcp3320Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            int readStart = 0;
            // Object initializer assignments run top to bottom, so the one-byte BiddingFlag is
            // read before the short DataPosition, matching the reply layout.
            var response = new Tcp3320Response
            {
                BiddingFlag = TcpSocketHelper.BToByte(msg.ResponseContent, ref readStart),
                DataPosition = TcpSocketHelper.BToShort(msg.ResponseContent, ref readStart)
            };

            // These are the field names for each list item, in wire order. BToListObject fills
            // Tcp3320ResponseItem properties of these names from the bytes after the header.
            string[] properties = new List<string>()
            {
                "BiddingTime",
                "NewPrice",
                "MatchVol",
                "NoMatchVol"
            }.ToArray();

            response.BeforeOpeningPriceDatas = TcpSocketHelper.BToListObject<Tcp3320ResponseItem>(properties, msg.ResponseContent, ref readStart);
            return response;
        }

        /// <summary>
        /// Turns raw items into entity items. The list is created up front, so a reply with no
        /// items still yields an empty list instead of null.
        /// </summary>
        private QueryBeforeOpeningPriceDataResponse ConvertTcp3320ResponseToQueryBeforeOpeningPriceDataResponse(Tcp3320Response rsp)
        {
            QueryBeforeOpeningPriceDataResponse response = new QueryBeforeOpeningPriceDataResponse
            {
                BeforeOpeningPriceDatas = new List<BeforeOpeningPriceDataItem>(),
            };
            response.BiddingFlag = rsp.BiddingFlag;
            response.DataPosition = rsp.DataPosition;
            foreach (var rspItem in rsp.BeforeOpeningPriceDatas)
            {
                var item = new DAL.Entity.BeforeOpeningPriceDataItem();
                // BiddingTime arrives as a numeric stamp and is turned into a DateTime through the
                // TimeStamp10ToDateTime extension.
                item.BiddingTime = rspItem.BiddingTime.TimeStamp10ToDateTime();
                // NewPrice packs a side flag and a price together. Written in binary and
                // left-padded to 32 characters, the first character is the top bit. Example: raw
                // bits 0x8000041A give a leading '1', so IsBuy is false, and the remaining 31 bits
                // give 0x41A = 1050 as the price passed to Object2Decimal.
                var newpriceStr = Convert.ToString(rspItem.NewPrice, 2).PadLeft(32, '0');
                // A cleared top bit marks a buy and a set top bit marks the other side. The bit is
                // stripped before the price is parsed on the next line.
                item.IsBuy = newpriceStr[0] == '0';
                item.NewPrice = Convert.ToInt32(newpriceStr.Substring(1), 2).Object2Decimal();
                // Matched and unmatched volumes arrive in a packed form and are widened to long by
                // MWORD2Long.
                item.MatchVol = DataConvert.MWORD2Long(rspItem.MatchVol);
                item.NoMatchVol = DataConvert.MWORD2Long(rspItem.NoMatchVol);
                response.BeforeOpeningPriceDatas.Add(item);
            }
            return response;
        }
        #endregion

        #region 2930上证Ｌ２资金流向

        /// <summary>
        /// Service 2930 sends only the stock label as its body. The returned object is
        /// default-constructed unless the reply carries content, in which case it is parsed and
        /// mapped.
        /// </summary>
        public QueryFundFlowInformationResponse QueryFundFlowInformation(string stockLabel, string serviceKey = "")
        {
            QueryFundFlowInformationResponse QueryFundFlowInformationResponse = new QueryFundFlowInformationResponse();

            // The message is built as a non-subscription request with default message attributes.
            // RequestObject keeps the original label alongside the encoded bytes.
            var request = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)2930,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel
            };

            // The guard skips building the log call when debug output is off.
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2930（资金流向）: code:{0}", stockLabel);
            }

            //发送服务请求　
            var data = TcpSocketManager.Instance.TcpRequest(request, (short)2930, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (data != null && data.ResponseContent != null && data.ResponseContent.Length > 0)
            {
                // Parsing runs only after the null and length checks, because every reader indexes
                // into ResponseContent from offset zero.
                var tcp2930Response = this.ConvertTcpSocketMsgToTcp2930Response(data);
                QueryFundFlowInformationResponse = ConvertTcp2930ResponseToQueryFundFlowInformationResponse(tcp2930Response);
            }
            return QueryFundFlowInformationResponse;
        }


        /// <summary>
        /// The 2930 reply is one flat record. BToObject reads the fourteen named fields in list
        /// order, starting at offset zero.
        /// </summary>
        private Tcp2930Response ConvertTcpSocketMsgToTcp2930Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            Tcp2930Response response = new Tcp2930Response();
            int readStart = 0;
            // List order is the reply's field order. Inserting or removing a name shifts every
            // field read after it.
            string[] properties = new List<string>()
            {
                    "AggregateSell",//合计卖
                    "AveragePriceSell",//卖均价
                    "AggregateBuy",//合计买
                    "AveragePriceBuy",//买均价
                    "ddx",//流向流出 --ddx(大单动向)：(大买量+超大买量)-(大卖量+超大卖量)
                    "SingularDifferential",//流入资金--主力差额 --主力差额 = (大买金额 + 超大买金额)-(大卖金额 + 超大卖金额)
                    "OutsizePay",//超大单买进金额
                    "OutsizeSale",  //超大单卖出金额
                    "BigPay",  //大单买进金额
                    "BigSale",  //大单卖出金额
                    "MediumPay",  //中单买进金额
                    "MediumSale",  //中单卖出金额
                    "LittlePay",  //小单买进金额
                    "SmallSingle",   //小单卖出金额
            }.ToArray();

            response = TcpSocketHelper.BToObject<Tcp2930Response>(properties, msg.ResponseContent, ref readStart);
            return response;
        }

        /// <summary>
        /// Delegates the whole conversion to the Map extension. No field is adjusted by hand here,
        /// unlike the 3302 and 3304 converters further down.
        /// </summary>
        private QueryFundFlowInformationResponse ConvertTcp2930ResponseToQueryFundFlowInformationResponse(Tcp2930Response rsp)
        {
            var response = new QueryFundFlowInformationResponse();
            response = rsp.Map<Tcp2930Response, QueryFundFlowInformationResponse>();
            return response;
        }

        #endregion

        #region 2931 大单信息

        /// <summary>
        /// Service 2931 carries label, start row and row count in its body. As with 2930, a missing
        /// or empty reply yields a default response.
        /// </summary>
        public RequestSingleStockTradingInformationResponse RequestSingleStockTradingInformation(RequestSingleStockTradingInformationRequest request, string serviceKey = "")
        {
            RequestSingleStockTradingInformationResponse Response = new RequestSingleStockTradingInformationResponse();

            var req = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)2931,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = this.ConvertRequest2931ToBytes(request),
                RequestObject = request
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2931（大单信息）: code:{0}", request.StockLabel);
            }

            //发送服务请求　
            var data = TcpSocketManager.Instance.TcpRequest(req, (short)2931, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (data != null && data.ResponseContent != null && data.ResponseContent.Length > 0)
            {
                Tcp2931Response tcp2931Response = this.ConvertTcpSocketMsgToTcp2931Response(data);
                Response = ConvertTcp2931ResponseToQueryFundFlowInformationResponse(tcp2931Response);
            }
            return Response;
        }

        /// <summary>
        /// The append order (StockLabel, then StartRow, then RowCount) is the wire order for
        /// service 2931.
        /// </summary>
        private byte[] ConvertRequest2931ToBytes(RequestSingleStockTradingInformationRequest request)
        {
            var data = new List<byte>();
            data.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
            return data.ToArray();
        }

        /// <summary>
        /// Reads twelve fixed fields in list order. Then, only if RecordNumber is non-zero, it
        /// reads one trailing group of type char, short time and int quantity, continuing from
        /// where the fixed fields ended.
        /// </summary>
        private Tcp2931Response ConvertTcpSocketMsgToTcp2931Response(TcpSocketMsg msg)
        {

            Tcp2931Response response = new Tcp2931Response();
            var content = msg.ResponseContent;
            int readStart = 0;
            string[] properties = new List<string>()
            {
                    "PurchaseInTheSingleProportion",//大笔买入单比例
                    "BuyLargeSingleProportion",//买入大单比例
                    "BuyOutsizeSingleProportion",//买特大单比例
                    "MediumOrderPercentageOfSales",//中单卖出单比例
                    "SellALargeProportionOfOrders",//卖出大比例占比
                    "ProportionOfLargeOrdersSold",
                    "LargeNumberOfPurchases",
                    "SellInLargeNumbers",
                    "VersionNumber",
                    "SpitGoodsNumber",
                    "Location",
                    "RecordNumber"
            }.ToArray();

            response = TcpSocketHelper.BToObject<Tcp2931Response>(properties, msg.ResponseContent, ref readStart);

            // When RecordNumber is zero, no trailing bytes are read and Type, Time and Quantity
            // keep their defaults. For any non-zero count, the trailing group is read once.
            if (response.RecordNumber != 0)
            {
                response.Type = TcpSocketHelper.BToChar(msg.ResponseContent, ref readStart);
                response.Time = TcpSocketHelper.BToShort(msg.ResponseContent, ref readStart);
                response.Quantity = TcpSocketHelper.BToInt(msg.ResponseContent, ref readStart);
            }
            return response;
        }

        /// <summary>
        /// Produces the 2931 entity from the parsed object through the Map extension.
        /// </summary>
        private RequestSingleStockTradingInformationResponse ConvertTcp2931ResponseToQueryFundFlowInformationResponse(Tcp2931Response rsp)
        {
            var response = new RequestSingleStockTradingInformationResponse();
            response = rsp.Map<Tcp2931Response, RequestSingleStockTradingInformationResponse>();
            return response;
        }
        #endregion

        #region 3301 科创盘后交易行情
        /// <summary>
        /// Request body for service 3301: the label, then the data position, in wire order.
        /// </summary>
        private byte[] ConvertQuerySTARLateTradingDataRequestToBytes(QuerySTARLateTradingDataRequest request)
        {
            var data = new List<byte>();
            data.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.DataPosition));
            return data.ToArray();
        }

        /// <summary>
        /// The 3301 reply starts with a short data position, followed by repeated items of time,
        /// price and matched volume. readStart carries the offset from the header into the list.
        /// </summary>
        private Tcp3301Response ConvertTcpSocketMsgToTcp3301Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            int readStart = 0;
            // Only DataPosition is read in the header; the item list begins right after its two
            // bytes.
            var response = new Tcp3301Response
            {
                DataPosition = TcpSocketHelper.BToShort(msg.ResponseContent, ref readStart)
            };

            string[] properties = new List<string>()
            {
                "BiddingTime",
                "NewPrice",
                "MatchVol",
            }.ToArray();

            response.Records = TcpSocketHelper.BToListObject<Tcp3301ResponseItem>(properties, msg.ResponseContent, ref readStart);
            return response;
        }

        /// <summary>
        /// Copies RecordCount from the parsed object and stores the reply's DataPosition as EndRow.
        /// It then converts each item, starting from an empty list, so an item-less reply gives an
        /// empty Records.
        /// </summary>
        private QuerySTARLateTradingDataResponse ConvertTcp3301ResponseToQuerySTARLateTradingDataResponse(Tcp3301Response rsp)
        {
            QuerySTARLateTradingDataResponse response = new QuerySTARLateTradingDataResponse
            {
                Records = new List<RecordLateTradingDataItem>(),
            };
            response.RecordCount = rsp.RecordCount;
            response.EndRow = rsp.DataPosition;
            foreach (var rspItem in rsp.Records)
            {
                var item = new DAL.Entity.RecordLateTradingDataItem();
                // BiddingTime is a number turned into text and read against the HHmm pattern, so
                // 1505 becomes a time of 15:05. If the helper returns null, GetValueOrDefault
                // leaves DateTime's default value.
                item.BiddingTime = DataConvert.ToNullableDateTime(rspItem.BiddingTime.ToString(), "HHmm").GetValueOrDefault();
                // Unlike the opening-auction items, this price carries no side bit and is passed
                // straight to Object2Decimal.
                item.NewPrice = rspItem.NewPrice.Object2Decimal();
                item.Volume = DataConvert.MWORD2Long(rspItem.MatchVol);
                response.Records.Add(item);
            }
            return response;
        }
        /// <summary>
        /// Records is set before the request is sent, so a failed or empty reply still returns an
        /// empty list rather than null.
        /// </summary>
        public QuerySTARLateTradingDataResponse QuerySTARLateTradingData(QuerySTARLateTradingDataRequest request, string serviceKey = "")
        {
            QuerySTARLateTradingDataResponse response = new QuerySTARLateTradingDataResponse();
            response.Records = new List<RecordLateTradingDataItem>();
            var req = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3301,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = this.ConvertQuerySTARLateTradingDataRequestToBytes(request),
                RequestObject = request,
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3301（科创盘后交易）: code:{0},pos:{1}", request.StockLabel, request.DataPosition);
            }

            //发送服务请求　
            var msg = TcpSocketManager.Instance.TcpRequest(req, (short)3301, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp3301Response(msg);
                response = ConvertTcp3301ResponseToQuerySTARLateTradingDataResponse(rsp);
            }
            return response;
        }
        #endregion

        #region 3302科创板盘后交易盘口
        /// <summary>
        /// Reads the 3302 header: a short total count, then a char trading status. When the status
        /// is zero, nothing more is read and only those two fields are filled.
        /// </summary>
        public Tcp3302Response ConvertTcpSocketMsgToTcp3302Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            int readStart = 0;

            // The initializer reads TotalTimesharing before TradingStatus, in wire order,
            // advancing readStart past both.
            var response = new Tcp3302Response()
            {
                TotalTimesharing = TcpSocketHelper.BToShort(msg.ResponseContent, ref readStart),
                TradingStatus = TcpSocketHelper.BToChar(msg.ResponseContent, ref readStart),
            };

            if (response.TradingStatus == 0)
            {
                return response;
            }
            string[] properties = new List<string>()
            {
                "RegularPrice",
                "AfterVolume",
                "AfterAmount",
                "BuyPrice",
                "Purchaseuantity",
                "SellPrice",
                "SalesReport",
                "DealOfNumb",
                "BuyerCancellationsNum",
                "BuyerCancellationsCount",
                "SellerCancellationsNum",
                "SellerCancellationsCount"

            }.ToArray();

            // BToObject returns a new object read from the bytes after the header. The two header
            // values are copied onto it, since they would otherwise be left at their defaults.
            var rsp = TcpSocketHelper.BToObject<Tcp3302Response>(properties, msg.ResponseContent, ref readStart);

            rsp.TotalTimesharing = response.TotalTimesharing;
            rsp.TradingStatus = response.TradingStatus;
            return rsp;
        }

        /// <summary>
        /// Copies the fields one by one. Volume, amount and both cancellation totals are widened
        /// through MWORD2Long; prices, quantities and counts pass through unchanged.
        /// </summary>
        public QuerySTARHandicapLateTradingDataResponse ConvertTcp3302ResponseToQuerySTARHandicapLateTradingDataResponse(Tcp3302Response rsp)
        {
            var response = new QuerySTARHandicapLateTradingDataResponse
            {
                TotalTimesharing = rsp.TotalTimesharing,
                TradingStatus = rsp.TradingStatus,
                RegularPrice = rsp.RegularPrice,
                AfterVolume = DataConvert.MWORD2Long(rsp.AfterVolume),
                AfterAmount = DataConvert.MWORD2Long(rsp.AfterAmount),
                BuyPrice = rsp.BuyPrice,
                Purchaseuantity = rsp.Purchaseuantity,
                SellPrice = rsp.SellPrice,
                SalesReport = rsp.SalesReport,
                DealOfNumb = rsp.DealOfNumb,
                BuyerCancellationsNum = rsp.BuyerCancellationsNum,
                BuyerCancellationsCount = DataConvert.MWORD2Long(rsp.BuyerCancellationsCount),
                SellerCancellationsNum = rsp.SellerCancellationsNum,
                SellerCancellationsCount = DataConvert.MWORD2Long(rsp.SellerCancellationsCount)
            };
            return response;
        }

        /// <summary>
        /// Service 3302 sends the stock label alone. A zero trading status in the reply yields a
        /// response with only the header fields set.
        /// </summary>
        public QuerySTARHandicapLateTradingDataResponse QuerySTARHandicapLateTradingData(string stockLabel, string serviceKey = "")
        {
            QuerySTARHandicapLateTradingDataResponse response = new QuerySTARHandicapLateTradingDataResponse();
            var request = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3302,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3302（科创板盘后交易盘口）: code:{0}", stockLabel);
            }

            //发送服务请求　
            var data = TcpSocketManager.Instance.TcpRequest(request, (short)3302, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (data != null && data.ResponseContent != null && data.ResponseContent.Length > 0)
            {
                var rsp = this.ConvertTcpSocketMsgToTcp3302Response(data);
                response = ConvertTcp3302ResponseToQuerySTARHandicapLateTradingDataResponse(rsp);
            }
            return response;
        }

        #endregion


        #region 3303科创板盘后成交信息
        /// <summary>
        /// The caller's request is first converted to Tcp3303Request, which encodes the end date
        /// and K-line type, and then serialized. The converted object, not the caller's, is kept as
        /// RequestObject.
        /// </summary>
        public QuerySTARTurnoverVolumeFrontResponse QuerySTARTurnoverVolumeFront(QuerySTARTurnoverVolumeFrontRequest request, string serviceKey = "")
        {
            QuerySTARTurnoverVolumeFrontResponse response = new QuerySTARTurnoverVolumeFrontResponse();
            response.TurnoverVolumeRecords = new List<TurnoverVolumeFrontRecordItem>();
            var tcprequest = this.ConvertQuerySTARTurnoverVolumeFrontRequestToTcp3303Request(request);
            var req = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3303,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = Convert3303ToBytes(tcprequest),
                RequestObject = tcprequest,
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3303（科创板盘后成交信息）: code:{0}", request.StockLabel);
            }

            //发送服务请求　
            var msg = TcpSocketManager.Instance.TcpRequest(req, (short)3303, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp3303Response(msg);
                response = ConvertTcp3303ResponseToQuerySTARTurnoverVolumeFrontResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// Maps the common fields through the Map extension. It then encodes EndDate into a single
        /// int whose layout depends on KLineType, and narrows KLineType to a byte.
        /// </summary>
        public Tcp3303Request ConvertQuerySTARTurnoverVolumeFrontRequestToTcp3303Request(QuerySTARTurnoverVolumeFrontRequest request)
        {
            var response = new Tcp3303Request();
            response = request.Map<QuerySTARTurnoverVolumeFrontRequest, Tcp3303Request>();
            // A missing EndDate is sent as 0.
            if (!request.EndDate.HasValue)
            {
                response.EndData = 0;
            }
            else
            {
                // The six listed K-line types get a bit-packed time value. Any other type gets the
                // date as a plain yyyyMMdd decimal number.
                switch (request.KLineType)
                {
                    case KLineTypeEnum.FiveMinutes:
                    case KLineTypeEnum.Minutes:
                    case KLineTypeEnum.Hour:
                    case KLineTypeEnum.Day:
                    case KLineTypeEnum.Week:
                    case KLineTypeEnum.Month:
                        // Packed layout, high to low: year in 12 bits, month in 4, day in 5, hour
                        // in 5 and minute in 6, for 32 bits total. This equals year<<20 |
                        // month<<16 | day<<11 | hour<<6 | minute. Example: hour 9 and minute 30
                        // fill the low eleven bits as 01001 011110, which is 9*64+30 = 606.
                        var str1 = Convert.ToString(request.EndDate.Value.Year, 2).PadLeft(12, '0');
                        var str2 = Convert.ToString(request.EndDate.Value.Month, 2).PadLeft(4, '0');
                        var str3 = Convert.ToString(request.EndDate.Value.Day, 2).PadLeft(5, '0');
                        var str4 = Convert.ToString(request.EndDate.Value.Hour, 2).PadLeft(5, '0');
                        var str5 = Convert.ToString(request.EndDate.Value.Minute, 2).PadLeft(6, '0');
                        // PadLeft only widens, so each part must fit its width. A component too
                        // large for its field lengthens the string and shifts every part before
                        // it.
                        response.EndData = Convert.ToInt32(str1 + str2 + str3 + str4 + str5, 2);
                        break;
                    default:
                        // Eight decimal digits, year first; for four-digit years the value stays
                        // within int range.
                        response.EndData = int.Parse(request.EndDate.Value.ToString("yyyyMMdd"));
                        break;
                }
            }
            // KLineType is sent as a single byte taken from the enum's integer value.
            response.KLineType = DataConvert.ObjectInt2Byte((int)request.KLineType);

            return response;

        }
        /// <summary>
        /// Wire order for 3303: label, K-line byte, packed end date, data count, then EXFlag.
        /// </summary>
        private byte[] Convert3303ToBytes(Tcp3303Request request)
        {

            var data = new List<byte>();
            data.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.KLineType));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.EndData));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.DataCount));
            data.AddRange(TcpSocketHelper.ValueToBytes(request.EXFlag));
            return data.ToArray();
        }

        /// <summary>
        /// The 3303 reply has no header. It is read directly as a list of items with date, volume
        /// and amount.
        /// </summary>
        public Tcp3303Response ConvertTcpSocketMsgToTcp3303Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            int readStart = 0;
            Tcp3303Response response = new Tcp3303Response();

            string[] properties = new List<string>()
            {
                "DataDate",
                "AfterVolume",
                "AfterAmount",
            }.ToArray();

            response.TurnoverRecords = TcpSocketHelper.BToListObject<Tcp3303ResponseItem>(properties, msg.ResponseContent, ref readStart);
            return response;
        }



        /// <summary>
        /// Each DataDate number is read as yyyyMMdd text, and a null result from the helper becomes
        /// DateTime's default value. Volume and amount are widened through MWORD2Long.
        /// </summary>
        public QuerySTARTurnoverVolumeFrontResponse ConvertTcp3303ResponseToQuerySTARTurnoverVolumeFrontResponse(Tcp3303Response rsp)
        {
            var response = new QuerySTARTurnoverVolumeFrontResponse();
            response.TurnoverVolumeRecords = new List<TurnoverVolumeFrontRecordItem>();
            foreach (var rspItem in rsp.TurnoverRecords)
            {
                var item = new TurnoverVolumeFrontRecordItem();
                item.DataTime = DataConvert.ToNullableDateTime(rspItem.DataDate.ToString(), "yyyyMMdd").GetValueOrDefault();
                item.AfterVolume = DataConvert.MWORD2Long(rspItem.AfterVolume);
                item.AfterAmount = DataConvert.MWORD2Long(rspItem.AfterAmount);
                response.TurnoverVolumeRecords.Add(item);
            }
            return response;
        }
        #endregion
        #region 3304上证盘后交易盘口财务数据
        /// <summary>
        /// Service 3304 sends the stock label as its only body. An empty reply returns the default
        /// response.
        /// </summary>
        public QuerySTARTDiskFinancialDataResponse QuerySTARTDiskFinancialData(string stockLabel, string serviceKey = "")
        {
            QuerySTARTDiskFinancialDataResponse response = new QuerySTARTDiskFinancialDataResponse();
            var data = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3304,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3304（上证盘后交易盘口财务数据）: code:{0}", stockLabel);
            }

            //发送服务请求　
            var msg = TcpSocketManager.Instance.TcpRequest(data, (short)3304, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp3304Response(msg);
                response = ConvertTcp3304ResponseToQuerySTARTDiskFinancialDataResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// Reads one flat record of twelve fields in list order from offset zero. Any change to the
        /// list order must follow the reply layout.
        /// </summary>
        public Tcp3304Response ConvertTcpSocketMsgToTcp3304Response(TcpSocketMsg msg)
        {
            var content = msg.ResponseContent;
            int readStart = 0;
            Tcp3304Response response = new Tcp3304Response();
            string[] properties = new List<string>()
            {
                "TotalCapital",//总股本
                "CapitalEmis",//总流通股本
                "WithStocks",//流通股本
                "ApplicationScope",//申购标识
                "DaysOfPriceTouch",//股价触及天数
                "DaysOfNumbTouch",//挂单量触及天数
                "TradingVolume",//交易量
                "HoldersNumb",//持股户数
                "UpThirtyPrice",//30日内股价上扬天数
                "UpSixtyPrice",//60日内股价上扬天数
                "DownThirtyPrice",//30日内股价下跌天数
                "DownSixtyPrice",//60日内股价下跌天数
            }.ToArray();

            response = TcpSocketHelper.BToObject<Tcp3304Response>(properties, msg.ResponseContent, ref readStart);
            return response;
        }



        /// <summary>
        /// Capital figures go through Object2Float, the scope flag through Object2Short and trading
        /// volume through MWORD2Long. The four up/down day fields are divided by 100 as doubles, so
        /// a raw 2500 becomes 25.0.
        /// </summary>
        public QuerySTARTDiskFinancialDataResponse ConvertTcp3304ResponseToQuerySTARTDiskFinancialDataResponse(Tcp3304Response rsp)
        {
            var response = new QuerySTARTDiskFinancialDataResponse
            {
                TotalCapital = DataConvert.Object2Float(rsp.TotalCapital),
                CapitalEmis = DataConvert.Object2Float(rsp.CapitalEmis),
                WithStocks = DataConvert.Object2Float(rsp.WithStocks),
                ApplicationScope = DataConvert.Object2Short(rsp.ApplicationScope),
                DaysOfPriceTouch = rsp.DaysOfPriceTouch,
                DaysOfNumbTouch = rsp.DaysOfNumbTouch,
                TradingVolume = DataConvert.MWORD2Long(rsp.TradingVolume),
                HoldersNumb = rsp.HoldersNumb,
                UpThirtyPrice = rsp.UpThirtyPrice / 100d,
                UpSixtyPrice = rsp.UpSixtyPrice / 100d,
                DownThirtyPrice = rsp.DownThirtyPrice / 100d,
                DownSixtyPrice = rsp.DownSixtyPrice / 100d
            };

            return response;
        }
        #endregion

        #region 3305科创板盘后交易队列
        /// <summary>
        /// Service 3305 follows the same send-and-parse path as the other queries, with the stock
        /// label as the only body. Parsing and conversion are handed to the 3305 converters.
        /// </summary>
        public QuerySTAREntrustQueueResponse QuerySTAREntrustQueue(string stockLabel, string serviceKey = "")
        {
            QuerySTAREntrustQueueResponse Response = new QuerySTAREntrustQueueResponse();
            var request = new TcpSocketMsg
            {
                IsSubscribe = false,
                ServiceId = (short)3305,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel
            };

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 3305（科创板盘后交易队列）: code:{0}", stockLabel);
            }

            //发送服务请求　
            var data = TcpSocketManager.Instance.TcpRequest(request, (short)3305, ServiceTypeEnum.Options, serviceKey);

            //解析请求
            if (data != null && data.ResponseContent != null && data.ResponseContent.Length > 0)
            {
                var rsp = this.ConvertTcpSocketMsgToTcp3305Response(data);
                Response = ConvertTcp3305ResponseToQuerySTAREntrustQueueResponse(rsp);
            }
            return Response;
        }

        #endregion
    }
}
