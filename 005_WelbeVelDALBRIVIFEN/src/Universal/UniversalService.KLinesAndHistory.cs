namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    public partial class UniversalService : DALServiceBase, WelbeVel.DAL.Universal.IUniversal
    {
        /// <summary>
        /// Maps the generic K-line query onto the 5944 request entity, then overwrites EndData and
        /// KLineType with the encodings the wire format uses.
        /// </summary>
        private WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Request ConvertQueryStockKLineDataRequestToRequest5944(WelbeVel.DAL.Entity.QueryStockKLineDataRequest request)
        {
            WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Request request5944 = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Request();
            request5944 = WelbeVel.Base.Mapper.Map<WelbeVel.DAL.Entity.QueryStockKLineDataRequest, WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Request>(request);
            // A missing end date is sent as 0.
            if (!request.EndDate.HasValue)
            {
                request5944.EndData = 0;
            }
            else
            {
                // Intraday and weekly types send EndData as a bit-packed date-time; any other
                // KLineType sends a plain yyyyMMdd integer.
                switch (request.KLineType)
                {
                    case WelbeVel.Model.KLineTypeEnum.OneMinute:
                    case WelbeVel.Model.KLineTypeEnum.FiveMinute:
                    case WelbeVel.Model.KLineTypeEnum.FifteenMinute:
                    case WelbeVel.Model.KLineTypeEnum.ThirtyMinute:
                    case WelbeVel.Model.KLineTypeEnum.HoursKLine:
                    case WelbeVel.Model.KLineTypeEnum.WeekKLine:
                        // Packs year (12 bits), month (4), day (5), hour (5) and minute (6) into
                        // one 32-character binary string, high bits first. Example 2023-06-15
                        // 09:30: 011111100111 0110 01111 01001 011110, i.e. 2023<<20 | 6<<16 |
                        // 15<<11 | 9<<6 | 30 = 2121693790. Only years up to 4095 fit the 12-bit
                        // field; ConvertKLineDate reverses this layout.
                        var year = System.Convert.ToString(request.EndDate.Value.Year, 2).PadLeft(12, '0');
                        var month = System.Convert.ToString(request.EndDate.Value.Month, 2).PadLeft(4, '0');
                        var day = System.Convert.ToString(request.EndDate.Value.Day, 2).PadLeft(5, '0');
                        var hour = System.Convert.ToString(request.EndDate.Value.Hour, 2).PadLeft(5, '0');
                        var minute = System.Convert.ToString(request.EndDate.Value.Minute, 2).PadLeft(6, '0');
                        // Convert.ToInt32 with base 2 reads the 32 characters as one Int32, so
                        // years of 2048 or more set the top bit and give a negative value.
                        request5944.EndData = System.Convert.ToInt32(year + month + day + hour + minute, 2);
                        break;
                    default:
                        // Example: 2023-06-15 becomes 20230615; hour and minute are dropped.
                        request5944.EndData = int.Parse(request.EndDate.Value.ToString("yyyyMMdd"));
                        break;
                }
            }
            // Set after the mapping, so the byte sent is the enum's integer value regardless of
            // what Mapper produced for this field.
            request5944.KLineType = WelbeVel.Base.DataConvert.ObjectInt2Byte((int)request.KLineType);
            return request5944;
        }

        /// <summary>
        /// Serialises the 5944 request; the five fields are appended in wire order, so reordering
        /// these calls changes the layout the server reads.
        /// </summary>
        private byte[] Convert5944ToBytes(WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Request request)
        {
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.StockLabel));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.KLineType));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.EndData));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.DataCount));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.EXFlag));
            return bytes.ToArray();
        }

        /// <summary>
        /// Decodes a 5944 K-line reply into a header followed by one item per K-line, converted to
        /// display units. Returns null when the message or its content is null or empty. priceDigit
        /// is the number of implied decimal places in the raw prices.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryStockKLineDataResponse ConvertTcpSocketMsgToQueryStockKLineDataResponse(TcpSocketMsg msg, byte priceDigit = 2)
        {
            if (msg == null || msg.ResponseContent == null || msg.ResponseContent.Length == 0)
            {
                return null;
            }
            // When the attributes flag GZip, the content is decompressed in place, so msg holds
            // the decoded bytes afterwards.
            if ((WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs)).IsZipCompress)
            {
                msg.ResponseContent = WelbeVel.Base.Archive.GZipCompressHelper.Decompress(msg.ResponseContent);
            }
            WelbeVel.DAL.Entity.QueryStockKLineDataResponse response = new WelbeVel.DAL.Entity.QueryStockKLineDataResponse();
            WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Response response5944 = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944Response();
            // offset is advanced by every BTo call; the header is a byte flag and two shorts, read
            // in this order before the item list.
            var offset = 0;
            response5944.PositionsFlag = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToByte(msg.ResponseContent, ref offset);
            response5944.PackageId = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            response5944.TotalItemCount = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);

            // Field names handed to BToListObject, in the order each item's values appear on the
            // wire.
            System.Collections.Generic.List<string> propertys = new System.Collections.Generic.List<string>()
            {
                "KLineDateTime",
                "OpenPrice",
                "HighPrice",
                "LowPrice",
                "ClosePrice",
                "Volume",
                "Amount"
            };
            // Items carry a trailing Position value only when PositionsFlag is 1.
            if (response5944.PositionsFlag == 1)
            {
                propertys.Add("Position");
            }
            var lstName = propertys.ToArray();
            // The fourth argument is fixed to false here, whereas
            // ConvertTcpSocketMsgToQueryStockNameResponse forwards the reply's IsIntDataCount
            // attribute.
            response5944.KLines = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToListObject<WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944ResponseItem>(lstName, msg.ResponseContent, ref offset, false);
            if (response5944.KLines != null && response5944.KLines.Count > 0)
            {
                // Divisor for implied decimals: the default priceDigit of 2 gives 100, so a raw
                // OpenPrice of 1234 becomes 12.34.
                var priceDigitValue = WelbeVel.Base.DataConvert.Object2Decimal(System.Math.Pow(10, priceDigit));
                // Only assigned when items were parsed; the ItemCount line below copes with kLines
                // being null.
                response.kLines = new System.Collections.Generic.List<WelbeVel.DAL.Entity.QueryStockKLineDataItem>();
                foreach (WelbeVel.DAL.BRIVIFEN.Entity.Tcp5944ResponseItem rspItem in response5944.KLines)
                {
                    WelbeVel.DAL.Entity.QueryStockKLineDataItem kLineItem = new WelbeVel.DAL.Entity.QueryStockKLineDataItem();
                    // 分钟线 和 小时的周月线
                    if (rspItem.KLineDateTime.ToString().Length > 8)
                    {
                        // A yyyyMMdd date has 8 digits while a packed date-time such as 2121693790
                        // has 10, so the digit count selects the decoder.
                        kLineItem.KLineDateTime = ConvertKLineDate(rspItem.KLineDateTime);
                    }
                    else
                    {
                        // Plain dates are parsed as yyyyMMdd; an unparseable value yields
                        // DateTime.MinValue through GetValueOrDefault.
                        kLineItem.KLineDateTime = WelbeVel.Base.DataConvert.ToNullableDateTime(rspItem.KLineDateTime.ToString(), "yyyyMMdd").GetValueOrDefault();
                    }
                    kLineItem.OpenPrice = WelbeVel.Base.DataConvert.Object2Decimal(rspItem.OpenPrice) / priceDigitValue;
                    kLineItem.HighPrice = WelbeVel.Base.DataConvert.Object2Decimal(rspItem.HighPrice) / priceDigitValue;
                    kLineItem.LowPrice = WelbeVel.Base.DataConvert.Object2Decimal(rspItem.LowPrice) / priceDigitValue;
                    kLineItem.ClosePrice = WelbeVel.Base.DataConvert.Object2Decimal(rspItem.ClosePrice) / priceDigitValue;
                    // Volume and Amount go through MWORD2Long and, unlike prices, are not divided
                    // by priceDigitValue.
                    kLineItem.Volume = WelbeVel.Base.DataConvert.MWORD2Long(rspItem.Volume);
                    kLineItem.Amount = WelbeVel.Base.DataConvert.MWORD2Long(rspItem.Amount);

                    if (response5944.PositionsFlag == 1)
                    {
                        // Position is copied only when the items were read with that field.
                        kLineItem.Position = rspItem.Position;
                    }
                    response.kLines.Add(kLineItem);
                }
            }
            // Header values are copied even when no items were parsed.
            response.PositionsFlag = response5944.PositionsFlag;
            response.TotalItemCount = response5944.TotalItemCount;
            response.PackageId = response5944.PackageId;
            // ItemCount counts the decoded items and is 0 when kLines is null; TotalItemCount is
            // the server's figure.
            response.ItemCount = (short)(response.kLines?.Count ?? 0);
            return response;
        }

        /// <summary>
        /// Reverses the packing done in ConvertQueryStockKLineDataRequestToRequest5944: slices the
        /// 32-bit binary string into 12/4/5/5/6-bit fields and parses them as yyyyMMddHHmm.
        /// Example: 2121693790 gives 2023-06-15 09:30. A field outside a valid calendar range, such
        /// as month 0, makes ParseExact throw.
        /// </summary>
        private System.DateTime ConvertKLineDate(int KLineDateTime)
        {
            // PadLeft restores the leading zero bits that Convert.ToString drops; a negative input
            // already yields 32 characters.
            var kLineDateTime = System.Convert.ToString(KLineDateTime, 2).PadLeft(32, '0');
            var year = (System.Convert.ToInt32(kLineDateTime.Substring(0, 12), 2)).ToString().PadLeft(4, '0');
            var month = (System.Convert.ToInt32(kLineDateTime.Substring(12, 4), 2)).ToString().PadLeft(2, '0');
            var day = (System.Convert.ToInt32(kLineDateTime.Substring(16, 5), 2)).ToString().PadLeft(2, '0');
            var hour = (System.Convert.ToInt32(kLineDateTime.Substring(21, 5), 2)).ToString().PadLeft(2, '0');
            var minute = (System.Convert.ToInt32(kLineDateTime.Substring(26, 6), 2)).ToString().PadLeft(2, '0');
            return System.DateTime.ParseExact(year + month + day + hour + minute, "yyyyMMddHHmm", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Requests service 2958 for one stock and returns its factor rows. With no reply or empty
        /// content, the result is a response holding an empty XRDatas list rather than null.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryStockXRDataResponse QueryStockXDData(WelbeVel.DAL.Entity.QueryStockXRDataRequest request, string serviceKey = "")
        {
            WelbeVel.DAL.Entity.QueryStockXRDataResponse response = new WelbeVel.DAL.Entity.QueryStockXRDataResponse();
            response.XRDatas = new System.Collections.Generic.List<WelbeVel.DAL.Entity.QueryStockXRDataItem>();
            var _request = new TcpSocketMsg();
            _request.IsSubscribe = false;
            _request.ServiceId = (short)2958;
            // Unlike the 5000 request, IsZipCompress is not set on these attributes.
            _request.MsgAttrs = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.MsgAttrToShort(new WelbeVel.DAL.BRIVIFEN.Common.MsgAttrModel());
            _request.RequestContent = ConvertQueryXRDataRequestToBytes(request);
            _request.RequestObject = request;
            // The message is only formatted when debug logging is enabled.
            if (WelbeVel.Base.Log.Logger.IsDebugEnabled)
                WelbeVel.Base.Log.Logger.Debug("request 2958（除复权）: code:{0}", request.StockLabel);
            // Synchronous request through the shared TcpSocketManager singleton; serviceKey is
            // passed through unchanged.
            var _response = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(_request, (short)2958, WelbeVel.Model.ServiceTypeEnum.ProductDataService, serviceKey);
            if (_response != null && _response.ResponseContent != null && _response.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp2958Response(_response);
                response = ConvertTcp2958ResponseToQueryStockXRDataResponse(rsp);
            }
            return response;
        }
        /// <summary>
        /// Payload is the stock label followed by XRFlag.
        /// </summary>
        private byte[] ConvertQueryXRDataRequestToBytes(WelbeVel.DAL.Entity.QueryStockXRDataRequest request)
        {
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.StockLabel));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.XRFlag));
            return bytes.ToArray();
        }
        /// <summary>
        /// Reads the whole content as a list of three-field items starting at offset 0; no header
        /// is read and no compression flag is checked first.
        /// </summary>
        private WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958Response ConvertTcpSocketMsgToTcp2958Response(TcpSocketMsg msg)
        {
            var offset = 0;
            WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958Response response = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958Response();
            System.Collections.Generic.List<string> propertys = new System.Collections.Generic.List<string>()
            {
                "BiddingTime",
                "Multiplier",
                "Addend"
            };
            var stringLKeys = propertys.ToArray();
            response.Datas = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToListObject<WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958ResponseItem>(stringLKeys, msg.ResponseContent, ref offset);

            return response;
        }

        /// <summary>
        /// Converts each row: BiddingTime as yyyyMMdd (DateTime.MinValue if unparseable), and
        /// Multiplier and Addend divided by 10000, so a raw 12500 becomes 1.25.
        /// </summary>
        private WelbeVel.DAL.Entity.QueryStockXRDataResponse ConvertTcp2958ResponseToQueryStockXRDataResponse(WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958Response rsp)
        {
            WelbeVel.DAL.Entity.QueryStockXRDataResponse response = new WelbeVel.DAL.Entity.QueryStockXRDataResponse();
            response.XRDatas = new System.Collections.Generic.List<WelbeVel.DAL.Entity.QueryStockXRDataItem>();
            // An empty Datas list yields an empty XRDatas.
            foreach (WelbeVel.DAL.BRIVIFEN.Entity.Tcp2958ResponseItem item in rsp.Datas)
            {
                WelbeVel.DAL.Entity.QueryStockXRDataItem xrdataItem = new WelbeVel.DAL.Entity.QueryStockXRDataItem();
                xrdataItem.DateTime = WelbeVel.Base.DataConvert.ToNullableDateTime(item.BiddingTime.ToString(), "yyyyMMdd").GetValueOrDefault();
                xrdataItem.Addend = item.Addend / 10000.0;
                xrdataItem.Multiplier = item.Multiplier / 10000.0;
                response.XRDatas.Add(xrdataItem);
            }
            return response;
        }

        /// <summary>
        /// Service 2966 takes only the stock label as payload; when nothing comes back, the result
        /// holds an empty EXRightDatas list.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryStockEXRightResponse QueryStockEXRight(string stockLabel, string serviceKey = "")
        {
            WelbeVel.DAL.Entity.QueryStockEXRightResponse response = new WelbeVel.DAL.Entity.QueryStockEXRightResponse();
            response.EXRightDatas = new System.Collections.Generic.List<WelbeVel.Model.StockExRightDataItem>();
            var _request = new TcpSocketMsg();
            _request.IsSubscribe = false;
            _request.ServiceId = (short)2966;
            _request.MsgAttrs = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.MsgAttrToShort(new WelbeVel.DAL.BRIVIFEN.Common.MsgAttrModel());
            _request.RequestContent = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(stockLabel);
            _request.RequestObject = stockLabel;
            if (WelbeVel.Base.Log.Logger.IsDebugEnabled)
                WelbeVel.Base.Log.Logger.Debug("request 2966（个股除权）: code:{0}", stockLabel);
            var _response = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(_request, (short)2966, WelbeVel.Model.ServiceTypeEnum.ProductDataService, serviceKey);
            if (_response != null && _response.ResponseContent != null && _response.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp2966Response(_response);
                response = ConvertTcp2966ResponseToQueryStockEXRightResponse(rsp);
            }
            return response;
        }

        /// <summary>
        /// Reads five fields per item, in the listed order, straight from offset 0 without a
        /// header.
        /// </summary>
        private WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966Response ConvertTcpSocketMsgToTcp2966Response(TcpSocketMsg msg)
        {
            var offset = 0;
            WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966Response response = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966Response();
            System.Collections.Generic.List<string> propertys = new System.Collections.Generic.List<string>()
            {
                "DateTime",
                "SendShare",
                "WithShare",
                "Shares",
                "DividendShare"
            };
            var stringLKeys = propertys.ToArray();
            response.Datas = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToListObject<WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966ResponseItem>(stringLKeys, msg.ResponseContent, ref offset);
            return response;
        }

        private WelbeVel.DAL.Entity.QueryStockEXRightResponse ConvertTcp2966ResponseToQueryStockEXRightResponse(WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966Response rsp)
        {
            WelbeVel.DAL.Entity.QueryStockEXRightResponse response = new WelbeVel.DAL.Entity.QueryStockEXRightResponse();
            response.EXRightDatas = new System.Collections.Generic.List<WelbeVel.Model.StockExRightDataItem>();
            foreach (WelbeVel.DAL.BRIVIFEN.Entity.Tcp2966ResponseItem item in rsp.Datas)
            {
                WelbeVel.Model.StockExRightDataItem exrightItem = new WelbeVel.Model.StockExRightDataItem();
                exrightItem.DateTime = WelbeVel.Base.DataConvert.ToNullableDateTime(item.DateTime.ToString(), "yyyyMMdd").GetValueOrDefault();
                // Raw values carry four implied decimals; the division is done in double and then
                // cast, so a raw 3000 becomes 0.3m.
                exrightItem.DividendShare = (decimal)(item.DividendShare / 10000.0);
                exrightItem.SendShare = (decimal)(item.SendShare / 10000.0);
                exrightItem.Shares = (decimal)(item.Shares / 10000.0);
                exrightItem.WithShare = (decimal)(item.WithShare / 10000.0);
                response.EXRightDatas.Add(exrightItem);
            }
            return response;
        }

        /// <summary>
        /// Requests service 5985 for a stock's time-sharing history; the reply goes through the
        /// 2985-named converters, which also receive the stock label for volume unit scaling.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse QueryHistoryTimeSharing(WelbeVel.DAL.Entity.QueryHistoryTimeSharingRequest request, string serviceKey = "")
        {
            WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse response = new WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse();
            response.HistoryTimeSharingDatas = new System.Collections.Generic.List<WelbeVel.Model.HistoryTimeSharingItem>();
            response.TradeTimes = new System.Collections.Generic.List<WelbeVel.DAL.Entity.QueryHistoryTimeSharingTradeTime>();
            var _request = new TcpSocketMsg();
            _request.IsSubscribe = false;
            _request.ServiceId = (short)5985;
            _request.MsgAttrs = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.MsgAttrToShort(new WelbeVel.DAL.BRIVIFEN.Common.MsgAttrModel());
            _request.RequestContent = ConvertQueryQueryHistoryTimeSharingRequestToBytes(request);
            _request.RequestObject = request;
            // Enum-typed request fields are logged as their integer values.
            if (WelbeVel.Base.Log.Logger.IsDebugEnabled)
                WelbeVel.Base.Log.Logger.Debug("request 5985（历史分时）: code:{0},日期偏移:{1},数据间隔:{2},数据掩码:{3},数据位置:{4},数量:{5},日期:{6}", request.StockLabel, (int)request.Lastdata, (int)request.Databreak, (int)request.TrendMask, request.DataLocation, request.DataNumb, request.DateTime);
            var _response = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(_request, (short)5985, WelbeVel.Model.ServiceTypeEnum.ProductDataService, serviceKey);
            if (_response != null && _response.ResponseContent != null && _response.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp2985Response(_response);
                response = ConvertTcp2985ResponseToQueryHistoryTimeSharingResponse(rsp, request.StockLabel);
            }
            return response;
        }

        /// <summary>
        /// Serialises six fields in wire order, then appends the date only when request.DateTime is
        /// not null.
        /// </summary>
        private byte[] ConvertQueryQueryHistoryTimeSharingRequestToBytes(WelbeVel.DAL.Entity.QueryHistoryTimeSharingRequest request)
        {
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.StockLabel));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.Lastdata));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.Databreak));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.TrendMask));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.DataLocation));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.DataNumb));
            if (request.DateTime != null)
            {
                // DateTime must be a numeric string such as 20230615; otherwise int.Parse throws
                // FormatException before anything is sent.
                System.Nullable<int> dateTime = int.Parse(request.DateTime);
                bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(dateTime));
            }

            return bytes.ToArray();

        }

        /// <summary>
        /// Decodes the time-sharing reply in wire order: optional bit expansion, a header, a
        /// mask-driven item list and a trailer. Only bit-compressed replies then carry trade-time
        /// ranges and a value count. Every read advances the shared offset.
        /// </summary>
        private WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985Response ConvertTcpSocketMsgToTcp2985Response(TcpSocketMsg msg)
        {
            var offset = 0;

            WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985Response response = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985Response();
            var attr = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            if (attr.IsBrivifenBitCompress)
            {
                // Bit-compressed content is expanded in place before any field is read.
                msg.ResponseContent = WelbeVel.Base.Archive.BrivifenBitCompressHelper.ExpandHisMin(msg.ResponseContent);
            }
            response.Tcp2985ResponseItems = new System.Collections.Generic.List<WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985ResponseItem>();
            // Header: Interval and TrendDataMask as single chars, then DataLocation as a short.
            response.Interval = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
            response.TrendDataMask = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
            // TrendDataMask as a 4-character binary string: character 0 is bit value 8, character
            // 1 is 4, character 2 is 2, and the bit-value-1 position is not used. Example: mask 6
            // gives "0110", which adds AveragePrice and Amount but not Inventory. Values of 16 or
            // more give longer strings and shift these positions.
            var trendDataMask = System.Convert.ToString((int)response.TrendDataMask, 2).PadLeft(4, '0');
            response.DataLocation = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            // DateTime and NewPrice are always present; optional fields follow in Amount,
            // AveragePrice, Inventory order.
            System.Collections.Generic.List<string> propertys = new System.Collections.Generic.List<string>();
            propertys.AddRange(new System.Collections.Generic.List<string>()
            {
                "DateTime"
            });
            propertys.AddRange(new System.Collections.Generic.List<string>()
            {
                "NewPrice"
            });
            if (trendDataMask[2] == '1')
            {
                propertys.AddRange(new System.Collections.Generic.List<string>()
                {
                    "Amount"
                });
            }
            if (trendDataMask[1] == '1')
            {
                propertys.AddRange(new System.Collections.Generic.List<string>()
                {
                    "AveragePrice"
                });
            }
            if (trendDataMask[0] == '1')
            {
                propertys.AddRange(new System.Collections.Generic.List<string>()
                {
                    "Inventory"
                });
            }
            var stringLKeys = propertys.ToArray();

            // Item fields are read in propertys order, so the mask decides how many bytes each
            // item takes on the wire.
            response.Tcp2985ResponseItems = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToListObject<WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985ResponseItem>(stringLKeys, msg.ResponseContent, ref offset);

            // Trailer after the items: Date and LastPrice as ints, then TradingTrend as a char.
            response.Date = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
            response.LastPrice = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
            response.TradingTrend = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
            // Trade-time ranges and CurrentValueCount are present only in bit-compressed replies.
            if (attr.IsBrivifenBitCompress)
            {
                response.TradeTimeNumb = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
                response.TradeTimes =
                    new System.Collections.Generic.List<WelbeVel.DAL.BRIVIFEN.Entity.TradeTime>();
                // Each range is two shorts: open, then end.
                for (var i = 0; i < response.TradeTimeNumb; i++)
                {
                    WelbeVel.DAL.BRIVIFEN.Entity.TradeTime tradeTime = new WelbeVel.DAL.BRIVIFEN.Entity.TradeTime();
                    tradeTime.mOpen = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                    tradeTime.mEnd = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                    response.TradeTimes.Add(tradeTime);
                }
                response.CurrentValueCount = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
            }
            else
            {
                // TradeTimes is left unassigned on this path; the converter checks TradeTimeNumb
                // before iterating it.
                response.TradeTimeNumb = 0;
            }
            return response;
        }

        /// <summary>
        /// Maps the decoded items to HistoryTimeSharingItem and copies the trailer values and trade
        /// times.
        /// </summary>
        private WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse ConvertTcp2985ResponseToQueryHistoryTimeSharingResponse(WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985Response rsp, string stockLabel)
        {
            // Decodes the mask the same way as the parser, so Position is only set when Inventory
            // was read.
            var trendDataMask = System.Convert.ToString((int)rsp.TrendDataMask, 2).PadLeft(4, '0');
            WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse response = new WelbeVel.DAL.Entity.QueryHistoryTimeSharingResponse();
            response.HistoryTimeSharingDatas = new System.Collections.Generic.List<WelbeVel.Model.HistoryTimeSharingItem>();
            response.TradeTimes = new System.Collections.Generic.List<WelbeVel.DAL.Entity.QueryHistoryTimeSharingTradeTime>();
            // Divisor from StockVolumeConvertUnitRule for this stock label, applied to each item's
            // volume.
            var marketScale = WelbeVel.Core.Business.Common.StockConvertService.StockVolumeConvertUnitRule(stockLabel);
            foreach (WelbeVel.DAL.BRIVIFEN.Entity.Tcp2985ResponseItem item in rsp.Tcp2985ResponseItems)
            {
                WelbeVel.Model.HistoryTimeSharingItem timeSharingItem = new WelbeVel.Model.HistoryTimeSharingItem();
                timeSharingItem.DateTime = item.DateTime;
                // Volume comes from the item's Amount field, converted with MWORD2Long and divided
                // by marketScale.
                timeSharingItem.Volume = WelbeVel.Base.DataConvert.MWORD2Long(item.Amount)/ marketScale;
                timeSharingItem.AveragePrice = (decimal)item.AveragePrice;
                timeSharingItem.NewPrice = (decimal)item.NewPrice;
                if (trendDataMask[0] == '1')
                {
                    timeSharingItem.Position = item.Inventory;
                }
                response.HistoryTimeSharingDatas.Add(timeSharingItem);
            }
            response.LastPrice = (decimal)rsp.LastPrice;
            response.Interval = (int)rsp.Interval;
            response.Date = rsp.Date;
            // Skipped for replies without trade times, where TradeTimes was not built.
            if (rsp.TradeTimeNumb != 0)
            {
                foreach (WelbeVel.DAL.BRIVIFEN.Entity.TradeTime item in rsp.TradeTimes)
                {

                    WelbeVel.DAL.Entity.QueryHistoryTimeSharingTradeTime timeSharingItem = new WelbeVel.DAL.Entity.QueryHistoryTimeSharingTradeTime();
                    timeSharingItem.mOpen = item.mOpen;
                    timeSharingItem.mEnd = item.mEnd;
                    response.TradeTimes.Add(timeSharingItem);
                }
            }
            // CurrentValueCount is only read from bit-compressed replies.
            response.TotalValueCount = rsp.CurrentValueCount;
            return response;
        }

        /// <summary>
        /// Sends a 5000 stock-list request as a multi-part exchange and returns nothing;
        /// TcpMutlPartRequest is handed msgMethod for the replies, and requestId is placed on the
        /// message.
        /// </summary>
        public void QueryStockNameLst(WelbeVel.DAL.Entity.QueryStockNameRequest request, byte requestId, System.Action<object> msgMethod, string serviceKey = "")
        {
            WelbeVel.DAL.BRIVIFEN.Entity.Tcp5000Request request5000 = new WelbeVel.DAL.BRIVIFEN.Entity.Tcp5000Request();
            request5000 = WelbeVel.Base.Mapper.Map<WelbeVel.DAL.Entity.QueryStockNameRequest, WelbeVel.DAL.BRIVIFEN.Entity.Tcp5000Request>(request);

            var _request = new TcpSocketMsg();
            _request.IsSubscribe = false;
            _request.ServiceId = (short)5000;
            _request.RequestId = requestId;
            // This request sets IsZipCompress; the parser checks the same flag on the reply before
            // decompressing.
            _request.MsgAttrs = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.MsgAttrToShort(new WelbeVel.DAL.BRIVIFEN.Common.MsgAttrModel()
            {

                IsZipCompress = true
            });
            _request.RequestContent = ConvertRequest5000ToBytes(request5000);
            _request.RequestObject = request5000;
            if (WelbeVel.Base.Log.Logger.IsDebugEnabled)
                WelbeVel.Base.Log.Logger.Debug("request 5000（市场码表）: {0}", request.Obj2String());
            WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpMutlPartRequest(_request, msgMethod, WelbeVel.Model.ServiceTypeEnum.ProductDataService, serviceKey);
        }

        /// <summary>
        /// Six fields from the mapped 5000 request, appended in wire order.
        /// </summary>
        private byte[] ConvertRequest5000ToBytes(WelbeVel.DAL.BRIVIFEN.Entity.Tcp5000Request request)
        {
            System.Collections.Generic.List<byte> bytes = new System.Collections.Generic.List<byte>();
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.MarketScope));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.SortFieldId));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.SortType));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.StartSeq));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.RowCount));
            bytes.AddRange(WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.ValueToBytes(request.BlockLabel));
            return bytes.ToArray();
        }

        /// <summary>
        /// Parses one 5000 reply: three short header fields, then items holding only StockLabel.
        /// Returns null for a null or empty message, and also when parsing throws, after logging
        /// the exception.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryStockNameResponse ConvertTcpSocketMsgToQueryStockNameResponse(TcpSocketMsg msg)
        {
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                try
                {
                    WelbeVel.DAL.Entity.QueryStockNameResponse response = new WelbeVel.DAL.Entity.QueryStockNameResponse();
                    var offset = 0;
                    var attr = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
                    if (attr.IsZipCompress)
                    {
                        msg.ResponseContent = WelbeVel.Base.Archive.GZipCompressHelper.Decompress(msg.ResponseContent);
                    }
                    response.MarketScope = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                    response.TotalRowCount = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                    response.PackageID = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                    System.Collections.Generic.List<string> propertys = new System.Collections.Generic.List<string>()
                {
                     "StockLabel",


                };
                    var stringLKeys = propertys.ToArray();
                    // The reply's IsIntDataCount attribute is forwarded to BToListObject.
                    response.StockNameLst = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.BToListObject<WelbeVel.DAL.Entity.QueryStockNameItem>(stringLKeys, msg.ResponseContent, ref offset, attr.IsIntDataCount);
                    // ItemCount counts the items in this reply; TotalRowCount is the server's
                    // total.
                    response.ItemCount = (short)response.StockNameLst.Count;
                    return response;
                }
                catch (System.Exception ex)
                {
                    WelbeVel.Base.Log.Logger.Error("接口返回解析异常", ex);
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Requests service 3320 with the stock label and data position. A non-empty reply is
        /// parsed by the 3320 converters; otherwise a response with an empty
        /// BeforeOpeningPriceDatas list is returned.
        /// </summary>
        public WelbeVel.DAL.Entity.QueryBeforeOpeningPriceDataResponse QueryBeforeOpeningPriceData(WelbeVel.DAL.Entity.QueryBeforeOpeningPriceDataRequest request, string serviceKey = "")
        {
            WelbeVel.DAL.Entity.QueryBeforeOpeningPriceDataResponse response = new WelbeVel.DAL.Entity.QueryBeforeOpeningPriceDataResponse();
            response.BeforeOpeningPriceDatas = new System.Collections.Generic.List<WelbeVel.DAL.Entity.BeforeOpeningPriceDataItem>();
            var _request = new TcpSocketMsg();
            _request.IsSubscribe = false;
            _request.ServiceId = (short)3320;
            _request.MsgAttrs = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketHelper.MsgAttrToShort(new WelbeVel.DAL.BRIVIFEN.Common.MsgAttrModel());
            _request.RequestContent = ConvertQueryBeforeOpeningPriceDataRequestToBytes(request);
            _request.RequestObject = request;
            if (WelbeVel.Base.Log.Logger.IsDebugEnabled)
                WelbeVel.Base.Log.Logger.Debug("request 3320（集合竞价）: code:{0}, pos:{1}", request.StockLabel, request.DataPosition);
            var _response = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(_request, (short)3320, WelbeVel.Model.ServiceTypeEnum.ProductDataService, serviceKey);
            if (_response != null && _response.ResponseContent != null && _response.ResponseContent.Length > 0)
            {
                var rsp = ConvertTcpSocketMsgToTcp3320Response(_response);
                response = ConvertTcp3320ResponseToQueryBeforeOpeningPriceDataResponse(rsp);
            }
            return response;
        }
    }
}
