/*
 * Requests futures data over two TCP services and decodes their binary replies. GetClassification
 * sends service 2981 with no body and walks the reply into ClassificationItems. GetFutureListData
 * encodes a QueryFutureListRequest with FutureListRequestToBytes, sends service 3401 and decodes
 * the reply with TcpSocketMsgToFutureListResponse. The fields that decoder reads depend on
 * attribute bits in the reply header. Both public methods go through the shared TcpSocketManager
 * instance and return null when the reply is null or has an empty body.
 */
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Future;
using WelbeVel.DAL.Fund;
using WelbeVel.DAL.Future;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.Future;
using WelbeVel.Model;
using WelbeVel.Base;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Future
{
    using Log = WelbeVel.Base.Log;
    public class FutureService : DALServiceBase, WelbeVel.DAL.Future.IFuture
    {
        #region 商品期货分类请求 

        public QueryClassificationResponse GetClassification(string serviceKey = "")
        {
            // This object is discarded: it is replaced either by the parsed result or by null.
            QueryClassificationResponse responseClassification = new QueryClassificationResponse();
            responseClassification.ClassificationItems = new List<ClassificationItem>();
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            msg.ServiceId = 2981;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // The 2981 request carries no body.
            msg.RequestContent = null;

            TcpSocketMsg rspMsg = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.TcpStp, serviceKey);
            // The debug line is written after the request returns, and only when debug logging is
            // enabled.
            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug("request 2981（商品分类）");

            if (rspMsg != null && rspMsg.ResponseContent != null && rspMsg.ResponseContent.Length > 0)
            {
                responseClassification = this.TcpSocketMsgToClassificationResponse(rspMsg);

            }
            else
            {
                // An empty or missing reply yields null rather than an empty response, so callers
                // must check for null.
                responseClassification = null;
            }

            return responseClassification;


        }

        /// <summary>
        ///  转成分类请求的信息体
        /// </summary>
        /// <param name="msg">2981回包传进来的TcpSocketMsg</param>
        /// <returns>转换类后的结果</returns>
        private QueryClassificationResponse TcpSocketMsgToClassificationResponse(TcpSocketMsg msg)
        {
            #region A，TCP+信息体，以下信息
            //char ReturnNumber[2]; //返回的类数量, LuEndian
            //char Class_ClassName[n, ] = varchar; //第i类的名称，n个类，以0字节结束
            //char Class_DisplayUsage = uc; //第i类的用途（0-交易导航，1-行情导航，2-其它，参考相应文档定义）
            //char Class_Variety = uc; //第i类与对应合约明细的品种对应关系（
            //参考相应文档定义）
            //char Class_Character = uc; //4-交易，8-挂牌，2-K线，专属市场有效。
            //char Class_NoteVariety= uc; //备用
            //char NumberOrId[2]; //第一个字节为代码数量（ListRange& 2==0）,或者合约明细ID（ ListRange& 2==2），专属市场为0x00
            #endregion
            QueryClassificationResponse responseClassification = new QueryClassificationResponse();
            responseClassification.ClassificationItems = new List<ClassificationItem>();
            int offset = 0;
            // The leading short is kept as NoteNumber but does not bound the loop; items are read
            // until the offset reaches the end of the buffer.
            responseClassification.NoteNumber = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            try
            {
                // Each item is a zero-terminated name followed by four one-byte fields and an
                // unsigned short, read in that order.
                while (offset < msg.ResponseContent.Length)
                {
                    ClassificationItem classificationItem = new ClassificationItem();
                    classificationItem.ClassName = TcpSocketHelper.BToString(msg.ResponseContent, ref offset);
                    classificationItem.DisplayUsage = TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
                    classificationItem.Variety = TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
                    classificationItem.Character = TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
                    classificationItem.NoteVariety = TcpSocketHelper.BToChar(msg.ResponseContent, ref offset);
                    classificationItem.NumberOrId = TcpSocketHelper.BToUShort(msg.ResponseContent, ref offset);
                    responseClassification.ClassificationItems.Add(classificationItem);
                }
            }
            catch (Exception ex)
            {
                // Any exception from the helpers is logged, and the items decoded before it are
                // still returned.
                Log.Logger.Error("2981 商品期货异常{0}", ex);
            }

            return responseClassification;

        }
        #endregion

        #region 期货分类请求
        public QueryFutureListResponse GetFutureListData(QueryFutureListRequest request, string serviceKey = "")
        {
            QueryFutureListResponse responseFutureList = new QueryFutureListResponse();
            responseFutureList.QueryFutureListItems = new List<QueryFutureListItem>();
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            msg.ServiceId = 3401;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            msg.RequestContent = this.FutureListRequestToBytes(request);

            TcpSocketMsg rspMsg = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.TcpStp, serviceKey);

            // The request is written out through Obj2String only at debug level, after the call
            // has completed.
            if (Log.Logger.IsDebugEnabled)
                Log.Logger.Debug("request 3401（期货列表）:{0}", request.Obj2String());


            if (rspMsg != null && rspMsg.ResponseContent != null && rspMsg.ResponseContent.Length > 0)
            {
                responseFutureList = this.TcpSocketMsgToFutureListResponse(rspMsg);

            }
            else
            {
                // As with 2981, a missing or empty reply becomes null.
                responseFutureList = null;
            }


            return responseFutureList;


        }

        private byte[] FutureListRequestToBytes(QueryFutureListRequest request)
        {
            // RankingMode is normalised in place on the caller's own request object: 0 stays 0 and
            // any other value, such as 5 or -1, becomes 1.
            if (request.RankingMode == 0)
            {
                request.RankingMode = 0;
            }
            else
            {
                request.RankingMode = 1;
            }

            List<byte> msgBytes = new List<byte>();
            // ListRange and FieldAttribute always lead the body, and ListRange then selects the
            // rest of the layout.
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.ListRange));
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.FieldAttribute));

            switch (request.ListRange)
            {
                // ListRange 1 sends only the stock labels after the two leading values.
                case 1:
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabels));
                    break;
                // ListRange 2 sends ranking field, mode, serial and requested count, followed by
                // FutureLabel.
                case 2:
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RankingField));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RankingMode));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.Serial));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RequestNumber));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.FutureLabel));
                    break;
                // Any other ListRange sends the same four ranking values as case 2 but without
                // FutureLabel.
                default:
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RankingField));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RankingMode));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.Serial));
                    msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RequestNumber));
                    break;
            }


            return msgBytes.ToArray();
        }

        /// <summary>
        /// 转换为期货请求的信息体
        /// </summary>
        /// <param name="msg">3401回包传进来的TcpSocketMsg</param>
        /// <returns>转换类后的结果</returns>
        private QueryFutureListResponse TcpSocketMsgToFutureListResponse(TcpSocketMsg msg)
        {
            #region A，TCP+信息体，以下信息
            //char ListRange[2]; //类型，取值参考相应文档.LittleEndian
            //char ListAttribute[2]; //返回结果属性(参考相应文档定义)（不分字段时，为0） LittleEndian
            //char TotalCount[2]; //上市股票总数（注意与返回记录数不同）LittleEndian
            //2字节 StockCodeCount 代码数量(取HQ主推全部字段，返回结果属性0为0时) LittleEndian 这部分不抽取

            //大类+细分数据（参考相应文档）
            //返回字段顺序参考第一部分3.1.4小节中定义的字段顺序
            #endregion
            QueryFutureListResponse responseFutureList = new QueryFutureListResponse()
            {
                QueryFutureListItems = new List<QueryFutureListItem>()
            };

            // offset advances with each read, so the three header values must be read in this
            // order before the items.
            int offset = 0;

            responseFutureList.ListRange = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);
            // ListAttribute is read with BToLong and then used as a bitmask that selects optional
            // field groups.
            responseFutureList.ListAttribute = TcpSocketHelper.BToLong(msg.ResponseContent, ref offset);
            responseFutureList.TotalCount = TcpSocketHelper.BToShort(msg.ResponseContent, ref offset);

            // The mask becomes a binary string left-padded to 32 characters, so for a value that
            // fits in 32 bits index 31 is the lowest bit, 30 the next, and so on; a mask of 5 ends
            // in 101 and sets indexes 31 and 29.
            string listAttributeBite = Convert.ToString(responseFutureList.ListAttribute, 2).PadLeft(32, '0');

            //31 1 【内码如下内容】昨收、开、现、高、低、昨买一价、昨结算价、买一价、结算价
            //30 1【内码字段】额、量
            //29 1【内码字段】当日预增仓、上日预增仓（含义为预增仓，正数预增多，负数预增少）
            //27 0 小数位数、显示位数
            //26 0 前3昨收

            List<string> strResultFormat = new List<string>()
            {
                "StockLabel",
                "StockName",
                "VolUnit",
                "PriceDigit",
                "StockType",
                "LastClosePrice",
                "OpenPrice",
                "NewPrice",
                "HighPrice",
                "LowPrice"
            };

            // Groups are appended from the lowest bit upwards, and that is the order their fields
            // are read from the reply. With mask 5 the list is the ten base names, then the four
            // buy and settlement names, then DayDeposit and LastDayDeposit.
            if (listAttributeBite[31] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>() {
                    "BuyLastInvertory",
                    "LastSettlementPrice",
                    "BuyInvertory",
                    "SettlementPrice"
                });
            }


            // The second-lowest bit adds Amount and Volume after any price group.
            if (listAttributeBite[30] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>() {
                    "Amount",
                    "Volume"
                });
            }

            if (listAttributeBite[29] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>()
                {
                    "DayDeposit",
                    "LastDayDeposit"
                });
            }

            // The next bits, in order, add the main contract label, the three number and basis
            // fields, the earlier close price and the variety name.
            if (listAttributeBite[28] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>()
                {
                    "FuturesMainLabel"
                });
            }

            if (listAttributeBite[27] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>()
                {
                    "NumberData",
                    "BasisOfPrice",
                    "BasisOfNumber",
                });
            }

            if (listAttributeBite[26] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>()
                {
                    "ThreePreviousClosePrice"
                });
            }
            if (listAttributeBite[25] == Convert.ToChar("1"))
            {
                strResultFormat.AddRange(new List<string>()
                {
                    "VarietyName"
                });
            }

            // All items are decoded with the single name list built above, starting right after
            // the header values.
            responseFutureList.QueryFutureListItems = TcpSocketHelper.BToListObject<QueryFutureListItem>(strResultFormat.ToArray(), msg.ResponseContent, ref offset);

            return responseFutureList;
        }
        #endregion

    }
}
