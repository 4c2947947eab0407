/*
 * Keeps a process-wide registry of TCP client sessions, identified by service type and service
 * key, and routes plain, multi-part, subscribe and unsubscribe calls to a matching connected
 * session through a new TcpSocketRequester for each call. Sessions enter through
 * InitClientSession, which first closes and removes any session with the same key and type.
 * Subscriptions are remembered under a lock so that ReSubscribe can send them again on whichever
 * session is connected later. Request ids come from a counter per type, key and service id that
 * wraps within one byte and skips a few values. A static timer forces a garbage collection every
 * 30 seconds.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Timers;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public class TcpSocketManager
    {
        public TcpSocketManager()
        {
        }
        /// <summary>
        /// Created and started by the static constructor and never stopped here, so its Elapsed
        /// handler keeps firing every 30 seconds for the life of the process.
        /// </summary>
        public static System.Timers.Timer timersTimer;

        /// <summary>
        /// InitClientSession keeps at most one entry per key and type by closing and removing
        /// earlier matches before adding. Lookups only return entries whose ConnectStatus is
        /// Connected.
        /// </summary>
        public List<ClientSession> ClientSessions { get; private set; } = new List<ClientSession>();

        /// <summary>
        /// Used when a caller passes zero or a negative wait. InitClientSession overwrites these
        /// only with positive values, and they are shared by every session, so the last
        /// initialisation wins.
        /// </summary>
        private int defaultRequestWaitTime = 10000;
        private int defaultMultiPartRequestWaitTime = 20000;
        /// <summary>
        /// Counters behind GetServiceRequestIdByServiceId, keyed "type-key-serviceId" and guarded
        /// by locking the dictionary itself.
        /// </summary>
        private Dictionary<string, int> ServiceRequestIds = new Dictionary<string, int>();
        //关于订阅请求
        public List<SubscribeRequest> SubscribeRequests { get; private set; } = new List<SubscribeRequest>();

        /// <summary>
        /// Guards SubscribeRequests in TcpSubscribe, TcpUnSubscribe and ReSubscribe, so a replay
        /// never runs while an entry is being replaced or removed.
        /// </summary>
        private object subscribeRequestLock = new object();



        static TcpSocketManager()
        {
            timersTimer = new System.Timers.Timer();
            timersTimer.Enabled = true;
            timersTimer.Interval = 30 * 1000;
            timersTimer.Elapsed += new System.Timers.ElapsedEventHandler(timersTimer_Elapsed);
        }

        /// <summary>
        /// The shared instance most callers use. The constructor is public, so any other instance
        /// gets its own session list, subscriptions and counters.
        /// </summary>
        private static readonly TcpSocketManager _Manager = new TcpSocketManager();
        public static TcpSocketManager Instance
        {
            get { return _Manager; }
        }

        private static void timersTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            GC.Collect();
        }

        /// <summary>
        /// Example: passing 0 and 30000 keeps the request wait at 10000 and raises the multi-part
        /// wait to 30000. The returned status is the one the new session reports just after
        /// construction.
        /// </summary>
        public ConnectStatusEnum InitClientSession(ServiceHost serviceHost, ServiceTypeEnum serviceType, string serviceKey, string serviceTitle, int requestWaitTime, int multiPartRequestWaitTime, Action<object> ExceptionHandler)
        {
            if (requestWaitTime>0)
            {
                defaultRequestWaitTime = requestWaitTime;
            }

            if (multiPartRequestWaitTime > 0)
            {
                defaultMultiPartRequestWaitTime = multiPartRequestWaitTime;
            }
            ClientSession session = new ClientSession(serviceHost, serviceType, serviceKey, serviceTitle, ExceptionHandler);
            AddClientSession(serviceType, serviceKey, session);

            return session.ConnectStatus;
        }


        private void AddClientSession(ServiceTypeEnum serviceType, string serviceKey, ClientSession clientSession)
        {
             // Closing first means a re-initialised key replaces its old session instead of
             // sitting beside it.
             CloseClientSession(serviceKey, serviceType);

                ClientSessions.Add(clientSession);
        }

        public void CloseClientSession(string serviceKey, ServiceTypeEnum? serviceType)
        {
            try
            {
                // A null serviceType matches every type for that key, so one call can drop all
                // sessions sharing the key.
                List<ClientSession> sessions = ClientSessions.FindAll(n => n.ServiceKey == serviceKey && (n.ServiceType == serviceType || !serviceType.HasValue));
                if (sessions != null && sessions.Count > 0)
                {
                    foreach (ClientSession session in sessions)
                    {
                        session.ConnectStatus = ConnectStatusEnum.disconnected;
                        session.CloseClientSession();
                    }
                }
            }
            catch (Exception e)
            {
                
            }
            finally
            {
                // Runs even if closing a session throws, so matching entries always leave the
                // list. The exception itself is swallowed.
                ClientSessions.RemoveAll(n => n.ServiceKey == serviceKey && (n.ServiceType == serviceType || !serviceType.HasValue));
            }
      
        }

        public void CloseAllClientSession()

        {
            try
            {
                // If a close throws partway through the loop, the exception is swallowed and Clear
                // is skipped, so the remaining sessions stay in the list.
                if (ClientSessions != null && ClientSessions.Count > 0)
                {

                    foreach (ClientSession session in ClientSessions)
                    {
                        session.ConnectStatus = ConnectStatusEnum.disconnected;
                        session.CloseClientSession();
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("关闭连接：CloseAllClientSession");
                        }

                    }
                    ClientSessions.Clear();
                }
            }catch(Exception e)
            {

            }
   
        }


        /// <summary>
        /// Returns null at once when no connected session matches. Otherwise it hands over to the
        /// session overload, which stamps a fresh request id.
        /// </summary>
        public TcpSocketMsg TcpRequest(TcpSocketMsg request, Int16 serviceId, ServiceTypeEnum serviceType, string serviceKey = "", int waitOut = 0)
        {
            if (waitOut <= 0)
            {
                waitOut = defaultRequestWaitTime;
            }

            ClientSession session = GetClientSessionByServiceTypeKey(serviceType, serviceKey);
            if (session == null)
            {
                return null;
            }
            return TcpRequest(request, serviceType, serviceKey, session, waitOut);
        }

        public TcpSocketMsg TcpRequest(TcpSocketMsg request, ServiceTypeEnum serviceType, string serviceKey, ClientSession session, int waitOut = 0)
        {
            if (waitOut <= 0)
            {
                waitOut = defaultRequestWaitTime;
            }
            TcpSocketRequester requester = new TcpSocketRequester();
            // Overwrites any RequestId the caller set with the next counter value for this type,
            // key and request.ServiceId.
            request.RequestId = GetServiceRequestIdByServiceId(serviceType, serviceKey, request.ServiceId);

            return requester.TcpRequest(request, session, waitOut);
        }


        /// <summary>
        /// Unlike the session overload, this one keeps the caller's RequestId and passes the lookup
        /// result to the requester without checking it for null.
        /// </summary>
        public TcpSocketMsg TcpRequest(TcpSocketMsg request, ServiceTypeEnum serviceType, string serviceKey = "", int waitOut = 0)
        {
            if (waitOut <= 0)
            {
                waitOut = defaultRequestWaitTime;
            }


            ClientSession session = GetClientSessionByServiceTypeKey(serviceType, serviceKey);


            TcpSocketRequester requester = new TcpSocketRequester();
            return requester.TcpRequest(request, session, waitOut);
        }

        /// <summary>
        /// Uses the longer multi-part default wait. Results are delivered to method rather than
        /// returned.
        /// </summary>
        public void TcpMutlPartRequest(TcpSocketMsg request, Action<object> method, ServiceTypeEnum serviceType, string serviceKey = "", int waitOut = 0)
        {
            if (waitOut <= 0)
            {
                waitOut = defaultMultiPartRequestWaitTime;
            }

            ClientSession session = GetClientSessionByServiceTypeKey(serviceType, serviceKey);

            TcpMutlPartRequest(request, method, serviceType, session, waitOut);

        }

        public void TcpMutlPartRequest(TcpSocketMsg request, Action<object> method,  ServiceTypeEnum serviceType, ClientSession session, int waitOut = 0)
        {
            if (waitOut <= 0)
            {
                waitOut = defaultMultiPartRequestWaitTime;
            }
            TcpSocketRequester requester = new TcpSocketRequester();
              requester.TcpMutlPartRequest(request, session, method, waitOut);
          
           
        }

        public byte? TcpSubscribe(TcpSocketMsg request, Action<object> method, ServiceTypeEnum serviceType, string serviceKey = "")
        {
            ClientSession session = GetClientSessionByServiceTypeKey(serviceType, serviceKey);

            return TcpSubscribe(request, method,serviceType, session);

        }

        /// <summary>
        /// The subscription is recorded before it is sent, so ReSubscribe can replay it even if
        /// this send fails. An earlier entry with the same ServiceId and RequestId is replaced
        /// rather than duplicated. The entry is stored with the key of the given session, so
        /// ReSubscribe will look it up with that key.
        /// </summary>
        public byte? TcpSubscribe(TcpSocketMsg request, Action<object> method, ServiceTypeEnum serviceType, ClientSession session)

        {
            lock (subscribeRequestLock)
            {
                // Removing before adding keeps at most one remembered subscription per ServiceId
                // and RequestId pair, so re-subscribing never duplicates a replay.
                this.SubscribeRequests.RemoveAll(n => n.ServiceId == request.ServiceId && n.RequestId == request.RequestId);
                this.SubscribeRequests.Add(new SubscribeRequest(request, request.ServiceId, request.RequestId, method, serviceType, session != null ? session.ServiceKey : ""));

            }

            TcpSocketRequester requester = new TcpSocketRequester();
            // The byte? comes straight from the requester. The remembered entry stays even when
            // this send fails.
            return requester.TcpSubscribe(request, session, method);

        }




        public bool TcpUnSubscribe(TcpSocketMsg request, ServiceTypeEnum serviceType, string serviceKey = "")
        {
            ClientSession session = GetClientSessionByServiceTypeKey(serviceType, serviceKey);

            return TcpUnSubscribe(request, serviceType, session);
        }

        public bool TcpUnSubscribe(TcpSocketMsg request, ServiceTypeEnum serviceType, ClientSession session)
        {
            byte requestId = request.RequestId;
           
            bool result;
            // The send and the removal share the lock, so ReSubscribe cannot replay an entry
            // between a successful unsubscribe and its removal. On failure the entry is kept and
            // will be replayed.
            lock (subscribeRequestLock)
            {
                TcpSocketRequester requester = new TcpSocketRequester();
                result = requester.TcpUnSubscribe(request, session);
                if (result)
                {
                    this.SubscribeRequests.RemoveAll(n => n.ServiceId == request.ServiceId && n.RequestId == request.RequestId);
                }
            }
            return result;


        }

        /// <summary>
        /// Sends every remembered subscription again on its current session, for example after
        /// sessions have been replaced. A subscription that has no connected session is skipped
        /// on this pass, and the subscriptions after it are still re-sent.
        /// </summary>
        public void ReSubscribe()
        {
            lock (subscribeRequestLock)
            {
                if (this.SubscribeRequests != null && this.SubscribeRequests.Count > 0)
                {
                    foreach (var n in this.SubscribeRequests)
                    {
                        // Looks up by the stored key, so for non-Monitor types the "Base" fallback
                        // may replay the subscription on a different session than the original.
                        ClientSession session = GetClientSessionByServiceTypeKey(n.ServiceType, n.ServiceKey);
                        if (session == null)
                        {
                            continue;
                        }

                        TcpSocketRequester requester = new TcpSocketRequester();
                        requester.TcpSubscribe(n.Request, session, n.Method);
                    }
                }
            }
            

        }

        /// <summary>
        /// Probes each session with a ServiceId 0 request and a fixed wait of 5000. A response with
        /// content marks it Connected, while a null response or an exception marks it disconnected.
        /// Sessions not currently Connected are reported with their mapped status, unprobed. The
        /// finally block adds exactly one status per session.
        /// </summary>
        public List<ClientSessionStatus> CheckTcpSocketStatus()
        {
            List<ClientSessionStatus> clientSessions = new List<ClientSessionStatus>();
            if (this.ClientSessions != null && this.ClientSessions.Count > 0)
            {
                foreach (var n in this.ClientSessions)
                {
                    TcpSocketMsg request = new TcpSocketMsg
                    {
                        IsSubscribe = false,
                        ServiceId = 0,
                        MsgAttrs = 0,
                        RequestContent = null

                    };

                    ClientSessionStatus session = new ClientSessionStatus();
                    // The object from the previous line is replaced by the mapped copy.
                    session = Mapper.Map<ClientSession, ClientSessionStatus>(n);
                    try
                    {


                        if (n.ConnectStatus == ConnectStatusEnum.Connected)
                        {
                            TcpSocketRequester requester = new TcpSocketRequester();
                            // Each probe takes a fresh id from the counter for service id 0, so
                            // probes advance that counter too.
                            request.RequestId = GetServiceRequestIdByServiceId(n.ServiceType, n.ServiceKey, 0);
                            var response = requester.TcpRequest(request, n, 5000);
                            if (response != null && response.ResponseContent != null)
                            {
                                session.ConnectStatus = WelbeVel.Model.ConnectStatusEnum.Connected;
                            }
                            else
                            {
                                session.ConnectStatus = WelbeVel.Model.ConnectStatusEnum.disconnected;
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        session.ConnectStatus = WelbeVel.Model.ConnectStatusEnum.disconnected;
                    }
                    finally
                    {

                        clientSessions.Add(session);
                    }

                }
            }

            return clientSessions;
        }

        /// <summary>
        /// Only Connected sessions are returned, and null when none qualify. Monitor requires an
        /// exact key match. Other types accept an exact key, or, when the key is empty, a key
        /// starting with "Base". If nothing matches, they fall back to any connected "Base" session
        /// of the type. Example: key "B2" with no connected "B2" but a connected "Base1" returns
        /// "Base1".
        /// </summary>
        private ClientSession GetClientSessionByServiceTypeKey(ServiceTypeEnum serviceType, string serviceKey)
        {
            ClientSession session;
            if (serviceType == ServiceTypeEnum.Monitor)
            {
                session = ClientSessions.FirstOrDefault(n => n.ServiceType == serviceType && n.ServiceKey == serviceKey && n.ConnectStatus == ConnectStatusEnum.Connected);
            }
            else
            {
                session = ClientSessions.FirstOrDefault(n => n.ServiceType==serviceType && ((string.IsNullOrEmpty(serviceKey) && n.ServiceKey.StartsWith("Base")) || n.ServiceKey == serviceKey) && n.ConnectStatus == ConnectStatusEnum.Connected);
                if (session==null)
                {
                    session =  ClientSessions.FirstOrDefault(n => n.ServiceType==serviceType &&n.ServiceKey.StartsWith("Base") && n.ConnectStatus == ConnectStatusEnum.Connected);
                }
            }

            return session;
        }

        private byte GetServiceRequestIdByServiceId(ServiceTypeEnum serviceType, string serviceKey, Int16 serviceId)
        {
            byte requestId = (byte)0;
            lock (ServiceRequestIds)
            {
                if (serviceType == ServiceTypeEnum.Monitor)
                {
                    // Monitor requests always carry this fixed id and never touch the counters.
                    requestId = (byte)0x7b;
                }
                else
                {
                    //每个服务类型都对应一个serviceid，然后每个serviceId都对应一个请求id，这个请求id依次递增 
                    var key = serviceType.ToString() + "-" + serviceKey + "-" + serviceId.ToString();
                    if (ServiceRequestIds.ContainsKey(key))
                    {
                        // A new key starts at 1 and each later call adds one, giving 1, 2, 3 and
                        // so on.
                        ServiceRequestIds[key] += 1;
                    }
                    else
                    {
                        ServiceRequestIds.Add(key, 1);
                    }


                    // Wraps into byte range. Example: a stored 255 becomes 256, then 0, and the
                    // next step bumps it to 1.
                    ServiceRequestIds[key] = ServiceRequestIds[key] % 256;

                    // Skips 0 and the byte codes of '}' (125) and 'H' (72). A stored 124 yields
                    // 126, and 71 yields 73. Since only 0, 72 and 125 are bumped, the result stays
                    // within 1 to 255.
                    if (Convert.ToByte(ServiceRequestIds[key]) == 0 || Convert.ToByte(ServiceRequestIds[key])==Convert.ToByte('}') || Convert.ToByte(ServiceRequestIds[key]) == Convert.ToByte('H'))
                    {
                        ServiceRequestIds[key] += 1;
                    }

                    // The stored value equals the returned id, so the next call continues from it.
                    requestId = Convert.ToByte(ServiceRequestIds[key]);

                }

            }

            return requestId;
        }
    }
}
