/*
 * Sends market-data service 2681 as a single request/reply and decodes the reply into a
 * QueryRenewStockLabelResponse. The request body is just the serialized stock code. The reply is
 * read in order with one shared position cursor: a string first, then an int date.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity.Universal;
using WelbeVel.DAL.Universal;
using WelbeVel.Model;

namespace WelbeVel.DAL.BRIVIFEN.Universal
{
    public partial class UniversalService : DALServiceBase, IUniversal
    {
        #region 换标查询
        /// <summary>
        /// 换标查询（服务2681）：请求为股票代码；应答为新股票代码（string，未换标时为空串）和上市日期
        /// （int，yyyyMMdd，0表示无）。
        /// </summary>
        /// <param name="stockLabel"></param>
        /// <param name="serviceKey"></param>
        /// <returns></returns>
        public QueryRenewStockLabelResponse QueryRenewStockLabel(string stockLabel, string serviceKey = "")
        {
            QueryRenewStockLabelResponse response = new QueryRenewStockLabelResponse();

            TcpSocketMsg tcpMsg = new TcpSocketMsg();
            // IsSubscribe is false, so the reply comes back as the return value of TcpRequest.
            tcpMsg.IsSubscribe = false;
            tcpMsg.ServiceId = (short)2681;
            tcpMsg.MsgAttrs = TcpSocketHelper.MsgAttrToShort(new MsgAttrModel());
            tcpMsg.RequestContent = TcpSocketHelper.ValueToBytes(stockLabel);
            tcpMsg.RequestObject = stockLabel;

            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("request 2681（换标查询）: code:{0}", stockLabel);
            }

            TcpSocketMsg msg = TcpSocketManager.Instance.TcpRequest(tcpMsg, (short)2681, ServiceTypeEnum.MarketDataService, serviceKey);
            // A null or empty reply leaves the response with its default fields instead of
            // throwing.
            if (msg != null && msg.ResponseContent != null && msg.ResponseContent.Length > 0)
            {
                int pos = 0;
                response.NewStockLabel = TcpSocketHelper.BToString(msg.ResponseContent, ref pos);
                // pos has already moved past the string, so the int is read next. For example,
                // 20240305 becomes 2024-03-05, while 0 gives "0", which fails the yyyyMMdd parse
                // and leaves ListingDate null.
                response.ListingDate = DataConvert.ToNullableDateTime(TcpSocketHelper.BToInt(msg.ResponseContent, ref pos).ToString(), "yyyyMMdd");
            }
            return response;
        }
        #endregion
    }
}
