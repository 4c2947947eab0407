/*
 * Fetches option market data over a request/response TCP channel and turns the binary replies into
 * model objects; the class is exported through MEF as IOption. Each public method builds a
 * non-subscribing TcpSocketMsg with its own service id and default message attributes, serializes
 * the request body, and sends it through the TcpSocketManager singleton on the main service type
 * with the caller's serviceKey. A reply with content goes to a private parser, and anything else
 * makes the method return null. Each parser reads fields in wire order through one startIndex
 * shared by ref, so the order of reads and of property names defines the layout. The list parsers
 * also read a bitmask header that decides which property groups each row carries.
 */
using Caliburn.Micro;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Option;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Option
{
    /// <summary>
    /// 期权 Service
    /// </summary>
    [Export(typeof(IOption))]
    public class OptionService : DALServiceBase, IOption
    {
        #region 期权 到期日期序列

        /// <summary>
        /// 期权 到期日期序列
        /// </summary>
        /// <param name="stockLabel">标的代码</param>
        /// <returns></returns>
        public QueryExpirationDateResponse OptionExpirationDate(string stockLabel, string serviceKey = "")
        {
            QueryExpirationDateResponse queryExpirationDateResponse = new QueryExpirationDateResponse();
            // The request is one-shot (IsSubscribe false), and the short service id selects the
            // server operation; each public method in this class uses a different id.
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            msg.ServiceId = (short)3203;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            // The body is only the underlying's code, serialized by the helper's string encoding.
            msg.RequestContent = TcpSocketHelper.ValueToBytes(stockLabel);
            // This is a blocking call that returns the reply message; serviceKey is passed through
            // unchanged, so the default empty string reaches the manager as is.
            TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.ServiceTypeMain, serviceKey);
            // Unlike the other requests, this check does not test Length, so an empty but non-null
            // body is still handed to the parser.
            if (response != null && response.ResponseContent != null)
            {
                queryExpirationDateResponse = TcpSocketMsgToExpirationDateResponse(response);
            }
            else
            {
                // Null, not an empty response object, signals that nothing usable came back, so
                // callers must null-check the result.
                queryExpirationDateResponse = null;
            }
            return queryExpirationDateResponse;
        }
        /// <summary>
        /// 返回数据解析
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryExpirationDateResponse TcpSocketMsgToExpirationDateResponse(TcpSocketMsg msg)
        {
            QueryExpirationDateResponse returnValue = new QueryExpirationDateResponse();
            // The offset starts at the first byte of ResponseContent because this reply has no
            // header ahead of the rows.
            int startIndex = 0;
            MsgAttrModel msgAttr = TcpSocketHelper.BToMsgAttrModel(msg.MsgAttrs);
            // Each row carries only the ExerciseDate property, so the property-name array holds
            // one name.
            List<string> props = new List<string> { "ExerciseDate" };
            // BToListObject is given the property names in order and fills one ExpirationDateItem
            // per row from the bytes at startIndex onward.
            returnValue.ExpirationDateItems = TcpSocketHelper.BToListObject<ExpirationDateItem>(props.ToArray(), msg.ResponseContent, ref startIndex);
            return returnValue;
        }
        #endregion

        #region 期权 报价列表请求
        /// <summary>
        /// 期权 报价列表请求
        /// </summary>
        /// <param name="request">请求参数</param>
        /// <returns></returns>
        public QueryOptionListResponse QueryOptionListDate(QueryOptionListResquest request, string serviceKey = "")
        {
            QueryOptionListResponse queryOptionListResponse = new QueryOptionListResponse();
            queryOptionListResponse.QueryOptionListItems = new List<QueryOptionListItem>();
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            // This service id asks for the quote list, and its body layout depends on RequestType
            // as built in OptionListRequestToBytes.
            msg.ServiceId = (short)3334;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            msg.RequestContent = OptionListRequestToBytes(request);
            TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.ServiceTypeMain, serviceKey);
            // Here a reply whose body is empty also yields null, so the parser is never asked to
            // read a mask from zero bytes.
            if (response != null && response.ResponseContent != null && response.ResponseContent.Length > 0)
            {
                queryOptionListResponse = TcpSocketMsgToOptionListResponse(response);
            }
            else
            {
                queryOptionListResponse = null;
            }
            return queryOptionListResponse;
        }
        /// <summary>
        /// 期权 报价列表请求参数转byte
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private byte[] OptionListRequestToBytes(QueryOptionListResquest request)
        {
            List<byte> byteList = new List<byte>();
            // RequestType and RequestMark always lead the body, whatever the request type, so the
            // server can read the type before the rest.
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.RequestType));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));

            // RequestType chooses which single identifier follows: 0 is the contract code, 1 the
            // underlying code, 2 the market code and 3 the market type. Any other value adds no
            // identifier.
            switch (request.RequestType)
            {
                case 0:
                    //合约代码
                    byteList.AddRange(TcpSocketHelper.ValueToBytes(request.OptionLabel));
                    break;
                case 1:
                    //标的代码
                    byteList.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
                    break;
                case 2:
                    //市场代码
                    byteList.AddRange(TcpSocketHelper.ValueToBytes(request.MarketCode));
                    break;
                case 3:
                    //市场类型
                    byteList.AddRange(TcpSocketHelper.ValueToBytes(request.MarkertType));
                    break;
                default:
                    break;
            }
            // A contract lookup (type 0) ends after its code, while every other type, including
            // unknown ones, gets sort and paging fields. For example, type 1 produces type, mark,
            // stock label, sort field, sort type, deal type, contract type, start row and count,
            // in that order.
            if (request.RequestType != 0)
            {
                byteList.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
                // The cast makes the sort type occupy one byte on the wire, whatever width its
                // declared type has.
                byteList.AddRange(TcpSocketHelper.ValueToBytes((byte)request.SortType));
                byteList.AddRange(TcpSocketHelper.ValueToBytes(request.DealType));
                byteList.AddRange(TcpSocketHelper.ValueToBytes(request.ContractType));
                byteList.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
                byteList.AddRange(TcpSocketHelper.ValueToBytes(request.Numb));
            }
            // The field order above is the wire format, so adding or reordering a field changes
            // what the server reads.
            return byteList.ToArray();
        }
        /// <summary>
        /// 返回数据解析
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryOptionListResponse TcpSocketMsgToOptionListResponse(TcpSocketMsg msg)
        {
            QueryOptionListResponse returnValue = new QueryOptionListResponse()
            {
                QueryOptionListItems = new List<QueryOptionListItem>()
            };
            // The reply starts with a header of a long response mask and a short total row count,
            // read before any row data.
            int startIndex = 0;
            returnValue.ResponseMask = TcpSocketHelper.BToLong(msg.ResponseContent, ref startIndex);
            // TotalRowCount comes from a short, so it is the server's overall count, and the
            // number of rows parsed here can differ from it.
            returnValue.TotalRowCount = (int)TcpSocketHelper.BToShort(msg.ResponseContent, ref startIndex);
            // Convert.ToString(long, 2) drops leading zeros, so the padding puts the least
            // significant bit at index 31. For example, mask 5 gives "101" padded to 29 zeros plus
            // "101", so indices 31 and 29 are '1'. The indexing assumes the mask fits in 32 bits,
            // because a longer string would shift every index.
            string binMask = Convert.ToString(returnValue.ResponseMask, 2).PadLeft(32, '0');
            // Code and name are always present, so every row starts with them regardless of the
            // mask.
            List<string> props = new List<string> { "StockLabel", "StockName" };
            // Groups are appended from bit 0 (index 31) upward, and that order is the order of
            // fields inside each row. Moving a block changes which bytes fill which property. With
            // mask 5, each row holds StockLabel, StockName, PriceDigit, StockType, TurnoverUnit,
            // LastClosePrice, OpenPrice, HighPrice and LowPrice.
            if (binMask[31] == '1')
            {
                props.AddRange(new List<string> { "PriceDigit", "StockType", "TurnoverUnit", "LastClosePrice" });
            }
            if (binMask[30] == '1')
            {
                props.AddRange(new List<string> { "NewPrice" });
            }
            if (binMask[29] == '1')
            {
                props.AddRange(new List<string> { "OpenPrice", "HighPrice", "LowPrice" });
            }
            if (binMask[28] == '1')
            {
                props.AddRange(new List<string> { "Amount" });
            }
            if (binMask[27] == '1')
            {
                props.AddRange(new List<string> { "Volume" });
            }
            if (binMask[26] == '1')
            {
                // From here on, most groups pair a value with a separate digit field, which the
                // model keeps next to it.
                props.AddRange(new List<string> { "USAPrice", "USAPriceDigit" });
            }
            if (binMask[25] == '1')
            {
                props.AddRange(new List<string> { "Volatility", "VolatilityDigit" });
            }
            if (binMask[24] == '1')
            {
                props.AddRange(new List<string> { "SensibilityPrice", "SensibilityDigit" });
            }
            if (binMask[23] == '1')
            {
                props.AddRange(new List<string> { "TwiceSensibilityPrice", "TwiceSensibilityDigit" });
            }
            if (binMask[22] == '1')
            {
                props.AddRange(new List<string> { "TimeSensibility", "TimeSensibilityDigit" });
            }
            if (binMask[21] == '1')
            {
                props.AddRange(new List<string> { "VolatilitySensibility", "VolatilitySensibilityDigit" });
            }
            if (binMask[20] == '1')
            {
                props.AddRange(new List<string> { "FreeSensibilityPrice", "FreeSensibilityDigit" });
            }
            if (binMask[19] == '1')
            {
                props.AddRange(new List<string> { "Lever", "LeverDigit" });
            }
            if (binMask[18] == '1')
            {
                props.AddRange(new List<string> { "ValidLever", "ValidLeverDigit" });
            }
            if (binMask[17] == '1')
            {
                props.AddRange(new List<string> { "PremiumRate", "PremiumRateDigit" });
            }
            if (binMask[16] == '1')
            {
                props.AddRange(new List<string> { "TimeValue", "TimeValueDigit" });
            }
            if (binMask[15] == '1')
            {
                props.AddRange(new List<string> { "IntrinsicValue", "IntrinsicValueDigit" });
            }
            if (binMask[14] == '1')
            {
                props.AddRange(new List<string> { "TimeLoss", "TimeLossDigit" });
            }
            if (binMask[13] == '1')
            {
                // This bit brings three fields, not two, so it moves the offsets of all later
                // groups by one extra field.
                props.AddRange(new List<string> { "ValueType", "VirtualValue", "VirtualValueDigit" });
            }
            if (binMask[12] == '1')
            {
                props.AddRange(new List<string> { "Maturity", "MaturityDigit" });
            }
            if (binMask[11] == '1')
            {
                props.AddRange(new List<string> { "ExercisePrice", "ExerciseDigit" });
            }
            if (binMask[10] == '1')
            {
                props.AddRange(new List<string> { "FreeInterest", "FreeInterestDigit" });
            }
            if (binMask[9] == '1')
            {
                props.AddRange(new List<string> { "HistoricalVolatility", "HistoricalVolatilityDigit" });
            }
            if (binMask[8] == '1')
            {
                props.AddRange(new List<string> { "RateRisked", "RateRiskedDigit" });
            }
            if (binMask[7] == '1')
            {
                props.AddRange(new List<string> { "Step" });
            }
            if (binMask[6] == '1')
            {
                props.AddRange(new List<string> { "RightType" });
            }
            if (binMask[5] == '1')
            {
                props.AddRange(new List<string> { "ExerciseDate" });
            }
            if (binMask[4] == '1')
            {
                // The property names here, including "BugPrice" and "BugVolume" below, must match
                // the item's property names exactly, because the list reader is given names rather
                // than offsets.
                props.AddRange(new List<string> { "BugPrice", "SellPrice" });
            }
            if (binMask[3] == '1')
            {
                props.AddRange(new List<string> { "BugVolume", "SellVolume" });
            }
            if (binMask[2] == '1')
            {
                props.AddRange(new List<string> { "Inventory" });
            }
            if (binMask[1] == '1')
            {
                props.AddRange(new List<string> { "SettlementPrice" });
            }
            if (binMask[0] == '1')
            {
                // The highest bit tested (index 0) adds the last field of each row, and after this
                // the full name array is passed to BToListObject at the offset just past the
                // header.
                props.AddRange(new List<string> { "LastSettlementPrice" });
            }
            //合并数据
            returnValue.QueryOptionListItems = TcpSocketHelper.BToListObject<QueryOptionListItem>(props.ToArray(), msg.ResponseContent, ref startIndex);
            return returnValue;
        }
        #endregion

        #region 三请求一应答 合并期权哦啊价格序列、五档行情、竖屏行情、僚机定价
        /// <summary>
        /// 合并期权哦啊价格序列、五档行情、竖屏行情、僚机定价
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryOptionMergeListResponse QuertOptionMergeList(QueryOptionMergeListRequest request, string serviceKey = "")
        {
            QueryOptionMergeListResponse queryOptionMergeListResponse = new QueryOptionMergeListResponse();
            queryOptionMergeListResponse.OptionMergeListItems = new List<OptionMergeListItem>();
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            // This service id asks for the merged list, where each row pairs a buy-side and a
            // sell-side option of the same underlying.
            msg.ServiceId = (short)3335;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            msg.RequestContent = QuertOptionMergeRequestToBytes(request);
            TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.ServiceTypeMain, serviceKey);
            // As with the quote list, an empty body returns null rather than reaching the mask
            // parser.
            if (response != null && response.ResponseContent != null && response.ResponseContent.Length > 0)
            {
                queryOptionMergeListResponse = TcpSocketMsgToOptionMergeListResponse(response);
            }
            else
            {
                queryOptionMergeListResponse = null;
            }
            return queryOptionMergeListResponse;
        }
        /// <summary>
        /// 参数转换
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        private byte[] QuertOptionMergeRequestToBytes(QueryOptionMergeListRequest request)
        {
            List<byte> byteList = new List<byte>();

            // The body has a fixed layout with no type switch: label, date, mark, contract type,
            // sort field, direction byte, sort option type, start row and count.
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.StockLabel));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.Date));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.RequestMark));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.ContractType));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));

            // The direction is coded as one raw byte, with Descending sent as 0 and every other
            // value, which is Ascending for ListSortDirection, sent as 1. The quote-list request
            // casts its sort type instead.
            if (request.SortType == System.ComponentModel.ListSortDirection.Descending)
            {
                byteList.Add(0);
            }
            else
            {
                byteList.Add(1);
            }

            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.SortOptionType));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.StartRow));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(request.Numb));

            return byteList.ToArray();
        }

        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QueryOptionMergeListResponse TcpSocketMsgToOptionMergeListResponse(TcpSocketMsg msg)
        {
            QueryOptionMergeListResponse returnValue = new QueryOptionMergeListResponse()
            {
                OptionMergeListItems = new List<OptionMergeListItem>()
            };
            int startIndex = 0;
            // The header matches the quote list: a long mask, then a short total row count.
            returnValue.ResponseMask = TcpSocketHelper.BToLong(msg.ResponseContent, ref startIndex);
            returnValue.TotalRowCount = (int)TcpSocketHelper.BToShort(msg.ResponseContent, ref startIndex);
            // The same padding rule applies, so index 31 is bit 0 and the mask must fit in 32
            // bits.
            string binMask = Convert.ToString(returnValue.ResponseMask, 2).PadLeft(32, '0');

            // Every row starts with the labels and names of both legs, buy first and then sell,
            // whatever the mask.
            List<string> props = new List<string> { "BuyStockLabel", "BuyStockName", "SellStockLabel", "SellStockName" };

            // Most groups list the buy-side fields and then the sell-side ones, so each set bit
            // adds twice the fields of the matching quote-list group. Bit 0 here also brings a
            // single shared StockType ahead of the per-leg fields.
            if (binMask[31] == '1')
            {
                props.AddRange(new List<string> { "StockType", "BuyPriceDigit", "BuyTurnoverUnit", "BuyLastClosePrice", "SellPriceDigit", "SellTurnoverUnit", "SellLastClosePrice" });
            }
            if (binMask[30] == '1')
            {
                props.AddRange(new List<string> { "BuyNewPrice", "SellNewPrice" });
            }
            if (binMask[29] == '1')
            {
                props.AddRange(new List<string> { "BuyOpenPrice", "BuyHighPrice", "BuyLowPrice", "SellOpenPrice", "SellHighPrice", "SellLowPrice" });
            }
            if (binMask[28] == '1')
            {
                props.AddRange(new List<string> { "BuyAmount", "SellAmount" });
            }
            if (binMask[27] == '1')
            {
                // This group has four fields per row, because each leg gets both a volume and a
                // list volume.
                props.AddRange(new List<string> { "BuyVolume", "BuyListVolume", "SellVolume", "SellListVolume" });
            }
            if (binMask[26] == '1')
            {
                props.AddRange(new List<string> { "BuyUSAPrice", "BuyUSAPriceDigit", "SellUSAPrice", "SellUSAPriceDigit" });
            }
            if (binMask[25] == '1')
            {
                props.AddRange(new List<string> { "BuyVolatility", "BuyVolatilityDigit", "SellVolatility", "SellVolatilityDigit" });
            }
            if (binMask[24] == '1')
            {
                props.AddRange(new List<string> { "BuySensibilityPrice", "BuySensibilityDigit", "SellSensibilityPrice", "SellSensibilityDigit" });
            }
            if (binMask[23] == '1')
            {
                props.AddRange(new List<string> { "BuyTwiceSensibilityPrice", "BuyTwiceSensibilityDigit", "SellTwiceSensibilityPrice", "SellTwiceSensibilityDigit" });
            }
            if (binMask[22] == '1')
            {
                props.AddRange(new List<string> { "BuyTimeSensibility", "BuyTimeSensibilityDigit", "SellTimeSensibility", "SellTimeSensibilityDigit" });
            }
            if (binMask[21] == '1')
            {
                props.AddRange(new List<string> { "BuyVolatilitySensibility", "BuyVolatilitySensibilityDigit", "SellVolatilitySensibility", "SellVolatilitySensibilityDigit" });
            }
            if (binMask[20] == '1')
            {
                props.AddRange(new List<string> { "BuyFreeSensibilityPrice", "BuyFreeSensibilityDigit", "SellFreeSensibilityPrice", "SellFreeSensibilityDigit" });
            }
            if (binMask[19] == '1')
            {
                props.AddRange(new List<string> { "BuyLever", "BuyLeverDigit", "SellLever", "SellLeverDigit" });
            }
            if (binMask[18] == '1')
            {
                props.AddRange(new List<string> { "BuyValidLever", "BuyValidLeverDigit", "SellValidLever", "SellValidLeverDigit" });
            }
            if (binMask[17] == '1')
            {
                props.AddRange(new List<string> { "BuyPremiumRate", "BuyPremiumRateDigit", "SellPremiumRate", "SellPremiumRateDigit" });
            }
            if (binMask[16] == '1')
            {
                props.AddRange(new List<string> { "BuyTimeValue", "BuyTimeValueDigit", "SellTimeValue", "SellTimeValueDigit" });
            }
            if (binMask[15] == '1')
            {
                props.AddRange(new List<string> { "BuyIntrinsicValue", "BuyIntrinsicValueDigit", "SellIntrinsicValue", "SellIntrinsicValueDigit" });
            }
            if (binMask[14] == '1')
            {
                props.AddRange(new List<string> { "BuyTimeLoss", "BuyTimeLossDigit", "SellTimeLoss", "SellTimeLossDigit" });
            }
            if (binMask[13] == '1')
            {
                props.AddRange(new List<string> { "BuyValueType", "BuyVirtualValue", "BuyVirtualValueDigit", "SellValueType", "SellVirtualValue", "SellVirtualValueDigit" });
            }
            if (binMask[12] == '1')
            {
                props.AddRange(new List<string> { "BuyMaturity", "BuyMaturityDigit", "SellMaturity", "SellMaturityDigit" });
            }
            if (binMask[11] == '1')
            {
                // The exercise price is read once per row, not per leg, so both legs of a row
                // share one strike.
                props.AddRange(new List<string> { "ExercisePrice", "ExerciseDigit" });
            }
            if (binMask[10] == '1')
            {
                props.AddRange(new List<string> { "BuyFreeInterest", "BuyFreeInterestDigit", "SellFreeInterest", "SellFreeInterestDigit" });
            }
            if (binMask[9] == '1')
            {
                props.AddRange(new List<string> { "BuyHistoricalVolatility", "BuyHistoricalVolatilityDigit", "SellHistoricalVolatility", "SellHistoricalVolatilityDigit" });
            }
            if (binMask[8] == '1')
            {
                props.AddRange(new List<string> { "BuyRateRisked", "BuyRateRiskedDigit", "SellRateRisked", "SellRateRiskedDigit" });
            }
            if (binMask[7] == '1')
            {
                props.AddRange(new List<string> { "BuyStep", "SellStep" });
            }
            // Positions 6 and 5 are not tested in this parser, so those bits add no fields to a
            // merged row even when set.
            if (binMask[4] == '1')
            {
                props.AddRange(new List<string> { "BuyOptionBuyPrice1", "BuyOptionSellPrice1", "SellOptionBuyPrice1", "SellOptionSellPrice1" });
            }
            if (binMask[3] == '1')
            {
                props.AddRange(new List<string> { "BuyOptionBuyVolume", "BuyOptionSellVolume", "SellOptionBuyVolume", "SellOptionSellVolume" });
            }
            if (binMask[2] == '1')
            {
                // The inventory group adds a list-inventory field for each leg, as the volume
                // group does.
                props.AddRange(new List<string> { "BuyInventory", "BuyListInventory", "SellInventory", "SellListInventory" });
            }
            if (binMask[1] == '1')
            {
                props.AddRange(new List<string> { "BuySettlementPrice", "SellSettlementPrice" });
            }
            if (binMask[0] == '1')
            {
                props.AddRange(new List<string> { "BuyLastSettlementPrice", "SellLastSettlementPrice" });
            }
            // The full ordered name list drives BToListObject from the offset just after the
            // header, producing one OptionMergeListItem per row.
            returnValue.OptionMergeListItems = TcpSocketHelper.BToListObject<OptionMergeListItem>(props.ToArray(), msg.ResponseContent, ref startIndex);
            return returnValue;
        }
        #endregion

        #region 期权 行情页-合并期权产品信息
        /// <summary>
        /// 期权 行情页-合并期权产品信息
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="date"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QuertOptionInformationResponse QuertOptionMergeInformation(string stockLabel, int date, string serviceKey = "")
        {
            QuertOptionInformationResponse quertOptionInformationResponse = new QuertOptionInformationResponse();
            quertOptionInformationResponse.OptionInformationItems = new List<OptionInformationItem>();
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            // This request takes only the underlying code followed by an int date, built inline
            // rather than in a helper.
            msg.ServiceId = (short)3336;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            List<byte> byteList = new List<byte>();
            byteList.AddRange(TcpSocketHelper.ValueToBytes(stockLabel));
            byteList.AddRange(TcpSocketHelper.ValueToBytes(date));
            msg.RequestContent = byteList.ToArray();
            TcpSocketMsg response = TcpSocketManager.Instance.TcpRequest(msg, msg.ServiceId, ServiceTypeEnum.ServiceTypeMain, serviceKey);
            // Null is returned for a missing or empty reply, as in the other methods.
            if (response != null && response.ResponseContent != null && response.ResponseContent.Length > 0)
            {
                quertOptionInformationResponse = TcpSocketMsgToOptionInformationRespons(response);
            }
            else
            {
                quertOptionInformationResponse = null;
            }
            return quertOptionInformationResponse;
        }
        /// <summary>
        /// 数据解析
        /// </summary>
        /// <param name="msg"></param>
        /// <returns></returns>
        private QuertOptionInformationResponse TcpSocketMsgToOptionInformationRespons(TcpSocketMsg msg)
        {
            QuertOptionInformationResponse returnValue = new QuertOptionInformationResponse()
            {
                OptionInformationItems = new List<OptionInformationItem>()
            };
            int startIndex = 0;
            // The header is read strictly in this order: code, name, a one-byte price digit, two
            // ints for the latest and previous close prices, then a short StructureSize. Rows
            // start right after it.
            returnValue.StockLabel = TcpSocketHelper.BToString(msg.ResponseContent, ref startIndex);
            returnValue.StockName = TcpSocketHelper.BToString(msg.ResponseContent, ref startIndex);
            returnValue.PriceDigit = TcpSocketHelper.BToByte(msg.ResponseContent, ref startIndex);
            returnValue.NewPrice = TcpSocketHelper.BToInt(msg.ResponseContent, ref startIndex);
            returnValue.LastClosePrice = TcpSocketHelper.BToInt(msg.ResponseContent, ref startIndex);
            // StructureSize is read from the header, and reading it moves startIndex past those
            // bytes before the rows.
            returnValue.StructureSize = TcpSocketHelper.BToShort(msg.ResponseContent, ref startIndex);

            // Rows here have a fixed shape with no mask: 17 fields, the shared exercise price
            // first, then eight buy-side and eight sell-side values in matching order. The
            // "Invertory" spelling must stay as it is to match the item's property names.
            List<string> props = new List<string> {
                "ExercisePrice",
                "BuyLastPosition",
                "BuyPosition",
                "BuyLastInvertory",
                "BuyInvertory",
                "BuyLastVolume",
                "BuyVolume",
                "BuyLastAmount",
                "BuyAmount",
                "SellLastPosition",
                "SellPosition",
                "SellLastInvertory",
                "SellInvertory",
                "SellLastVolume",
                "SellVolume",
                "SellLastAmount",
                "SellAmount"
                };
            // Rows are read from the offset right after the fixed header until BToListObject
            // stops.
            returnValue.OptionInformationItems = TcpSocketHelper.BToListObject<OptionInformationItem>(props.ToArray(), msg.ResponseContent, ref startIndex);
            return returnValue;
        }
        #endregion

    }
}
