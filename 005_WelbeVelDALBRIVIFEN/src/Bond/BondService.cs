/*
 * Implements the IBond bond and convertible-bond queries as one-off request/response calls to the
 * SDM service over the shared TCP socket layer. Each public method packs its request values into a
 * byte payload in a fixed order. It sends the payload through TcpSocketManager.Instance under a
 * numeric service id and hands any non-empty reply to a private parser for that service. Each
 * parser reads fixed header values through one read position passed by ref, then turns a returned
 * bitmask or tag into an ordered list of field names. TcpSocketHelper uses that list to read the
 * row or rows that follow. The convertible-bond field table and the bond field table are each
 * shared by a list query and a single-quote query, and the 3354 and 3356 parsers build identical
 * field lists.
 */
using WelbeVel.Base.Log;
using WelbeVel.DAL.Bond;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;


namespace WelbeVel.DAL.BRIVIFEN.Bond
{
    /// <summary>
    /// Exported through MEF as the IBond implementation; the class keeps no fields of its own, so
    /// every call builds its own message, payload and read position.
    /// </summary>
    [Export(typeof(IBond))]
    public class BondService : DALServiceBase, IBond
    {
        #region 5328 获取可转债条目
        /// <summary>
        /// 获取可转债条目
        /// </summary>
        /// <param name="request">条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryConvBondListResponse QueryConvBondList(QueryConvBondListRequest request, string serviceKey = "")
        {
            QueryConvBondListResponse response = new QueryConvBondListResponse();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            // IsSubscribe is set false for a one-off request; every query in this class sets the
            // same flag and packs a default MsgAttrModel into MsgAttrs.
            tcpSocketMsg.IsSubscribe = false;
            // The service id is the TcpServiceId enum value narrowed to short, and the same value
            // is passed again as the second argument of TcpRequest below.
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryConvBondList;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvBondListRequestToBytes(request);

            // The IsDebugEnabled check means Obj2String serialises the request only when debug
            // logging is on.
            if (Logger.IsDebugEnabled)
                Logger.Debug("request 5328（可转债列表）:{0}", request.Obj2String());

            // Routed to the SDM service type; serviceKey is passed through unchanged, with an
            // empty string as its default. Exceptions from TcpRequest are not caught in this
            // method.
            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // A null reply or an empty ResponseContent makes the method return null instead of the
            // empty object created above, so callers must check for null before using the result.
            if (resTcpSocketMsg != null
                && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = TcpSocketMsgToConvBondListResponse(resTcpSocketMsg);
            else
                response = null;
            return response;
        }

        /// <summary>
        /// 请求转byte
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private byte[] ConvBondListRequestToBytes(QueryConvBondListRequest request)
        {
            List<byte> list = new List<byte>();
            // The order of the appends is the payload layout: StartSeq, RowCount, SortFieldId,
            // SortType, RequestMark; moving one shifts every value after it.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));

            return list.ToArray();

        }

        /// <summary>
        /// 5328 字段
        /// </summary>
        /// <param name="fieldAttnStr"></param>
        /// <returns></returns>
        private string[] AnalysisConvBondResponseFields(string fieldAttnStr)
        {
            // Maps bits of the 5328/5329 response mask to QueryConvBondStockItem field names.
            // fieldAttnStr is the mask as 64 binary digits, most significant first, so index 63 is
            // bit 0 and index 63-n is bit n. Bits are tested from bit 0 upward and their names
            // appended in that order, which is the order handed to the payload reader; bits 43 and
            // above are never tested. The string must be at least 64 characters long, which
            // callers ensure with PadLeft(64).
            List<string> response = new List<string>();

            // Worked example: a mask of 5 (binary 101) has '1' at index 63, '0' at 62 and '1' at
            // 61, so the result starts ZGStockLabel, ZGNewPrice, ZGLastClosePrice.
            if (fieldAttnStr[63] == '1')
            {
                response.Add("ZGStockLabel");
            }
            if (fieldAttnStr[62] == '1')
            {
                response.Add("ZGStockName");
            }
            if (fieldAttnStr[61] == '1')
            {
                // One bit can stand for a pair of fields; both names are appended together and in
                // this order.
                response.AddRange(new List<string>()
                {
                    "ZGNewPrice", "ZGLastClosePrice"
                });
            }
            if (fieldAttnStr[60] == '1')
            {
                response.Add("StockLabel");
            }
            if (fieldAttnStr[59] == '1')
            {
                response.Add("StockName");
            }
            if (fieldAttnStr[58] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "NewPrice", "LastClosePrice"
                });
            }
            if (fieldAttnStr[57] == '1')
            {
                response.Add("ConvBondNewPrice");
            }
            if (fieldAttnStr[56] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "Worth", "PremiumRate"
                });
            }
            if (fieldAttnStr[55] == '1')
            {
                response.Add("BondPremium");
            }
            if (fieldAttnStr[54] == '1')
            {
                response.Add("ArbitrageInterestRate");
            }
            if (fieldAttnStr[53] == '1')
            {
                response.Add("ExpiryDate");
            }
            if (fieldAttnStr[52] == '1')
            {
                response.Add("ExpiryYield");
            }
            if (fieldAttnStr[51] == '1')
            {
                response.Add("DebtGrade");
            }
            if (fieldAttnStr[50] == '1')
            {
                response.Add("MainGrade");
            }
            if (fieldAttnStr[49] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "IsIncludeInterest", "ExpiryRedeemPrice"
                });
            }
            if (fieldAttnStr[48] == '1')
            {
                response.Add("CirculateBalance");
            }
            // Bit 16 adds three date fields in one step.
            if (fieldAttnStr[47] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "NextInterestPaymentDate", "NextRedeemDate","NextResaleDate"
                });
            }
            if (fieldAttnStr[46] == '1')
            {
                response.Add("StartDate");
            }
            if (fieldAttnStr[45] == '1')
            {
                response.Add("ResaleStartDate");
            }
            if (fieldAttnStr[44] == '1')
            {
                response.Add("RedeemStartDate");
            }
            if (fieldAttnStr[43] == '1')
            {
                response.Add("SatisfyDays");
            }
            if (fieldAttnStr[42] == '1')
            {
                response.Add("ResaleSatisfyDays");
            }
            if (fieldAttnStr[41] == '1')
            {
                response.Add("RedeemSatisfyDays");
            }
            if (fieldAttnStr[40] == '1')
            {
                response.Add("CalDays");
            }
            if (fieldAttnStr[39] == '1')
            {
                response.Add("ResaleCalDays");
            }
            if (fieldAttnStr[38] == '1')
            {
                response.Add("RedeemCalDays");
            }
            if (fieldAttnStr[37] == '1')
            {
                response.Add("TriggerProgress");
            }
            if (fieldAttnStr[36] == '1')
            {
                response.Add("ResaleTriggerProgress");
            }
            if (fieldAttnStr[35] == '1')
            {
                response.Add("RedeemTriggerProgress");
            }
            if (fieldAttnStr[34] == '1')
            {
                response.Add("TriggerPrice");
            }
            if (fieldAttnStr[33] == '1')
            {
                response.Add("ResaleTriggerPrice");
            }
            if (fieldAttnStr[32] == '1')
            {
                response.Add("RedeemTriggerPrice");
            }
            if (fieldAttnStr[31] == '1')
            {
                response.Add("ZGIncrease");
            }
            if (fieldAttnStr[30] == '1')
            {
                response.Add("RoseRateToday");
            }
            if (fieldAttnStr[29] == '1')
            {
                response.Add("UpStandardDays");
            }
            if (fieldAttnStr[28] == '1')
            {
                response.Add("ResaleUpStandardDays");
            }
            if (fieldAttnStr[27] == '1')
            {
                response.Add("RedeemUpStandardDays");
            }
            if (fieldAttnStr[26] == '1')
            {
                response.Add("TriggerRate");
            }
            if (fieldAttnStr[25] == '1')
            {
                response.Add("ResaleTriggerRate");
            }
            if (fieldAttnStr[24] == '1')
            {
                response.Add("RedeemTriggerRate");
            }
            if (fieldAttnStr[23] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "VolPercentage","Amount"
                });
            }
            // Bit 41 adds four fields at once.
            if (fieldAttnStr[22] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "SuccessRate", "IssuePrice", "ListingDate", "FirstDayOpenPrice"
                });
            }
            // Bit 42 is the highest bit this table tests and adds six fields; names for any higher
            // bit would have to follow here to keep ascending bit order.
            if (fieldAttnStr[21] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "PlacementAmount", "StkRightRegisDate", "StkRightRegisDateClosePrice",
                    "StkRightRegisDateAvgPrice","StkRightRegisNextDateAvgPrice" ,"LowPriceThisYear"
                });
            }
            // An all-zero mask yields an empty array.
            return response.ToArray();
        }

        /// <summary>
        /// 5328响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryConvBondListResponse TcpSocketMsgToConvBondListResponse(TcpSocketMsg msg)
        {
            QueryConvBondListResponse response = new QueryConvBondListResponse()
            {
                BondStockList = new List<QueryConvBondStockItem>()
            };
            int pos = 0;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Header order: PriceDigit, IncreasePrecision, the mask, then TotalRowCount read as a
            // short; each BTo call advances pos past what it read, so the rows start where the
            // header ends.
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.IncreasePrecision = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            // The mask is read unsigned and cast to long; a value with its top bit set becomes
            // negative, and Convert.ToString then prints its 64-digit two's-complement form, so
            // the bit pattern reaching the field table is unchanged.
            response.ResponseMask = (long)TcpSocketHelper.BToULong(msg.ResponseContent, ref pos); ;
            response.TotalRowCount = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            // PadLeft restores the leading zeros that Convert.ToString drops: a mask of 5 prints
            // as "101" and becomes 61 zeros followed by 101, keeping index 63 as bit 0.
            var fieldAttnStr = Convert.ToString((long)response.ResponseMask, 2).PadLeft(64, '0');
            var tcpSocketResFields = AnalysisConvBondResponseFields(fieldAttnStr);
            // Rows are read from the current pos using the derived field list; this list call
            // passes false as its final flag, where the 3359 list passes true.
            response.BondStockList = TcpSocketHelper.BToListObject<QueryConvBondStockItem>(tcpSocketResFields, msg.ResponseContent, ref pos,false);

            return response;

        }
        #endregion

        #region 5329 可转债盘口
        /// <summary>
        /// 5329 可转债盘口
        /// </summary>
        /// <param name="request">条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryConvBondResponse QueryConvBond(QueryConvBondRequest request, string serviceKey = "")
        {
            QueryConvBondResponse response = new QueryConvBondResponse();

            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryConvBond;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            var list = new List<byte>();
            // Payload is StockLabel followed by RequestMark; QueryBond (3360) sends the same
            // layout from the same request type.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));
            tcpSocketMsg.RequestContent = list.ToArray();

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 5329（可转债盘口) stock:{0},FieldAttn:{1}", request.StockLabel, request.RequestMark);

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when there is no reply or no content, like the 5328 list.
            if (resTcpSocketMsg != null
                && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = TcpSocketMsgToConvBondResponse(resTcpSocketMsg);
            else
                response = null;
            return response;
        }

        /// <summary>
        ///  5329 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryConvBondResponse TcpSocketMsgToConvBondResponse(TcpSocketMsg msg)
        {
            QueryConvBondResponse response = new QueryConvBondResponse();
            int pos = 0;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.IncreasePrecision = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            // Unlike 5328, the mask is read with BToLong and no row count follows it; the single
            // item starts directly after the mask.
            response.ResponseMask = TcpSocketHelper.BToLong(msg.ResponseContent, ref pos);
            // For a negative mask Convert.ToString already yields 64 digits, so PadLeft changes
            // nothing and index 63 still holds bit 0.
            var fieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');
            var tcpSocketResFields = AnalysisConvBondResponseFields(fieldAttnStr);
            response.ConvBondStock = new QueryConvBondStockItem();
            // A fresh item is passed in for BToObject to fill using the same convertible-bond
            // field table as the 5328 list; the final flag is the IsIntDataCount value decoded
            // from the reply's own MsgAttrs.
            response.ConvBondStock = TcpSocketHelper.BToObject<QueryConvBondStockItem>(response.ConvBondStock, tcpSocketResFields, msg.ResponseContent, ref pos, attachment.IsIntDataCount);
            return response;
        }
        #endregion

        #region 3353 成交明细 
        /// <summary>
        /// 3353 成交明细 
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryHistoryBondVolumeResponse QueryHistoryBondVolume(QueryHistoryBondVolumeRequest request, string serviceKey = "")
        {
            QueryHistoryBondVolumeResponse response = new QueryHistoryBondVolumeResponse();

            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryHistoryBondVolume;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3353ToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3353（成交信息）:{0}", request.Obj2String());

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when the reply or its content is missing or empty.
            if (resTcpSocketMsg != null && resTcpSocketMsg.ResponseContent != null
                && resTcpSocketMsg.ResponseContent.Length > 0)
                response = ConvertTcpSocketMsgToTcp3353Response(resTcpSocketMsg);
            else
                response = null;
            return response;
        }
        /// <summary>
        ///  3353 请求转byte
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <returns></returns>
        private byte[] ConvertRequest3353ToBytes(QueryHistoryBondVolumeRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: Trading, Property, StartRow, Numb, StockLabel; the stock label comes
            // last here, unlike the 5329 and 3357 payloads.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Trading));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Property));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Numb));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            return list.ToArray();
        }
        /// <summary>
        /// 3353 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryHistoryBondVolumeResponse ConvertTcpSocketMsgToTcp3353Response(TcpSocketMsg msg)
        {
            QueryHistoryBondVolumeResponse response = new QueryHistoryBondVolumeResponse();
            int pos = 0;
            var responselLength = msg.ResponseContent.Length;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Header order: PriceDigit, the Attribute mask read as a short, then StartRow and
            // TotalCount as ints; the rows follow.
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.Attribute = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            response.StartRow = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            response.TotalCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);

            // Attribute is printed as 16 binary digits, so indices 15, 14 and 13 are bits 0, 1 and
            // 2, and only those three bits are tested. For Attribute 3 (binary 11) the list is the
            // five fixed fields, PriceEarning, then Settlement, SettlementWay, Type, Business.
            var fieldAttnStr = Convert.ToString(response.Attribute, 2).PadLeft(16, '0');
            // These five fields are present whatever the mask says and always precede the optional
            // ones.
            List<string> tcpSocketResFields = new List<string> { "Bargain", "SoldWay", "SoldTime", "SoldPrice", "SoldVolume" };
            if (fieldAttnStr[15] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "PriceEarning" });
            }
            if (fieldAttnStr[14] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "Settlement",
                "SettlementWay" ,
                "Type", "Business"
                });
            }
            if (fieldAttnStr[13] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "Number", "SoldFor", "BorderPrice" });
            }
            var tcpSocketResFieldsArr = tcpSocketResFields.ToArray();

            // The final flag is fixed to true here, not taken from the reply's MsgAttrs.
            response.QueryHistoryBondVolumeItems = TcpSocketHelper.BToListObject<QueryHistoryBondVolumeItem>(tcpSocketResFieldsArr, msg.ResponseContent, ref pos, true);

            return response;
        }
        #endregion

        #region 3354 最新申报
        /// <summary>
        /// 3354 最新申报
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondLatestDeclarationResponse QueryBondLatestDeclaration(QueryBondLastesRequest request, string serviceKey = "")
        {
            QueryBondLatestDeclarationResponse response = new QueryBondLatestDeclarationResponse();

            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBondLatestDeclarationTcpService;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3354ToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3354（最新申报）StockCode:{0} FieldAtth:{1}", request.Stocklabel, request.Property);

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when the reply or its content is missing or empty.
            if (resTcpSocketMsg != null && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = ConvertTcpSocketMsgToTcp3354Response(resTcpSocketMsg);
            else
                response = null;
            return response;
        }
        /// <summary>
        /// 3354 请求转byte
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <returns></returns>
        private byte[] ConvertRequest3354ToBytes(QueryBondLastesRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: Way, Property, Stocklabel.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Way));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Property));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Stocklabel));
            return list.ToArray();
        }
        /// <summary>
        /// 3354 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondLatestDeclarationResponse ConvertTcpSocketMsgToTcp3354Response(TcpSocketMsg msg)
        {
            QueryBondLatestDeclarationResponse response = new QueryBondLatestDeclarationResponse()
            {
                QueryBondLatestDeclarationiItems = new List<QueryBondLatestDeclarationiItem>()
            };
            int pos = 0;
            var responselLength = msg.ResponseContent.Length;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            // Only PriceDigit and the Property mask precede the rows; this reply has no StartRow
            // or TotalCount, unlike 3353 and 3356.
            response.Property = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            // Property becomes 16 binary digits, with indices 15, 14 and 13 testing bits 0, 1 and
            // 2. For Property 6 (binary 110) bit 0 is clear, so the seven fixed fields are
            // followed by the eighteen buy and sell detail fields and then the four volume fields.
            var fieldAttnStr = Convert.ToString(response.Property, 2).PadLeft(16, '0');
            List<string> tcpSocketResFields = new List<string> { "DeclarationKey", "DeclareMeans", "DeclareTime", "BidPrice", "BidVolume", "SellPrice", "SellVolume" };
            if (fieldAttnStr[15] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "BuyPriceYield", "SellPriceYield" });
            }
            if (fieldAttnStr[14] == '1')
            {
                // The strings are kept exactly as spelled, and the 3356 parser repeats this list
                // verbatim for the same item type.
                tcpSocketResFields.AddRange(new List<string>() { "BuyTime" ,
                "BuyPeriod" ,
                "BuyWay" ,
                "BuyNumb",
                "BugStockLable" ,
                "BuyStraightType" ,
                "BuyStraightLabel" ,
                "BuyServiceName" ,
                "BuyTarderNumb" ,
                "SellTime" ,
                "SellPeriod" ,
                "SellWay" ,
                "SellNumb" ,
                "SellStockLable" ,
                "SellStraightType" , "SellStraightLabel" , "SellServiceName" , "SellTarderNumb"
                });
            }
            if (fieldAttnStr[13] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "BuyBackVolume","BuyTransactionVolume","SellBackVolume","SellTransactionVolume" });
            }
            var tcpSocketResFieldsArr = tcpSocketResFields.ToArray();
            response.QueryBondLatestDeclarationiItems = TcpSocketHelper.BToListObject<QueryBondLatestDeclarationiItem>(tcpSocketResFieldsArr, msg.ResponseContent, ref pos, true);

            return response;
        }
        #endregion

        #region 3356 申报信息
        /// <summary>
        /// 3356 申报信息
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondDeclarationFormsResponse QueryBondDeclarationForms(QueryBondDeclarationFormsRequest request, string serviceKey = "")
        {
            QueryBondDeclarationFormsResponse response = new QueryBondDeclarationFormsResponse();

            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBondDeclarationFormsService;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3356ToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3356（申报信息）{0}",request.Obj2String());

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when the reply or its content is missing or empty.
            if (resTcpSocketMsg != null && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = ConvertTcpSocketMsgToTcp3356Response(resTcpSocketMsg);
            else
                response = null;
            return response;
        }
        /// <summary>
        /// 3356 请求转byte
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <returns></returns>
        private byte[] ConvertRequest3356ToBytes(QueryBondDeclarationFormsRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: Way, RequestMark, StartRow, Numb, Stocklabel.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Way));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Numb));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Stocklabel));
            return list.ToArray();
        }
        /// <summary>
        /// 3356 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondDeclarationFormsResponse ConvertTcpSocketMsgToTcp3356Response(TcpSocketMsg msg)
        {
            // Produces the same QueryBondLatestDeclarationiItem rows as 3354, but its header also
            // carries StartRow and TotalCount after the Attribute mask.
            QueryBondDeclarationFormsResponse response = new QueryBondDeclarationFormsResponse()
            {
                QueryBondLatestDeclarationiItems = new List<QueryBondLatestDeclarationiItem>()
            };
            int pos = 0;
            var responselLength = msg.ResponseContent.Length;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.Attribute = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            response.StartRow = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            response.TotalCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);

            // The field table matches the 3354 parser: seven fixed fields, then bits 0 to 2 at
            // indices 15, 14 and 13. The two tables are separate copies, so a change to one is not
            // picked up by the other.
            var fieldAttnStr = Convert.ToString(response.Attribute, 2).PadLeft(16, '0');
            List<string> tcpSocketResFields = new List<string> { "DeclarationKey", "DeclareMeans", "DeclareTime", "BidPrice", "BidVolume", "SellPrice", "SellVolume" };
            if (fieldAttnStr[15] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "BuyPriceYield", "SellPriceYield" });
            }
            if (fieldAttnStr[14] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "BuyTime" ,
                "BuyPeriod" ,
                "BuyWay" ,
                "BuyNumb",
                "BugStockLable" ,
                "BuyStraightType" ,
                "BuyStraightLabel" ,
                "BuyServiceName" ,
                "BuyTarderNumb" ,
                "SellTime" ,
                "SellPeriod" ,
                "SellWay" ,
                "SellNumb" ,
                "SellStockLable" ,
                "SellStraightType" , "SellStraightLabel" , "SellServiceName" , "SellTarderNumb"
                });
            }
            if (fieldAttnStr[13] == '1')
            {
                tcpSocketResFields.AddRange(new List<string>() { "BuyBackVolume", "BuyTransactionVolume", "SellBackVolume", "SellTransactionVolume" });
            }
            var tcpSocketResFieldsArr = tcpSocketResFields.ToArray();
            // The final flag is fixed to true, as in the 3353 and 3354 parsers.
            response.QueryBondLatestDeclarationiItems = TcpSocketHelper.BToListObject<QueryBondLatestDeclarationiItem>(tcpSocketResFieldsArr, msg.ResponseContent, ref pos, true);

            return response;
        }
        #endregion

        #region 3357 匹配分时成交
        /// <summary>
        /// 3357 匹配分时成交
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondBidTrendResponse QueryBondBidTrendData(QueryBondBidTrendRequest request, string serviceKey = "")
        {
            QueryBondBidTrendResponse response = new QueryBondBidTrendResponse();
            // The response starts with an empty item list and is returned as is when the reply is
            // null or empty, so unlike the 3353 to 3356 queries this method does not return null
            // for a missing reply.
            response.QueryBondBidTrendItems = new List<QueryBondBidTrendItem>();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBondBidTrendService;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3357ToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3357 （匹配分时成交）StockCode:{0},Pos:{1},Count:{2}", request.Stocklabel, request.StartRow, request.Numb);

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            if (resTcpSocketMsg != null && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = ConvertTcpSocketMsgToTcp3357Response(resTcpSocketMsg);
            return response;
        }
        /// <summary>
        ///  3357 请求转byte
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <returns></returns>
        private byte[] ConvertRequest3357ToBytes(QueryBondBidTrendRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: Stocklabel, StartRow, Numb.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Stocklabel));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Numb));
            return list.ToArray();
        }
        /// <summary>
        /// 3357 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondBidTrendResponse ConvertTcpSocketMsgToTcp3357Response(TcpSocketMsg msg)
        {
            QueryBondBidTrendResponse response = new QueryBondBidTrendResponse();
            int pos = 0;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Tag is read first and decides the columns: only 1 adds Yield after TrendTime, Price
            // and Volume; any other value, 0 included, leaves the three base fields.
            response.Tag = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.StartRow = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            List<String> tcpSocketResFields = new List<string>() { "TrendTime", "Price", "Volume" };
            if (response.Tag == 1)
            {
                tcpSocketResFields.AddRange(new List<string>() { "Yield" });
            }
            var tcpSocketResFieldsArr = tcpSocketResFields.ToArray();
            // Rows are read as Tcp3357ResponseItem, so the names above are read for that type, and
            // then converted with WelbeVel.Base.Mapper into QueryBondBidTrendItem; the final flag
            // comes from the reply's MsgAttrs.
            response.QueryBondBidTrendItems = WelbeVel.Base.Mapper.Map<Entity.Tcp3357ResponseItem, QueryBondBidTrendItem>(TcpSocketHelper.BToListObject<Entity.Tcp3357ResponseItem>(tcpSocketResFieldsArr, msg.ResponseContent, ref pos, attachment.IsIntDataCount));

            return response;
        }
        #endregion

        #region 3358 匹配分钟走势
        /// <summary>
        /// 3358 匹配分钟走势
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondTrendResponse QueryBondTrendData(QueryBondTrendRequest request, string serviceKey = "")
        {
            QueryBondTrendResponse response = new QueryBondTrendResponse();
            // As in 3357, the pre-built response with an empty list is what callers get when the
            // reply is null or empty, never null.
            response.BondTrendDataLst = new List<QueryBondTrendDataItem>();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBondTrendService;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = ConvertRequest3358ToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3358 （匹配分钟走势）StockCode:{0},Pos:{1}", request.Stocklabel, request.StartRow);

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            if (resTcpSocketMsg != null && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = ConvertTcpSocketMsgToTcp3358Response(resTcpSocketMsg);
            return response;
        }
        /// <summary>
        ///  3358 请求转byte
        /// </summary>
        /// <param name="request">请求条件</param>
        /// <returns></returns>
        private byte[] ConvertRequest3358ToBytes(QueryBondTrendRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: Stocklabel then StartRow; no row count is sent.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.Stocklabel));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            return list.ToArray();
        }
        /// <summary>
        /// 3358 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondTrendResponse ConvertTcpSocketMsgToTcp3358Response(TcpSocketMsg msg)
        {
            QueryBondTrendResponse response = new QueryBondTrendResponse();
            int pos = 0;
            var responselLength = msg.ResponseContent.Length;
            var attachment = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Header order: YieldMark, InfoLandminesNum and Rate read with BToByte, then StartRow
            // read with BToShort; the rows follow.
            response.YieldMark = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.InfoLandminesNum = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.Rate = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.StartRow = TcpSocketHelper.BToShort(msg.ResponseContent, ref pos);
            var tcpSocketResFields = new List<string>() { "TrendTime", "NewPrice", "Volume" ,"AveragePrice" };
            // Only a YieldMark of 1 adds Yield as a fifth column after TrendTime, NewPrice, Volume
            // and AveragePrice.
            if (response.YieldMark == 1)
            {
                tcpSocketResFields.AddRange(new List<string>() { "Yield" });
            }

            var tcpSocketResFieldsArr = tcpSocketResFields.ToArray();
            // The final flag is the IsIntDataCount value decoded from the reply's MsgAttrs, as in
            // 3357 and 5329.
            response.BondTrendDataLst = TcpSocketHelper.BToListObject<QueryBondTrendDataItem>(tcpSocketResFieldsArr, msg.ResponseContent, ref pos,attachment.IsIntDataCount);

            return response;
        }
        #endregion

        #region 3359 债券列表
        /// <summary>
        /// 3359 债券列表
        /// </summary>
        /// <param name="request">条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondListResponse QueryBondList(QueryBondListRequest request, string serviceKey = "")
        {
            QueryBondListResponse response = new QueryBondListResponse();
            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBondListService;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpSocketMsg.RequestContent = BondListRequestToBytes(request);

            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3359（债券列表）{0}",request.Obj2String());

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when the reply or its content is missing or empty.
            if (resTcpSocketMsg != null
                && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = TcpSocketMsgToBondListResponse(resTcpSocketMsg);
            else
                response = null;
            return response;
        }

        /// <summary>
        /// 请求转byte
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private byte[] BondListRequestToBytes(QueryBondListRequest request)
        {
            List<byte> list = new List<byte>();
            // Payload order: MarketCode, StartSeq, RowCount, ListType, SortFieldId, SortType,
            // RequestMark; compared with 5328, MarketCode leads and ListType sits between RowCount
            // and SortFieldId.
            list.AddRange(TcpSocketHelper.ValueToBytes(request.MarketCode));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.ListType));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));

            return list.ToArray();

        }

        /// <summary>
        /// 3359/3360 字段
        /// </summary>
        /// <param name="fieldAttnStr"></param>
        /// <returns></returns>
        private string[] AnalysisBondResponseFields(string fieldAttnStr)
        {
            // Builds the column list for QueryBondStockItem, used by the 3359 list and the 3360
            // quote. StockLabel, StockName, StockType and PriceDigit are always the first four
            // names, so even an all-zero mask yields four columns. Each of bits 0 to 12 (indices
            // 63 down to 51) adds a group of one to twenty-three names in ascending bit order, and
            // higher bits are not tested.
            List<string> response = new List<string>()
            {
                "StockLabel","StockName","StockType","PriceDigit"
            };

            // Example: a mask of 3 sets bits 0 and 1, so after the four fixed names come the ten
            // price and volume names of bit 0, then MatchNewPrice, MatchAmount and MatchVolume,
            // seventeen names in all.
            if (fieldAttnStr[63] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "LastClosePrice", "OpenPrice", "HighPrice", "LowPrice", "NewPrice",
                    "AveragePrice", "AdvStopPrice", "DecStopPrice", "Volume", "Amount"
                });
            }
            if (fieldAttnStr[62] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "MatchNewPrice", "MatchAmount", "MatchVolume"
                });
            }
            if (fieldAttnStr[61] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "DealDatetime", "DealMode", "ValuationMode", "DealNewPrice","DealLots",
                    "BuyDeclareLots","SellDeclareLots"
                });
            }
            if (fieldAttnStr[60] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "TradingStatus", "ClickStatus", "ConsultStatus",
                    "EnquiryStatus", "BidStatus", "MatchStatus","IntentionStatus"
                });
            }
            if (fieldAttnStr[59] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "PropertyMark", "Yield", "HundredInterest", "RemainMaturity",
                    "CouponRate", "BondRemainSum", "MainGrade", "DebtGrade"
                });
            }
            if (fieldAttnStr[58] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "TradeName", "AreaName", "EnterpriseNatureName", "BondTypeName", "IsUDIC"
                });
            }
            if (fieldAttnStr[57] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "IssuerCode", "IssuerName"
                });
            }
            // Bit 7 adds the largest group, twenty-three deal, buy-side and sell-side fields in
            // one block.
            if (fieldAttnStr[56] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "TradeMode", "RecordDateTime", "DealPrice", "DealPriceYield", "DealVolume",
                    "SettlementCycle", "SettlementMode",
                    "BuyEntrustPrice", "BuyEntrustPriceYield", "BuySettlementCycle","BuySettlementMode",
                    "BuyDealVolume","BuyDealerMainType","BuyDealerCode","BuyTraderCode",
                    "SellEntrustPrice","SellEntrustPriceYield","SellSettlementCycle","SellSettlementMode",
                    "SellDealVolume","SellDealerMainType","SellDealerCode","SellTraderCode"
                });
            }
            if (fieldAttnStr[55] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "ValueDate", "ExpiryDate", "InterestValueDate", "BondMaturity"
                });
            }
            if (fieldAttnStr[54] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "NewYieldPrice","NewYield","NewSettlementCycle"
                });
            }
            if (fieldAttnStr[53] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "CanUseDays", "CanGoBackDays", "TotalDays"
                });
            }
            if (fieldAttnStr[52] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "QuotationDate"
                });
            }
            if (fieldAttnStr[51] == '1')
            {
                response.AddRange(new List<string>()
                {
                    "BuyBackAveragePrice", "BuyBackLastClosePrice", "BuyBackBP"
                });
            }
            return response.ToArray();
        }

        /// <summary>
        /// 3359响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondListResponse TcpSocketMsgToBondListResponse(TcpSocketMsg msg)
        {
            QueryBondListResponse response = new QueryBondListResponse()
            {
                BondStockList = new List<QueryBondStockItem>()
            };
            int pos = 0;
            // Header order: ListType, IncreasePrecision, the mask as a signed long, then
            // TotalRowCount as an int. Unlike the 5328 list, the first byte is ListType rather
            // than PriceDigit, and the count is read with BToInt rather than BToShort.
            response.ListType = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.IncreasePrecision = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.ResponseMask = TcpSocketHelper.BToLong(msg.ResponseContent, ref pos); ;
            response.TotalRowCount = TcpSocketHelper.BToInt(msg.ResponseContent, ref pos);
            // A negative mask prints as 64 two's-complement digits and a smaller one is
            // zero-padded to 64, so index 63 is bit 0 either way.
            var fieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');
            var tcpSocketResFields = AnalysisBondResponseFields(fieldAttnStr);
            // Rows are read with the bond field table and the final flag fixed to true.
            response.BondStockList = TcpSocketHelper.BToListObject<QueryBondStockItem>(tcpSocketResFields, msg.ResponseContent, ref pos,true);

            return response;
        }

        /// <summary>
        /// 3360 债券盘口
        /// </summary>
        /// <param name="request">条件</param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryBondResponse QueryBond(QueryConvBondRequest request, string serviceKey = "")
        {
            // Takes the same request type and sends the same StockLabel and RequestMark payload as
            // 5329, but under the QueryBond service id, and parses with the bond field table
            // instead of the convertible-bond one.
            QueryBondResponse response = new QueryBondResponse();

            TcpSocketMsg tcpSocketMsg = new TcpSocketMsg();
            tcpSocketMsg.IsSubscribe = false;
            tcpSocketMsg.ServiceId = (short)DAL.Common.TcpServiceId.QueryBond;
            tcpSocketMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            var list = new List<byte>();
            list.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            list.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));
            tcpSocketMsg.RequestContent = list.ToArray();
            // The request is attached to the message so the parser can recover StockLabel if
            // reading the reply fails.
            tcpSocketMsg.RequestObject = request;
            if (Logger.IsDebugEnabled)
                Logger.Debug("request 3360（债券盘口）StockCode:{0},FieldAtth:{1}", request.StockLabel,request.RequestMark);

            TcpSocketMsg resTcpSocketMsg = TcpSocketManager.Instance.TcpRequest(tcpSocketMsg, tcpSocketMsg.ServiceId, Model.ServiceTypeEnum.SDM, serviceKey);
            // Returns null when the reply or its content is missing or empty.
            if (resTcpSocketMsg != null
                && resTcpSocketMsg.ResponseContent != null && resTcpSocketMsg.ResponseContent.Length > 0)
                response = TcpSocketMsgToBondResponse(resTcpSocketMsg);
            else
                response = null;
            return response;
        }

        /// <summary>
        ///  3360 响应转实体
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryBondResponse TcpSocketMsgToBondResponse(TcpSocketMsg msg)
        {
            QueryBondResponse response = new QueryBondResponse();
            // The item is created before parsing so that an object exists for the catch block to
            // fill in when BToObject throws and its result is never assigned.
            response.BondStock = new QueryBondStockItem();
            int pos = 0;
            // Header: PriceDigit, IncreasePrecision, then the mask as a signed long; as in the
            // 5329 quote, no row count precedes the single item.
            response.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.IncreasePrecision = TcpSocketHelper.BToByte(msg.ResponseContent, ref pos);
            response.ResponseMask = TcpSocketHelper.BToLong(msg.ResponseContent, ref pos);
            var fieldAttnStr = Convert.ToString(response.ResponseMask, 2).PadLeft(64, '0');
            var tcpSocketResFields = AnalysisBondResponseFields(fieldAttnStr);
            // Any exception while reading the item is caught. BondStock then stays the object
            // created above, and its StockLabel is copied from the request so callers can still
            // tell which bond was asked for. The cast expects msg.RequestObject to hold the
            // QueryConvBondRequest that QueryBond attached.
            try
            {
                response.BondStock = TcpSocketHelper.BToObject<QueryBondStockItem>(response.BondStock, tcpSocketResFields, msg.ResponseContent, ref pos, true);
            }
            catch (Exception)
            {
                response.BondStock.StockLabel = ((QueryConvBondRequest)msg.RequestObject).StockLabel;
            }
            return response;
        }
        #endregion
    }
}
