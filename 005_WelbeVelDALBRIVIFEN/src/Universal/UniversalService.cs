/*
 * Sends market-data requests and subscriptions over the shared TcpSocketManager and decodes their
 * binary replies. It covers five service ids: 5990 for stock lists, 5978 for live quote
 * subscriptions, 5939 for static data and 2970 for time-division trades. Each query builds a
 * TcpSocketMsg and serializes the request body in field order. It then sends the message under
 * ServiceTypeEnum.STKey and parses ResponseContent with a running offset. For the list and
 * subscription replies, a 32-bit FieldAttn mask decides which column names go to
 * TcpSocketHelper.BToListObject, so the list of names must match what the server wrote.
 * Subscriptions return a byte? that UnSubscribe5978 later takes to cancel them.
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
    public partial class UniversalService : DALServiceBase, DAL.Universal.IUniversal
    {
        #region 有序集或随机集

        /// <summary>
        /// Queries the 5990 stock list. The result always carries a RequestStatus, and a null
        /// socket reply becomes NetworkError rather than a null result.
        /// </summary>
        public QueryStockSHSZLstResponse QueryStockSHSZLst(QueryStockSHSZLstRequest request, string serviceKey = "", int waitOut = 0)
        {
            QueryStockSHSZLstResponse returnData = new QueryStockSHSZLstResponse();

            var req_tcp5990 = new Tcp5990Request();
            // Mapper.Map replaces the empty request built above, so every wire field comes from
            // the mapped QueryStockSHSZLstRequest.
            req_tcp5990 = Mapper.Map<QueryStockSHSZLstRequest, Tcp5990Request>(request);


            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 5990,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel() { IsBrivifenBitCompress = true }),
                RequestContent = ConvertRequest5990ToBytes(req_tcp5990),
                RequestObject = req_tcp5990
            };
            if (Logger.IsDebugEnabled)
            {
                // The guard keeps Obj2String from serializing the request when debug logging is
                // off.
                Logger.Debug("request 5990（列表）:{0}", request.Obj2String());
            }

            // waitOut is passed through unchanged, and 5990 is given both in the message and as
            // the call's id.
            var rsp = TcpSocketManager.Instance.TcpRequest(tcpMsg, 5990, ServiceTypeEnum.STKey, serviceKey, waitOut);
            if (rsp == null)
            {
                returnData.RequestStatus = RequestStatusEnum.NetworkError;
            }
            else
            {
                // A reply with empty content still counts as answered. The list is set to null,
                // but the status from the socket reply is kept.
                if (rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
                {
                    var tcpResponse = ConvertTcpSocketMsgToTcp5990Response(rsp);
                    // The mapped response replaces returnData, so RequestStatus must be assigned
                    // after this line or it would be lost.
                    returnData = Mapper.Map<Tcp5990Response, QueryStockSHSZLstResponse>(tcpResponse);
                }
                else
                {
                    returnData.StockSHSZLst = null;
                }
                returnData.RequestStatus = rsp.RequestStatus;
            }
            return returnData;
        }

        /// <summary>
        /// Serializes a 5990 request. MarketScope and FieldAttn are always written first, and
        /// RequestType then picks the tail. For example, type 0 appends sort field, sort type,
        /// start and row count, and type 1 appends only the code list.
        /// </summary>
        private byte[] ConvertRequest5990ToBytes(Tcp5990Request request)
        {
            var list = new List<byte>();
            list.AddRange(TcpSocketHelper.ValueToBytes(request.MarketScope));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.FieldAttn));
            switch (request.RequestType)
            {
                case 0:
                    {
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));//查询的列（0表示按
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));//0无序 1升序 2降序
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
                        break;
                    }
                case 1:
                    {
                        // Cases 1 and 5 write the same body: only StockCodeLst after the header.
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StockCodeLst));//code 打包 只支持windows
                        break;
                    }
                case 2:
                    {
                        // Type 2 pages by StartSeq and RowCount but sends HKAMType instead of sort
                        // fields.
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.HKAMType));

                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
                        break;
                    }
                case 3:
                    {
                        // Type 3 is type 0's sort-and-page tail with MultiMarketType written in
                        // front of it.
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.MultiMarketType));

                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));//查询的列（0表示按
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));//0无序 1升序 2降序
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
                        break;
                    }
                case 4:
                    {
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));//查询的列（0表示按
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));//0无序 1升序 2降序
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));

                        // For type 4 the BlockCode comes after the paging fields, not before them,
                        // so its position in the byte stream differs from MultiMarketType in type
                        // 3.
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.BlockCode));
                        break;
                    }
                case 5:
                    {
                        list.AddRange(TcpSocketHelper.ValueToBytes(request.StockCodeLst));
                        break;
                    }
                default:
                    // An unknown RequestType sends only the MarketScope and FieldAttn header.
                    break;
            }
            return list.ToArray();
        }

        /// <summary>
        /// Decodes a 5990 reply. It reads a header of short MarketScope, int FieldAttn and short
        /// TotalRowCount, advancing offset, then builds the ordered column list that BToListObject
        /// reads each row with.
        /// </summary>
        private Tcp5990Response ConvertTcpSocketMsgToTcp5990Response(TcpSocketMsg msg)
        {
            var src = msg.ResponseContent;
            Tcp5990Response returnData = new Tcp5990Response();

            int offset = 0;

            // The attribute flags come from the reply's MsgAttrs, and their IsIntDataCount is
            // handed to BToListObject.
            var msgAttrModel = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);

            returnData.MarketScope = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            returnData.FieldAttn = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
            returnData.TotalRowCount = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            // The mask becomes a 32-character, most-significant-bit-first string, so index 31 is
            // bit 0. For example, FieldAttn = 3 gives "...0011", where indices 31 and 30 are '1'.
            // That adds VolUnit, Volume and InnerVol after the base columns.
            string fieldAttn1 = Convert.ToString(returnData.FieldAttn, 2).PadLeft(32, '0');


            //===============================以下是 MD_MarketEnum 指定市场=================================

            //股票标签||股票名称||价格小数位||种类||昨收||今开||最新价||最高价||最低价||成交金额
            var lstmean = new List<string> { "StockLabel", "StockName", "PriceDigit", "StockType", "LastClosePrice", "OpenPrice", "NewPrice", "HighPrice", "LowPrice", "Amount" };

            // For these six MarketScope values an IndexConstituentStockId column follows Amount,
            // ahead of every flag-driven column.
            if (returnData.MarketScope == 105 || returnData.MarketScope == 113
                || returnData.MarketScope == 114 || returnData.MarketScope == 115 || returnData.MarketScope == 116 || returnData.MarketScope == 117)
                lstmean.Add("IndexConstituentStockId"); //指数成分股数目

            // The checks run from index 31 down to index 1, so names are appended in ascending bit
            // order. Moving a line changes the sequence passed to BToListObject.
            if (fieldAttn1[31] == '1') lstmean.AddRange(new List<string> { "VolUnit", "Volume" }); //成交单位||成交量
            if (fieldAttn1[30] == '1') lstmean.Add("InnerVol"); //内盘
            if (fieldAttn1[29] == '1') lstmean.Add("NewTickVol");//现量
            if (fieldAttn1[28] == '1') lstmean.Add("VolPercentage");//量比
            if (fieldAttn1[27] == '1') lstmean.Add("TurnoverRate");//换手率
            if (fieldAttn1[26] == '1') lstmean.Add("RaisingSpeed");//涨速
            if (fieldAttn1[25] == '1') lstmean.Add("EntrustPercentage");//委比
            if (fieldAttn1[24] == '1') lstmean.Add("AnnouncementCount");//公告总数
            if (fieldAttn1[23] == '1') lstmean.AddRange(new List<string> { "PE", "PB" });//市盈率||市
            if (fieldAttn1[22] == '1') lstmean.AddRange(new List<string> { "Sell1", "Buy1" });//卖一||买一

            // One flag can add several columns. Here a single bit adds five consecutive names.
            if (fieldAttn1[21] == '1') lstmean.AddRange(new List<string> { "Rose7Day", "Turnover7Day", "Rose30Day", "Turnover30Day", "ThisYearRoseRate" });
            if (fieldAttn1[20] == '1') lstmean.AddRange(new List<string> { "DDXToDay", "DDYToDay", "DDZToDay", "DDX60Day", "DDY60Day", "DDX10DayRedDayCount", "DDX10DayContinuousRedDayCount" });//今日DDX||今日DDY||今日DDZ||60日DDX||60日DDY||10日DDX红色||10日DDX连续红
            if (fieldAttn1[19] == '1') lstmean.AddRange(new List<string> { "FundsFlowInToday", "FundsFlowOutToday", "FundsFlowIn5Day", "FundsFlowOut5Day", "FundsAmount5Day", "FundsFlowIn30Day", "FundsFlowOut30Day", "FundsAmount30Day" });//今日流入||今日流出||5日流入||5日流出||5日资金||30日流入||30日流出||30日资金
            if (fieldAttn1[18] == '1') lstmean.AddRange(new List<string> { "LastPosition", "LastSettlementPrice", "Position", "SettlePrice" });//昨持仓||昨结算价||持仓||结算价
            if (fieldAttn1[17] == '1') lstmean.AddRange(new List<string> { "InstitutionalBuyTick", "InstitutionalSellTick", "InstitutionalBoughtTick", "InstitutionalSelledTick", "InstitutionalBoughtVol", "InstitutionalSelledVol" });//主力买单数||主力卖单数||主力买入笔数||主力卖 出笔数||主力买入量||主力卖出量
            if (fieldAttn1[16] == '1') lstmean.AddRange(new List<string> { "FlagMarginTrading" });//是否支持融资融券
            if (fieldAttn1[15] == '1') lstmean.AddRange(new List<string> { "FlagAdviser" });//是否投资顾问添加
            if (fieldAttn1[14] == '1') lstmean.AddRange(new List<string> { "FlagStock" });
            if (fieldAttn1[13] == '1') lstmean.AddRange(new List<string> { "RisingCount", "DownCount", "FlatCount" });//		上涨家数||下跌家数||平盘家数
            if (fieldAttn1[12] == '1') lstmean.AddRange(new List<string> { "CirculationValue", "TotalValue" });//流通市值||总市值
            if (fieldAttn1[11] == '1') lstmean.AddRange(new List<string> { "RisingMaxStockLabel", "RisingMaxStockName", "RisingMaxStockPriceDigit", "RisingMaxStockNewPrice", "RisingMaxStockRose" });//	领涨股标签||领涨股名称||领涨股价格小数位||领涨股价涨幅
            if (fieldAttn1[10] == '1') lstmean.AddRange(new List<string> { "DownMaxStockLabel", "DownMaxStockName", "DownMaxStockPriceDigit", "DownMaxStockNewPrice", "DownMaxStockRose" });//		领跌股标签||领跌股名称||领跌股价格小数位||领跌股价涨幅
            if (fieldAttn1[9] == '1') lstmean.AddRange(new List<string> { "CanUseDays", "CanGoBackDays", "TotalDays" });//		可用天数||可回退天数||总天数
            if (fieldAttn1[8] == '1') lstmean.AddRange(new List<string> { "BuyBackAveragePrice", "BuyBackLastClosePrice", "BuyBackBP" });//	回购均价||回购最新收盘价||回购生效价差
            if (fieldAttn1[7] == '1') lstmean.AddRange(new List<string> { "HKJJRP", "HKJJLowPrice", "HKJJUpPrice", "HKJJBSDirection", "HKJJBSVol" });//港股集合||集合竞价虚拟价格||集合竞价虚拟撮合上限价||集合竞价虚拟价格买卖方向||集合竞价虚拟成交量
            if (fieldAttn1[6] == '1') lstmean.AddRange(new List<string> { "FNReportDate", "FNRevenue", "FNRevenueYOY", "FNNetMargin", "FNNetMarginYOY", "FNGrossMarginRate", "FNROE", "FNTTM" });//财务报告时间||财 务营业收入||财务营业收入同比||财务净利润||财务净利润同比||财务毛利率||财务ROE||财务TTM
            if (fieldAttn1[5] == '1') lstmean.AddRange(new List<string> { "FNLastYearEPS" });//财务去年EPS
            if (fieldAttn1[4] == '1') lstmean.AddRange(new List<string> { "TransferMethod", "FCXX", "ZSSL" });// 正股关联相关信——临时方式 || 正股关联相关信”的附件 || 正股关联相关信至少持有正股数
            if (fieldAttn1[3] == '1') lstmean.AddRange(new List<string> { "BSRecordCount", "BSPrice", "BSVol" });//拆合股-记录数 || 拆合股-开始价格，单位厘 || 拆合股-转换股数，单位十万分之一股
            if (fieldAttn1[2] == '1') lstmean.AddRange(new List<string> { "ZQKZBJ" });
            // Index 0 is not checked in this list, so the top bit of FieldAttn adds no column to a
            // 5990 row.
            if (fieldAttn1[1] == '1') lstmean.AddRange(new List<string> { "TradingStatus", "ResumptionTag" });//交易状态 || 复牌标志


            var lst = lstmean.ToArray();
            // offset now points past the header, and the rows are read from there into
            // QueryStockSHSZItem using the names in lst.
            returnData.StockSHSZLst = TcpSocketHelper.BToListObject<QueryStockSHSZItem>(lst, msg.ResponseContent, ref offset, msgAttrModel.IsIntDataCount);

            return returnData;
        }
        #endregion

        #region 行情价位信息订阅
        /// <summary>
        /// 有序集或随机集 协议5978 查询单个证券的相关信息报价（单个证券最新成交信息）
        /// </summary>
        public byte? SubscribeStockSHSZLst(SubscribeStockSHSZLstRequest req, byte requestId, string vmGuid, Action<object> msgMethod, List<string> fields, string serviceKey = "")
        {
            // Builds a 5978 subscription with message type 6. The same mask, taken from the
            // requested field names, is used for both the first and the follow-up pushes.
            var req5978 = new Tcp5978Request
            {
                MsgType = 6,
                StockCode = req.StockCode
            };

            req5978.FieldAttnFirst = ConvertFieldsToFieldAttn(fields);

            req5978.FieldAttn = req5978.FieldAttnFirst;

            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = true,//需要订阅
                ServiceId = 5978,
                RequestId = requestId,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = Convert5978ToBytes(req5978),
                RequestObject = req5978
            };
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("subsribe 5978（列表）: {0}", req5978.Obj2String());
            }
            // The returned byte? is what UnSubscribe5978 accepts. msgMethod is handed to
            // TcpSubscribe with the message.
            var rsp = TcpSocketManager.Instance.TcpSubscribe(tcpMsg, msgMethod, ServiceTypeEnum.STKey, serviceKey);
            return rsp;
        }

        /// <summary>
        /// Subscribes with every bit of both masks set. Convert.ToInt32 of 32 ones is -1, so
        /// ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse adds every column group, including
        /// all five price levels.
        /// </summary>
        public byte? SubscribeStockSHSZLstFivePrice(SubscribeStockSHSZLstRequest req, byte requestId, string vmGuid, Action<object> msgMethod, string serviceKey = "")
        {
            var req5978 = new Tcp5978Request
            {
                MsgType = 6,
                FieldAttnFirst = Convert.ToInt32("11111111111111111111111111111111", 2),//    是 int 32 初次订阅的字段属性（左→右：0-31，共32位，用1代表开，0代表 关） 
                FieldAttn = Convert.ToInt32("11111111111111111111111111111111", 2),//	是 int 32 跟踪订阅的字段属性（左→右：0-31，共32位，用1代表开，0代表 关） 
                StockCode = req.StockCode
            };
            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = true,//需要订阅
                ServiceId = 5978,
                RequestId = requestId,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = Convert5978ToBytes(req5978),
                RequestObject = req5978
            };
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("subsribe 5978（五档）: code:{0}", string.Join(",", req5978.StockCode));
            }
            var rsp = TcpSocketManager.Instance.TcpSubscribe(tcpMsg, msgMethod, ServiceTypeEnum.STKey, serviceKey);
            return rsp;
        }

        /// <summary>
        /// ORs together the mask values for the field names found in SubscribeFieldAttnDic, and
        /// names not in it are skipped. A null or empty list gives the default mask. A non-empty
        /// list with no known names gives 0, not the default.
        /// </summary>
        private int ConvertFieldsToFieldAttn(List<string> fields)
        {
            int result = 0;
            if (fields != null && fields.Count > 0)
            {
                result = 0;
                foreach (var item in fields)
                {
                    if (SubscribeFieldAttnDic.ContainsKey(item))
                    {
                        result = result | SubscribeFieldAttnDic[item];
                    }
                }
            }
            else
            {
                //去掉五档资讯
                result = Convert.ToInt32("11111110000011111111111111111111", 2);
            }

            return result;
        }

        /// <summary>
        /// The wire layout is one MsgType byte, then the first-push mask, the follow-up mask and
        /// the stock code, in that order.
        /// </summary>
        private byte[] Convert5978ToBytes(Tcp5978Request request)
        {
            List<byte> list = new List<byte>();
            list.Add(TcpSocketHelper.ValueToByte(request.MsgType, 0));//是 int 8 消息类型（0 用户登陆 含新闻 及板块 ） 

            list.AddRange(TcpSocketHelper.ValueToBytes(request.FieldAttnFirst));//    是 int 32 初次订阅的字段属性（左→右：0-31，共32位，用1代表开，0代表 关） 
            list.AddRange(TcpSocketHelper.ValueToBytes(request.FieldAttn));//	是 int 32 跟踪订阅的字段属性（左→右：0-31，共32位，用1代表开，0代表 关） 
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StockCode));// 订阅的证券代码（该证券五档行情）
            return list.ToArray();
        }

        /// <summary>
        /// Parses a pushed 5978 message and returns null when the message or its content is null or
        /// empty. Unlike 5990, the header has no MarketScope: it is an int FieldAttn followed by a
        /// short TotalRowCount.
        /// </summary>
        public SubscribeStockSHSZLstResponse ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse(TcpSocketMsg msg)
        {
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                var src = msg.ResponseContent;
                var returnData = new SubscribeStockSHSZLstResponse();

                int offset = 0;
                var msgAttrModel = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
                returnData.FieldAttn = TcpSocketHelper.BToInt(msg.ResponseContent, ref offset);
                returnData.TotalRowCount = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
                string fieldAttn1 = Convert.ToString(returnData.FieldAttn, 2).PadLeft(32, '0');

                //股票标签
                var lstmean = new List<string> { "StockLabel" };

                // Same bit order as the 5990 parser (index 31 is bit 0), but with this service's
                // own column meanings, so the two lists cannot be shared.
                if (fieldAttn1[31] == '1') lstmean.Add("StockName");//股票名称
                if (fieldAttn1[30] == '1') lstmean.AddRange(new List<string> { "StockType", "PriceDigit" });//种类||股票价格小数位数
                if (fieldAttn1[29] == '1') lstmean.Add("VolUnit");//成交单位
                if (fieldAttn1[28] == '1') lstmean.Add("FloatIssued");//流通股本
                if (fieldAttn1[27] == '1') lstmean.Add("TotalIssued");//总股本
                if (fieldAttn1[26] == '1') lstmean.Add("LastClosePrice");//昨收价
                if (fieldAttn1[25] == '1') lstmean.AddRange(new List<string> { "AdvStopPrice", "DecStopPrice" });//上限价||下限价
                if (fieldAttn1[24] == '1') lstmean.Add("LastSettlementPrice");//昨结算价
                if (fieldAttn1[23] == '1') lstmean.Add("AfterHoursVolOrLastPosition");//盘后量或昨天持仓【B股或期货类：AfterHoursVol盘后量]【期货类：LastPosition昨天持仓】
                if (fieldAttn1[22] == '1') lstmean.Add("DynamicDataTime");//动态数据行情时 间，如“111533067”表示 “11:15:33.067”最新 成交时间 
                if (fieldAttn1[21] == '1') lstmean.Add("OpenPrice");//今开价
                if (fieldAttn1[20] == '1') lstmean.AddRange(new List<string> { "HighPrice", "LowPrice" });//最高价||最低价
                if (fieldAttn1[19] == '1') lstmean.Add("NewPrice");//最新价
                if (fieldAttn1[18] == '1') lstmean.Add("AveragePrice");//均价（期货，外汇）
                if (fieldAttn1[17] == '1') lstmean.Add("Volume");//成交数量
                if (fieldAttn1[16] == '1') lstmean.Add("NewTickVol");//现量
                if (fieldAttn1[15] == '1') lstmean.Add("Amount");//总额
                if (fieldAttn1[14] == '1') lstmean.Add("InnerVol");//内盘
                if (fieldAttn1[13] == '1') lstmean.Add("AfterHoursPriceOrPosition");//盘后价或持仓【B股或期货指数：AfterHoursPrice盘后价】【期货：Position持仓】
                if (fieldAttn1[12] == '1') lstmean.Add("SettlePrice");//结算价
                // Indices 11 down to 7 each add one price level of four columns, in sell price,
                // buy price, sell volume, buy volume order.
                if (fieldAttn1[11] == '1') lstmean.AddRange(new List<string> { "SellPrice1", "BuyPrice1", "SellVol1", "BuyVol1" });//卖价1||买价1|| 卖量1||买量1
                if (fieldAttn1[10] == '1') lstmean.AddRange(new List<string> { "SellPrice2", "BuyPrice2", "SellVol2", "BuyVol2" });//卖价2||买价2|| 卖量2||买量2
                if (fieldAttn1[9] == '1') lstmean.AddRange(new List<string> { "SellPrice3", "BuyPrice3", "SellVol3", "BuyVol3" });//卖价3||买价3|| 卖量3||买量3
                if (fieldAttn1[8] == '1') lstmean.AddRange(new List<string> { "SellPrice4", "BuyPrice4", "SellVol4", "BuyVol4" });//卖价4||买价4|| 卖量4||买量4
                if (fieldAttn1[7] == '1') lstmean.AddRange(new List<string> { "SellPrice5", "BuyPrice5", "SellVol5", "BuyVol5" });//卖价5||买价5|| 卖量5||买量5
                if (fieldAttn1[6] == '1') lstmean.AddRange(new List<string> { "VolPercentage" });//量比
                if (fieldAttn1[5] == '1') lstmean.AddRange(new List<string> { "RaisingSpeed" });//涨速
                if (fieldAttn1[4] == '1') lstmean.AddRange(new List<string> { "TurnoverRate" });//换手率
                if (fieldAttn1[3] == '1') lstmean.AddRange(new List<string> { "Amplitude" });//振幅
                if (fieldAttn1[2] == '1') lstmean.AddRange(new List<string> { "ThisYearRoseRate", "Rose30Day", "Rose7Day" });//今年以来的涨幅||30日内涨幅||7日内涨幅
                if (fieldAttn1[1] == '1') lstmean.Add("FlagMarginTrading");//是否支持融资融券
                // Unlike the 5990 parser, index 0 is used here, so all 32 bits of the mask can add
                // columns.
                if (fieldAttn1[0] == '1') lstmean.Add("InformationLandminesTime");//1 1#2 3456#5 56#9#2 # 使用“#”号分隔信息地雷和时间，如上“1”表示“存在除利空和预亏以外的地雷”，“1#2”表示“存在除利空和预亏以外的地雷、存在预亏地雷”， 2 “1#2#3456”表示“存在除利空和预亏以外的地雷、存在预亏地雷、受3，4，5，6号地雷影响”，“1#2#3456#5”表示“存在除利空和预亏以 外的地雷、存在预亏地雷、受3，4，5，6号地雷影响、存在5号地雷”， 5 “1#2#3456#5 56”表示“存在除利空和预亏以外的地雷、存在预亏地雷、受3，4，5，6号地雷影响、存在5号地雷、受5，6号地雷 影响”，“1#2#3456#5 56#9” 表示“存在除利空和预亏以外的地雷、存在预亏地雷、受3，4，5，6号地雷影响、存在5号地雷、受5，6号地雷影响、存在9 号地雷”，“ 1#2#3456#5 56#9#2 #20120320110019”表示“存在除利空和预亏以外的地雷、存在预亏地雷、受3，4，5，6号地雷影响、 存在5号地雷、受5，6号地雷影响、存在9号地雷、受1，2号地雷影响、信息地雷更新时间 20120320110019”

                var lst = lstmean.ToArray();
                returnData.SubscribeStockSHSZLst = TcpSocketHelper.BToListObject<SubscribeStockSHSZLstItem>(lst, msg.ResponseContent, ref offset, msgAttrModel.IsIntDataCount);
                return returnData;
            }
            return null;
        }

        /// <summary>
        /// Cancels a 5978 subscription by request id. A null id returns false without sending
        /// anything, and otherwise the result of TcpUnSubscribe is returned.
        /// </summary>
        public bool UnSubscribe5978(byte? requestId, string serviceKey = "")
        {
            if (requestId == null)
            {
                return false;
            }

            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = true,//需要订阅
                ServiceId = 5978,
                RequestId = (byte)requestId,
                MsgAttrs = 0,
                RequestContent = new[] { TcpSocketHelper.ValueToByte(4, 0) },//取消订阅数据体
            };
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("主动取消订阅（{0}:{1}）", 5978, requestId);
            }

            var rsp = TcpSocketManager.Instance.TcpUnSubscribe(tcpMsg, ServiceTypeEnum.STKey, serviceKey);

            return rsp;


        }

        /// <summary>
        /// Calls TcpSocketManager.ReSubscribe with no service id or key, so which subscriptions it
        /// resends is decided inside the manager, not here.
        /// </summary>
        public void ReSubscribe5978()
        {
            TcpSocketManager.Instance.ReSubscribe();
        }
        #endregion

        #region 静态数据查询

        /// <summary>
        /// Fetches static data for one stock label over 5939. It returns null when there is no
        /// reply or the content is empty, so callers must null-check; there is no status field as
        /// in the list query.
        /// </summary>
        public QueryStockStaticDataResponse QueryStockStaticData(string stockLabel, string serviceKey = "", int waitOut = 0)
        {
            QueryStockStaticDataResponse returnData = new QueryStockStaticDataResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 5939,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = TcpSocketHelper.ValueToBytes(stockLabel),
                RequestObject = stockLabel
            };
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 5939（静态数据）: code:{0}", stockLabel);
            }
            var rsp = TcpSocketManager.Instance.TcpRequest(tcpMsg, 5939, ServiceTypeEnum.STKey, serviceKey, waitOut);


            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                var tcpResponse = ConvertTcpSocketMsgToTcp5939Response(rsp);


                returnData = ConvertTcp5939ResponseToQueryStockStaticDataResponse(tcpResponse);
            }
            else
            {
                returnData = null;
            }
            return returnData;
        }

        /// <summary>
        /// Decodes a 5939 reply as one object from a fixed list of 23 names. There is no header and
        /// no mask, so every reply is read with the same column order.
        /// </summary>
        private Tcp5939Response ConvertTcpSocketMsgToTcp5939Response(TcpSocketMsg msg)
        {
            var src = msg.ResponseContent;
            Tcp5939Response returnData = new Tcp5939Response();

            int offset = 0;


            var lstmean = new List<string> { "StockLabel", "StockName", "StockType", "PriceDigit",
                "VolUnit", "LastClosePrice", "AdvStopPrice","DecStopPrice", "FloatIssued", "TotalIssued",
                "FlagMarginTrading", "TradeVolUnit","ZQKZFL","ZQBJ","AHPremiumRate","AHStockLabel",
                "DealerNumber", "TransferMethod","ZQKZBJ","DelayMinutes","Nationality", "Currency", "TradingStatus"};

            var lst = lstmean.ToArray();
            // BToObject's result replaces the empty Tcp5939Response created above.
            returnData = TcpSocketHelper.BToObject<Tcp5939Response>(lst, msg.ResponseContent, ref offset);

            return returnData;
        }

        /// <summary>
        /// A null input gives an empty response object instead of null.
        /// </summary>
        private QueryStockStaticDataResponse ConvertTcp5939ResponseToQueryStockStaticDataResponse(Tcp5939Response rsp)
        {
            QueryStockStaticDataResponse returnData = new QueryStockStaticDataResponse();

            if (rsp != null)
            {
                returnData = Mapper.Map<Tcp5939Response, QueryStockStaticDataResponse>(rsp);
                // After mapping, FloatIssued and TotalIssued are overwritten through
                // DataConvert.MWORD2Long, so the mapper's values for these two fields are not
                // used.
                returnData.FloatIssued = DataConvert.MWORD2Long(rsp.FloatIssued);
                returnData.TotalIssued = DataConvert.MWORD2Long(rsp.TotalIssued);
            }

            return returnData;
        }
        #endregion

        #region 分时成交查询

        /// <summary>
        /// Queries 2970 time-division trades with waitOut fixed at 0. With no reply or empty
        /// content it returns a default response, so a network failure and an empty result look the
        /// same to callers.
        /// </summary>
        public QueryTimeDivisionTransactionResponse QueryTimeDivisionTransaction(QueryTimeDivisionTransactionRequest request, string serviceKey = "")
        {
            QueryTimeDivisionTransactionResponse returnData = new QueryTimeDivisionTransactionResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg()
            {
                IsSubscribe = false,
                ServiceId = 2970,
                MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel()),
                RequestContent = ConvertRequest2970ToBytes(request),
                RequestObject = request
            };
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2970（分时成交）: code:{0} start:{1}, count:{2}", request.StockLabel, request.StartRow, request.RowCount);
            }
            var rsp = TcpSocketManager.Instance.TcpRequest(tcpMsg, 2970, ServiceTypeEnum.STKey, serviceKey, 0);


            if (rsp != null && rsp.ResponseContent != null && rsp.ResponseContent.Length > 0)
            {
                // Parsing goes through ConvertTcpSocketMsgToQueryTimeDivisionTransactionResponse,
                // which replaces the default response.
                returnData = ConvertTcpSocketMsgToQueryTimeDivisionTransactionResponse(rsp);
            }

            return returnData;
        }

        /// <summary>
        /// Writes the stock label, start row and row count in that order, matching the values
        /// logged for the request.
        /// </summary>
        private byte[] ConvertRequest2970ToBytes(QueryTimeDivisionTransactionRequest request)
        {
            List<byte> list = new List<byte>();
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
            return list.ToArray();
        }
        #endregion
    }
}
