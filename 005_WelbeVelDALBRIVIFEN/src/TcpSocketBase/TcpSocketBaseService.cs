/*
 * Connects market sessions in two steps through the shared TcpSocketManager singleton. First it
 * opens a dispatch-service session and sends a protocol 1000 request. Then it closes that session
 * and opens a market-service session to one of the market hosts listed in the reply. The public
 * entry points try each configured dispatch host once, starting at a random index and wrapping
 * round, and stop at the first host that yields a working market session. All sessions are keyed
 * by serviceKey plus service type, so a dispatch session and a market session under the same key
 * can coexist. Other helpers close sessions, report session status, or fetch only the 1000 reply
 * without keeping any connection open.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.TcpSocketBase;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WelbeVel.DAL.BRIVIFEN.TcpSocketBase
{
	public class TcpSocketBaseService:DALServiceBase,ITcpSocketBase
	{
		/// <summary>
		/// Created empty in the constructor, so it is never null.
		/// </summary>
		public List<SubscribeRequest> SubscribeRequests { get; private set; }
        /// <summary>
        /// Each private init path has its own lock. Two calls to the same path run one after the
        /// other, while the two paths do not block each other.
        /// </summary>
        object LockInitDispatchSessionBaseMarket = new object();
        object LockInitDispatchSession = new object();
        public TcpSocketBaseService()
		{
			SubscribeRequests = new List<SubscribeRequest>();
		}
        /// <summary>
        /// Returns true once any configured dispatch host leads to a connected market session. The
        /// 1000 reply is handed back through tcpSocket1000Response, which the callee sets whenever
        /// a reply arrived, even if every market connection then fails.
        /// </summary>
        public bool InitServiceSessionBaseMarket(ServerConfig serverConfig, TcpSocket1000Request request, int requestWaitTime, int multiPartRequestWaitTime, Action<object[]> DispatchChanged, Action<object> ExceptionHandler, ref TcpSocket1000Response tcpSocket1000Response)
        {
            // A null config, null host list or empty host list skips straight to the error log and
            // returns false.
            if (serverConfig != null && serverConfig.ServiceHosts != null && serverConfig.ServiceHosts.Count > 0)
            {
                //随机选择起始行情地址
                int chooseBegin = (new Random()).Next(0, serverConfig.ServiceHosts.Count);
                for (int i = 0; i < serverConfig.ServiceHosts.Count; i++)
                {
                    // Wraps the index so each host is tried exactly once; e.g. Count = 3 and
                    // chooseBegin = 2 gives the order 2, 0, 1.
                    int choose = chooseBegin + i < serverConfig.ServiceHosts.Count
                        ? chooseBegin + i : (chooseBegin + i) - serverConfig.ServiceHosts.Count;
                    if (InitDispatchSessionBaseMarket(serverConfig.ServiceHosts[choose], serverConfig.ServiceKey,
                        serverConfig.ServiceTitle, request, requestWaitTime, multiPartRequestWaitTime, DispatchChanged, ExceptionHandler, ref tcpSocket1000Response))
                    {
                        return true;
                    }
                }
            }
            Logger.Error($"调度服务连接失败：{serverConfig?.ServiceKey}", null);
            return false;
        }
        /// <summary>
        /// Same host rotation as InitServiceSessionBaseMarket, but the 1000 reply is not returned
        /// to the caller and DispatchChanged is never invoked on this path.
        /// </summary>
        public bool InitServiceSessionBySelectedServerConfig(ServerConfig serverConfig, TcpSocket1000Request request, int requestWaitTime, int multiPartRequestWaitTime, Action<object[]> DispatchChanged, Action<object> ExceptionHandler)
        {
            if (serverConfig != null && serverConfig.ServiceHosts != null && serverConfig.ServiceHosts.Count > 0)
            {
                //随机选择起始行情地址
                int chooseBegin = (new Random()).Next(0, serverConfig.ServiceHosts.Count);
                for (int i = 0; i < serverConfig.ServiceHosts.Count; i++)
                {
                    int choose = chooseBegin + i < serverConfig.ServiceHosts.Count
                        ? chooseBegin + i : (chooseBegin + i) - serverConfig.ServiceHosts.Count;
                    if (InitDispatchSession(serverConfig.ServiceHosts[choose], serverConfig.ServiceKey, 
                        serverConfig.ServiceTitle, request, requestWaitTime, multiPartRequestWaitTime, DispatchChanged, ExceptionHandler))
                    {
                        return true;
                    }
                }
            }
            Logger.Error($"调度服务连接失败：{serverConfig?.ServiceKey}", null);
            return false;
        }
        /// <summary>
        /// 初始化一个调度服务
        /// </summary>
        private bool InitDispatchSessionBaseMarket(ServiceHost serviceHost, string serviceKey, string serviceTitle, TcpSocket1000Request request, int requestWaitTime, int multiPartRequestWaitTime, Action<object[]> DispatchChanged, Action<object> ExceptionHandler, ref TcpSocket1000Response tcpSocket1000Response)
        {
            // Serializes calls to this method so concurrent callers cannot interleave opening and
            // closing the dispatch session under the same serviceKey.
            lock (LockInitDispatchSessionBaseMarket)
            {
                // Starts as a failure value, so the method returns false unless a market session
                // is actually connected. This covers a failed dispatch connect, a null reply and a
                // reply with no market hosts.
                var status = ConnectStatusEnum.SocketException;
                try
                {
                    if (InitClientSession(serviceHost, ServiceTypeEnum.DispatchService, serviceKey, serviceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler) == ConnectStatusEnum.Success)
                    {
                        var response = GetResponse_Dispatch(request, serviceKey);
                        // The dispatch session is only needed for the single 1000 exchange, so it
                        // is closed before any market host is tried. Only the market session stays
                        // open.
                        CloseClientSession(serviceKey, ServiceTypeEnum.DispatchService);
                        //分发下去 //写到缓存里 其他函数去取值
                        if (response != null)
                        {
                            tcpSocket1000Response = response;
                            if (DispatchChanged != null)
                            {
                                // Subscribers receive [serviceKey, response] before any market
                                // connection is attempted, so they see the reply even if the
                                // market connect later fails.
                                DispatchChanged(new object[] { serviceKey, response });
                            }
                            if (response.MarketServiceHost != null && response.MarketServiceHost.Length > 0)
                            {
                                // The upper bound of Random.Next is exclusive, so the start index
                                // falls in 0 to Length - 2 (0 when there is a single host). The
                                // wrap below still visits every host once.
                                int chooseBegin = (new Random()).Next(0, response.MarketServiceHost.Length - 1);
                                for (int i = 0; i < response.MarketServiceHost.Length; i++)
                                {
                                    int choose = chooseBegin + i < response.MarketServiceHost.Length
                                        ? chooseBegin + i : (chooseBegin + i) - response.MarketServiceHost.Length;

                                    ServiceHost iSServicHost = new ServiceHost();
                                    string host = response.MarketServiceHost[choose].Substring(0, response.MarketServiceHost[choose].LastIndexOf(':'));
                                    iSServicHost.Host = host;
                                    iSServicHost.Port = response.MarketServiceHost[choose].Substring(response.MarketServiceHost[choose].LastIndexOf(':') + 1);
                                    // Market sessions inherit the API timeout of the dispatch host
                                    // that named them.
                                    iSServicHost.APITimeOut = serviceHost.APITimeOut;

                                    status = InitClientSession(iSServicHost, ServiceTypeEnum.MarketService, serviceKey, serviceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler);

                                    if (status == ConnectStatusEnum.Success)
                                    {
                                        // Stops at the first market host that connects; later
                                        // hosts in the list are not tried.
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    if (status != ConnectStatusEnum.Success)
                    {
                        Logger.Error($"初始化调度服务成功，所有行情连接均失败：{serviceHost.Host}:{serviceHost.Port}", null);
                    }
                    return status == ConnectStatusEnum.Success;
                }
                catch (Exception ex)
                {
                    Logger.Error($"初始化调度服务连接失败：{serviceHost.Host}:{serviceHost.Port}", ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// 初始化一个调度服务和一个行情服务
        /// </summary>
        private bool InitDispatchSession(ServiceHost serviceHost, string serviceKey, string serviceTitle, TcpSocket1000Request request, int requestWaitTime, int multiPartRequestWaitTime, Action<object[]> DispatchChanged, Action<object> ExceptionHandler)
        {
            // Serializes this path in the same way as the lock in InitDispatchSessionBaseMarket,
            // using its own lock object.
            lock (LockInitDispatchSession)
            {
                try
                {
                    if (InitClientSession(serviceHost, ServiceTypeEnum.DispatchService, serviceKey, serviceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler) == ConnectStatusEnum.Success)
                    {
                        var response = GetResponse_Dispatch(request, serviceKey);
                        CloseClientSession(serviceKey, ServiceTypeEnum.DispatchService);

                        // A null reply, a missing host array or an empty host array all fall
                        // through to the error log and return false.
                        if (response != null && response.MarketServiceHost != null && response.MarketServiceHost.Length > 0)
                        {
                            int chooseBegin = (new Random()).Next(0, response.MarketServiceHost.Length - 1);
                            for (int i = 0; i < response.MarketServiceHost.Length; i++)
                            {
                                // Same wrap-around as the other loops: with Length = 4 and
                                // chooseBegin = 1 the order is 1, 2, 3, 0.
                                int choose = chooseBegin + i < response.MarketServiceHost.Length ? chooseBegin + i : chooseBegin + i - response.MarketServiceHost.Length;
                                ServiceHost iSServicHost = new ServiceHost();
                                // Host and port come from the last ':' in the entry; an entry
                                // without one throws and ends in the catch below.
                                string host = response.MarketServiceHost[choose].Substring(0, response.MarketServiceHost[choose].LastIndexOf(':'));
                                iSServicHost.Host = host;
                                iSServicHost.Port = response.MarketServiceHost[choose].Substring(response.MarketServiceHost[choose].LastIndexOf(':') + 1);
                                iSServicHost.APITimeOut = serviceHost.APITimeOut;
                                if (InitClientSession(iSServicHost, ServiceTypeEnum.MarketService, serviceKey, serviceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler) == ConnectStatusEnum.Success)
                                {
                                    // Returns on the first market session that connects. The
                                    // dispatch session was already closed above, so only the
                                    // market session remains.
                                    return true;
                                }
                            }
                        }
                    }
                    Logger.Error($"初始化调度服务连接失败：{serviceHost.Host}:{serviceHost.Port}", null);
                    return false;
                }
                catch (Exception ex)
                {
                    Logger.Error($"初始化调度服务连接失败：{serviceHost.Host}:{serviceHost.Port}", ex);
                    return false;
                }
            }
        }
        /// <summary>
        /// 初始化一个客户端
        /// </summary>
        /// <param name="serviceHost">地址(ip:port)</param>
        /// <param name="serviceType">服务类型</param>
        /// <param name="serviceKey">服务唯一标识，使用BillViewName</param>
        /// <param name="ExceptionHandler">异常回调</param>
        public ConnectStatusEnum InitClientSession(ServiceHost serviceHost, ServiceTypeEnum serviceType, string serviceKey, string serviceTitle, int requestWaitTime, int multiPartRequestWaitTime, Action<object> ExceptionHandler)
        {
            // Forwards to the TcpSocketManager singleton, which holds the session keyed by
            // serviceKey and serviceType. The returned status is the only success signal callers
            // here check.
            return TcpSocketManager.Instance.InitClientSession(serviceHost, serviceType, serviceKey, serviceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler);
        }
        /// <summary>
        /// 关闭服务
        /// </summary>
        /// <param name="serviceKey">连接标识，默认为请求服务ID，带账户请求为BilViewName</param>
        public void CloseClientSession(string serviceKey, ServiceTypeEnum? serviceType = null)
        {
            // Passes the optional service type straight to the manager; callers in this class
            // always name DispatchService.
            TcpSocketManager.Instance.CloseClientSession(serviceKey, serviceType);
        }
        /// <summary>
        /// 关闭所有客户端
        /// </summary>
        public void CloseAllClientSession()
        {
            TcpSocketManager.Instance.CloseAllClientSession();
        }
        /// <summary>
        /// 请求调度服务授权
        /// </summary>
        private TcpSocket1000Response GetResponse_Dispatch(TcpSocket1000Request request, string serviceKey)
        {
            // Needs an open DispatchService session under serviceKey, so callers run it between
            // InitClientSession and CloseClientSession.
            TcpSocketMsg msgRequest = new TcpSocketMsg();
            msgRequest.IsSubscribe = false;
            // Service id 1000 selects the dispatch authorization exchange and is also passed as
            // the routing id to TcpRequest.
            msgRequest.ServiceId = 1000;
            msgRequest.MsgAttrs = 0;
            msgRequest.RequestContent = Convert1000ToBytes(request);
            var repuest = TcpSocketManager.Instance.TcpRequest(msgRequest, msgRequest.ServiceId, ServiceTypeEnum.DispatchService, serviceKey);
            // Yields null when no message came back or it had no body. Callers treat null as "no
            // market hosts".
            if (repuest != null && repuest.ResponseContent != null)
            {
                return ConvertBytesTo1000(repuest.ResponseContent);
            }
            return null;
        }
        /// <summary>
        /// 协议1000请求组装
        /// </summary>
        private byte[] Convert1000ToBytes(TcpSocket1000Request request)
        {
            // The reply is read by position, so the field order written here is part of the wire
            // format. Reordering or inserting fields would shift every later field.
            List<byte> requestByte = new List<byte>();
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.Version));
            //app 自定义字段
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.TerminalCode));
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.TerminalType));
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.UseFree));
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.NetworkSupporter));
            requestByte.AddRange(TcpSocketHelper.ValueToBytes(request.ServiceIds));
            return requestByte.ToArray();
        }
        /// <summary>
        /// 协议1000返回解析
        /// </summary>
        private TcpSocket1000Response ConvertBytesTo1000(byte[] bytes)
        {
            // pos is advanced by each reader, so every field starts where the previous one ended,
            // and the read order must match the server's layout exactly.
            int pos = 0;
            TcpSocket1000Response result = new TcpSocket1000Response();
            try
            {
                result.MarketServiceHost = TcpSocketHelper.BToStringArray(bytes, ref pos);
                result.TradeServiceHost = TcpSocketHelper.BToStringArray(bytes, ref pos);
                result.Notice = TcpSocketHelper.BToString(bytes, ref pos);
                result.NewVersion = TcpSocketHelper.BToString(bytes, ref pos);
                result.DownloadHost = TcpSocketHelper.BToString(bytes, ref pos);
                result.UpdateAlert = TcpSocketHelper.BToByte(bytes, ref pos);
                result.UpdateForce = TcpSocketHelper.BToByte(bytes, ref pos);
                result.AlertLogin = TcpSocketHelper.BToByte(bytes, ref pos);
                result.NetworkSupporterIp = TcpSocketHelper.BToByte(bytes, ref pos);
                result.UpdateStatisticsInterval = TcpSocketHelper.BToShort(bytes, ref pos);
                result.UpdateNotice = TcpSocketHelper.BToString(bytes, ref pos);
                result.NoticeCrc = TcpSocketHelper.BToShort(bytes, ref pos);
                result.NoticeShowType = TcpSocketHelper.BToChar(bytes, ref pos);
				result.DispatchHost=TcpSocketHelper.BToStringArray(bytes,ref pos);
            }
            catch (Exception ex)
            {
                // On a read failure the partly filled object is still returned, not null. Fields
                // read before the failure keep their values and the rest stay at their defaults;
                // e.g. bytes that end after TradeServiceHost leave Notice onward unset.
                Logger.Error("TCPSocketBase {0}", ex);
            }
            return result;
        }
        /// <summary>
        /// 获取所有客户端连接状态
        /// </summary>
        public List<ClientSessionStatus> GetAllClientSessionStatus()
        {
            // Returns an empty list rather than null when the manager has no session list.
            List<ClientSessionStatus> clientSessionStatus = new List<ClientSessionStatus>();
            if (TcpSocketManager.Instance.ClientSessions != null)
            {
                clientSessionStatus = Mapper.Map<ClientSession, ClientSessionStatus>(TcpSocketManager.Instance.ClientSessions);
            }
            return clientSessionStatus;
        }

        /// <summary>
        /// 获取指定客户端连接状态
        /// </summary>
        public List<ClientSessionStatus> GetSelectedClientSessionStatus(string serviceKey = "")
        {
            List<ClientSessionStatus> clientSessionStatus = new List<ClientSessionStatus>();
            if (TcpSocketManager.Instance.ClientSessions != null)
            {
                // Keeps only sessions whose ServiceKey equals the argument exactly. No match
                // leaves the empty list in place.
                var selected = TcpSocketManager.Instance.ClientSessions.FindAll(n => n.ServiceKey == serviceKey);
                if (selected != null && selected.Count > 0)
                {
                    clientSessionStatus = Mapper.Map<ClientSession, ClientSessionStatus>(selected);
                }
            }
            return clientSessionStatus;
        }

        public List<ClientSessionStatus> CheckTcpSocketStatus()
        {
            try
            {
                // Any exception from the manager becomes null, so callers must handle null as well
                // as an empty list.
                return TcpSocketManager.Instance.CheckTcpSocketStatus();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Fetches only the 1000 reply and leaves no connection open. It returns null if no host
        /// connects or the reply has no content.
        /// </summary>
        public TcpSocket1000Response GetDispatchServer1000Response(ServerConfig serverConfig, TcpSocket1000Request request, int requestWaitTime, int multiPartRequestWaitTime, Action<object[]> DispatchChanged, Action<object> ExceptionHandler)
        {
            TcpSocket1000Response response = null;
            if (serverConfig != null && serverConfig.ServiceHosts != null && serverConfig.ServiceHosts.Count > 0)
            {
                //随机选择起始行情地址
                int chooseBegin = (new Random()).Next(0, serverConfig.ServiceHosts.Count);
                for (int i = 0; i < serverConfig.ServiceHosts.Count; i++)
                {
                    int choose = chooseBegin + i < serverConfig.ServiceHosts.Count
                        ? chooseBegin + i : (chooseBegin + i) - serverConfig.ServiceHosts.Count;
                    try
                    {
                        // The first host that connects ends the loop, even when its reply turns
                        // out to be null.
                        if (InitClientSession(serverConfig.ServiceHosts[choose], ServiceTypeEnum.DispatchService, serverConfig.ServiceKey, serverConfig.ServiceTitle, requestWaitTime, multiPartRequestWaitTime, ExceptionHandler)
                        == ConnectStatusEnum.Success)
                        {
                            response = GetResponse_Dispatch(request, serverConfig.ServiceKey);
                            break;
                        }
                    }
                    catch (Exception)
                    {
                        Logger.Error($"调度服务连接失败：{serverConfig.ServiceKey}", null);
                        //继续循环初始化下一个
                    }
                    finally
                    {
                        // Runs after every attempt, whether it connected, failed or threw, so no
                        // dispatch session is left open under this key.
                        CloseClientSession(serverConfig.ServiceKey, ServiceTypeEnum.DispatchService);
                    }
                }
            }
            return response;
        }
    }
}
