/*
 * Fetches the fund FOF quote list over TCP service 2993 and turns the binary reply into a
 * QueryFundFOFResponse. QueryFundFOFList maps the caller's request to a Tcp2993Request and
 * serializes it with ConvertRequest2993ToBytes. It then sends it through the shared
 * TcpSocketManager instance. Only when the reply has a body does it parse it with
 * ConvertTcpSocketMsgToTcp2993Response and scale the raw integers in
 * ConvertTcp2993ResponseToQueryFundFOFResponse. The private helpers are called in that order and
 * keep no state between calls.
 */
using WelbeVel.Base;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.Entity;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.Fund
{
    using Base = WelbeVel.Base;
    public class FundService : DALServiceBase, WelbeVel.DAL.Fund.IFund
    {
        #region 基金；FOF行情列表
        /// <summary>
        /// 获取基金FOF行情列表
        /// </summary>
        /// <param name="request"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryFundFOFResponse QueryFundFOFList(QueryFundFOFRequest request, string serviceKey = "")
        {
            // Returned unchanged when the reply is null or empty, so callers get a fresh response
            // object rather than null.
            QueryFundFOFResponse rsp = new QueryFundFOFResponse();

            WelbeVel.DAL.BRIVIFEN.Entity.Tcp2993Request request2993 = new Entity.Tcp2993Request();
            // The mapped object replaces the one created on the line above; only its four fields
            // are later serialized.
            request2993 = Base.Mapper.Map<QueryFundFOFRequest, Tcp2993Request>(request);

            // A one-shot, non-subscribing request whose attribute bits come from a default
            // MsgAttrModel.
            TcpSocketMsg msg = new TcpSocketMsg();
            msg.IsSubscribe = false;
            msg.ServiceId = 2993;
            msg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            msg.RequestContent = this.ConvertRequest2993ToBytes(request2993);
            // The original request object travels with the message alongside its serialized bytes.
            msg.RequestObject = request;
            // The service id is passed both in the message and as an argument, and serviceKey,
            // empty by default, is forwarded unchanged.
            TcpSocketMsg rspMsg = WelbeVel.DAL.BRIVIFEN.Common.TcpSocketManager.Instance.TcpRequest(msg, 2993, ServiceTypeEnum.TcpStp, serviceKey);

            // Both conversions run only when at least one byte came back; a null message or empty
            // body skips them.
            if (rspMsg != null && rspMsg.ResponseContent != null && rspMsg.ResponseContent.Length > 0)
            {
                Tcp2993Response rspData = ConvertTcpSocketMsgToTcp2993Response(rspMsg);

                rsp = ConvertTcp2993ResponseToQueryFundFOFResponse(rspData);
            }

            return rsp;

        }

        /// <summary>
        /// 转成分类请求的信息体
        /// </summary>
        /// <param name="request">Tcp2993Request 请求体</param>
        /// <returns>转换类后的结果</returns>
        private byte[] ConvertRequest2993ToBytes(Tcp2993Request request)
        {
            #region B，信息体格式（Little Endian）
            //char SortFieldId ; //1B，排序字段ID，内码字段中的序号，
            //// 如0-1109号字段，参考 附表1.6
            //Then Follows Structure:
            //Char SortType ;//1B，排序方式，0=升序，1=降序
            //Short StartSeq ;//2B，起始位置，0=第一条
            //Short RowCount ;//2B，显示条数，0=显示全部
            #endregion

            List<byte> msgBytes = new List<byte>();
            // Appended in wire order: sort field id and sort type as one byte each, then start
            // position and row count as two-byte shorts, six bytes in all; reordering these lines
            // changes what the server reads.
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortFieldId));
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.SortType));
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.StartSeq));
            msgBytes.AddRange(TcpSocketHelper.ValueToBytes(request.RowCount));

            return msgBytes.ToArray();

        }


        /// <summary>
        /// 转换2993返回的字段对应类
        /// </summary>
        /// <param name="msg">2993回包</param>
        /// <returns>转换类后的报文</returns>
        private Tcp2993Response ConvertTcpSocketMsgToTcp2993Response(TcpSocketMsg msg)
        {
            #region A，TCP+信息体，以下信息
            //Short Count; //前端显示条数， LittleEndian
            //Structure
            //{
            //String Stock-label;// 代码（同UST分类的传输）
            //String Stock-name; //名称（同UST分类的传输）
            //String FollowIndex; //跟踪指数（同UST分类的传输）
            //Int LastClosePrice; //昨收, 4B，LittleEndian
            //Int OpenPrice; //开, 4B，LittleEndian
            //Int NewPrice; //现, 4B，LittleEndian
            //Int HighPrice; //高, 4B，LittleEndian
            //Int LowPrice; //低, 4B，LittleEndian
            //MWORD Amount; //额, 2B，LittleEndian根据不同大小，动态决定结果分配的字节数
            //MWORD Volume; //量, 2B，LittleEndian根据不同大小，动态决定结果分配的字节数
            //MWORD NetValueRealTme; //基金（FOF）单位净值（实时）,MWORD（字节和精度待确认）
            //沪深上市的指数基金为零
            //MWORD Premium; //溢价,溢价 = （当日收盘价—当日基金单位净值）/当日基金单位净值*100%
            //MWORD IndexRoseRate; //指数涨幅，MWORD（字节和精度待确认）
            //沪深上市的指数基金为零
            //MWORD TurnoverRate; //换手率，（成交股数/截至报告期期末基金份额总额）*100%
            //MWORD VolPercentage ; //量比,当日累计成交量/4日平均累计成交量
            //MWORD PurchaseFee; //申购费率,对于开放式基金，例如100万对应的费率
            //沪深上市基金为零
            //MWORD RedemptionFee; //赎回费率,对于开放式基金，例如100万对应的费率
            //沪深上市基金为零
            //}[Count]
            #endregion

            byte[] responseContent = msg.ResponseContent;
            Tcp2993Response response = new Tcp2993Response();
            // offSet is passed by reference to every helper read, so each read moves it past the
            // bytes it consumed.
            int offSet = 0;
            response.TotalRowCount = TcpSocketHelper.BToShort(responseContent, ref offSet);//前端显示条数
            // The names fix the order in which BToListObject fills each Tcp2993ResponseItem from
            // the reply, so they must follow the server's field order; PriceDigit is read between
            // FollowIndex and LastClosePrice.
            string[] strResultFormat = { "FundLabel", "FundName", "FollowIndex", 
                                          "PriceDigit",//精度
                                         "LastClosePrice",
                                         "OpenPrice",
                                         "NewPrice",
                                         "HighPrice",
                                         "LowPrice",
                                         "Amount",//额
                                         "Volume",//量
            "NetValueRealTme",//基金单位份额(实时)
            "Premium",//溢价
            "IndexRoseRate",//指数涨幅
            "TurnoverRate",//换手率
            "VolPercentage",//量比
            "PurchaseFee",//申购费率
            "RedemptionFee"//赎回费率
                                     };
            // Items are decoded from wherever the leading row count left the offset.
            response.FundFOFLst = TcpSocketHelper.BToListObject<Tcp2993ResponseItem>(strResultFormat, responseContent, ref offSet);

            return response;
        }

        /// <summary>
        /// 2993转换为DAL层的实体对象
        /// </summary>
        /// <param name="rsp">2993获取返回的TCP请求返回的实体</param>
        /// <returns>返回转换后的请求实体</returns>
        private QueryFundFOFResponse ConvertTcp2993ResponseToQueryFundFOFResponse(Tcp2993Response rsp)
        {
            QueryFundFOFResponse response = new QueryFundFOFResponse();
            // The list is created up front so callers see an empty list, not null, when the reply
            // held no items.
            response.FundFOFLst = new List<QueryFundFOFItem>();
            response.TotalRowCount = rsp.TotalRowCount;

            if (rsp.FundFOFLst != null && rsp.FundFOFLst.Count > 0)
            {
                foreach (var item in rsp.FundFOFLst)
                {
                    QueryFundFOFItem reItem = new QueryFundFOFItem();
                    reItem.FundLabel = item.FundLabel;
                    reItem.FundName = item.FundName;
                    reItem.FollowIndex = item.FollowIndex;
                    reItem.PriceDigit = item.PriceDigit;
                    // Prices arrive as integers scaled by ten to the power PriceDigit; with
                    // PriceDigit 3 the divisor is 1000, so a raw LastClosePrice of 12345 becomes
                    // 12.345.
                    decimal PriceDigit = DataConvert.Object2Decimal(Math.Pow(10, item.PriceDigit), decimal.Zero);//报价小数点
                    reItem.LastClosePrice = DataConvert.Object2Decimal(item.LastClosePrice, decimal.Zero) / PriceDigit;//昨收
                    reItem.OpenPrice = DataConvert.Object2Decimal(item.OpenPrice, decimal.Zero) / PriceDigit;//开
                    reItem.NewPrice = DataConvert.Object2Decimal(item.NewPrice, decimal.Zero) / PriceDigit;//现
                    reItem.HighPrice = DataConvert.Object2Decimal(item.HighPrice, decimal.Zero) / PriceDigit;//高
                    reItem.LowPrice = DataConvert.Object2Decimal(item.LowPrice, decimal.Zero) / PriceDigit;//低
                    // Amount and Volume are decoded from their MWORD form by
                    // DataConvert.MWORD2Long instead of being divided.
                    reItem.Amount = DataConvert.MWORD2Long(item.Amount);//额
                    reItem.Volume = DataConvert.MWORD2Long(item.Volume);//量
                    // Net value uses a fixed divisor of 10000 regardless of PriceDigit, so a raw
                    // 15230 gives 1.523.
                    reItem.NetValueRealTme = DataConvert.Object2Decimal(item.NetValueRealTme, decimal.Zero) / 10000;//基金单位净值
                    // Premium is divided by 1000 while the remaining rate fields use 100; for
                    // example a raw TurnoverRate of 256 becomes 2.56.
                    reItem.Premium = DataConvert.Object2Decimal(item.Premium, decimal.Zero) / 1000;//溢价率
                    reItem.IndexRoseRate = DataConvert.Object2Decimal(item.IndexRoseRate, decimal.Zero) / 100;//指数涨跌幅
                    reItem.TurnoverRate = DataConvert.Object2Decimal(item.TurnoverRate, decimal.Zero) / 100;//换手率
                    reItem.VolPercentage = DataConvert.Object2Decimal(item.VolPercentage, decimal.Zero) / 100;//量比
                    reItem.PurchaseFee = DataConvert.Object2Decimal(item.PurchaseFee, decimal.Zero) / 100;//申购费率
                    reItem.RedemptionFee = DataConvert.Object2Decimal(item.RedemptionFee, decimal.Zero) / 100;//赎回费率
                    response.FundFOFLst.Add(reItem);
                }
            }
            return response;

        }
        #endregion
    }
}
