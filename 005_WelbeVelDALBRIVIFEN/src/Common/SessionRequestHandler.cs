/*
 * Routes incoming TCP replies to the TcpSocketRequester that asked for them, keyed first by
 * serviceId and then by requestId. Three two-level tables hold one-shot requests (RequestType 0),
 * subscriptions (1) and multi-part requests (2). The Add methods register a requester, onMessage
 * finds it and calls the matching callback, and the Remove methods or the reply itself take it out
 * again. One-shot entries are dropped as soon as their reply is handed over. Subscriptions stay
 * until RemoveSubscribe, and multi-part entries stay until RemoveMutlPartRequest or until a later
 * multi-part registration under the same serviceId sweeps out those older than 30 seconds.
 * OnClientSessionDisconnect notifies every registered requester and empties all three tables, so
 * registrations must be made again afterwards.
 */
using WelbeVel.Base.Log;
using System;
using System.Collections.Concurrent;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// Tcp会话请求处理
    /// </summary>
    public class SessionRequestHandler
    {
        //多段请求接收lock
        private object MutlPartLock = new object();
        //发送请求会话lock
        private object sessionRequesterLock;
        //订阅请求会话LOCK
        private object sessionSubscribeLock;
        //多段请求LOCK
        private object sessionMutlPartRequestLock;

        //发送请求会话
        private ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>> sessionRequesterDic;
        //订阅请求会话
        private ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>> sessionSubscribeDic;
        //多段请求会话
        private ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>> sessionMutlPartRequestDic;

        public SessionRequestHandler()
        {
            // The three tables are created empty here and the fields are not reassigned anywhere
            // else in the class. Each outer key is a serviceId and each inner key a requestId.
            sessionRequesterDic = new ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>>();
            sessionSubscribeDic = new ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>>();
            sessionMutlPartRequestDic = new ConcurrentDictionary<short, ConcurrentDictionary<byte, SessionRequest>>();
        }

        /// <summary>
        /// 加入请求会话
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        /// <param name="requester"></param>
        public void AddRequester(short serviceId, byte requestId, TcpSocketRequester requester)
        {
            // The outer entry is created on first use of a serviceId. If another thread adds it
            // between the check and TryAdd, TryAdd returns false, and the indexer below reads
            // whichever inner table was stored.
            if (!sessionRequesterDic.ContainsKey(serviceId))
            {
                sessionRequesterDic.TryAdd(serviceId, new ConcurrentDictionary<byte, SessionRequest>());
            }

            // A requestId already waiting under this serviceId is left as it is: the new requester
            // is not stored, and the reply goes to the earlier one. RequestType 0 is what
            // OnClientSessionDisconnect checks before notifying entries of this table.
            if (!sessionRequesterDic[serviceId].ContainsKey(requestId))
            {
                sessionRequesterDic[serviceId].TryAdd(requestId, new SessionRequest()
                {
                    ServiceId = serviceId,
                    requestId = requestId,
                    requester = requester,
                    RequestType = 0
                });
            }
        }

        /// <summary>
        /// 加入订阅会话
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        /// <param name="requester"></param>
        public void AddSubscribe(short serviceId, byte requestId, TcpSocketRequester requester)
        {
            // Same two-step insert as AddRequester, but into the subscription table. A duplicate
            // requestId keeps the earlier subscriber.
            if (!sessionSubscribeDic.ContainsKey(serviceId))
            {
                sessionSubscribeDic.TryAdd(serviceId, new ConcurrentDictionary<byte, SessionRequest>());
            }

            if (!sessionSubscribeDic[serviceId].ContainsKey(requestId))
            {
                // RequestType 1 is the value RemoveSubscribe and OnClientSessionDisconnect look
                // for in this table.
                sessionSubscribeDic[serviceId].TryAdd(requestId, new SessionRequest()
                {
                    ServiceId = serviceId,
                    requestId = requestId,
                    requester = requester,
                    RequestType = 1
                });
            }
        }

        /// <summary>
        /// 加入多包订阅会话
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        /// <param name="requester"></param>
        public void AddMutlPartRequest(short serviceId, byte requestId, TcpSocketRequester requester)
        {
            if (!sessionMutlPartRequestDic.ContainsKey(serviceId))
            {
                sessionMutlPartRequestDic.TryAdd(serviceId, new ConcurrentDictionary<byte, SessionRequest>());
            }

            if (!sessionMutlPartRequestDic[serviceId].ContainsKey(requestId))
            {
                // RequestTime is stamped only on multi-part entries, at registration, and it is
                // the time the stale sweep below compares against.
                sessionMutlPartRequestDic[serviceId].TryAdd(requestId, new SessionRequest()
                {
                    ServiceId = serviceId,
                    requestId = requestId,
                    requester = requester,
                    RequestType = 2,
                    RequestTime = DateTime.Now
                });

                //清除30秒以上没收到数据报文的请求
                foreach (var item in sessionMutlPartRequestDic[serviceId])
                {
                    // The sweep runs only when a new requestId is registered, and only over this
                    // serviceId's entries, including the one just added, which is never old enough
                    // to go. Example: an entry stamped 31 seconds ago satisfies AddSeconds(30) <
                    // Now and is removed, while one stamped 29 seconds ago stays. Removing during
                    // enumeration of a ConcurrentDictionary does not throw.
                    if (item.Value.RequestTime.AddSeconds(30) < DateTime.Now)
                    {
                        SessionRequest requestgarbage;
                        sessionMutlPartRequestDic[serviceId].TryRemove(item.Key, out requestgarbage);
                    }
                }
            }
        }

        /// <summary>
        /// 解除订阅
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        public void RemoveSubscribe(short serviceId, byte requestId)
        {
            // An unknown serviceId or requestId makes this a no-op, so a second call for the same
            // ids does nothing.
            if (sessionSubscribeDic.ContainsKey(serviceId))
            {
                // Entries in this table come from AddSubscribe with RequestType 1, so for them the
                // type check passes.
                if (sessionSubscribeDic[serviceId].ContainsKey(requestId) && sessionSubscribeDic[serviceId][requestId].RequestType == 1)
                {
                    SessionRequest garbage;
                    sessionSubscribeDic[serviceId].TryRemove(requestId, out garbage);
                }
            }
        }

        /// <summary>
        /// 移除多包订阅请求
        /// </summary>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        public void RemoveMutlPartRequest(short serviceId, byte requestId)
        {
            // Like RemoveSubscribe, this does nothing when either id is unknown, and it removes
            // only entries stamped RequestType 2.
            if (sessionMutlPartRequestDic.ContainsKey(serviceId))
            {
                if (sessionMutlPartRequestDic[serviceId].ContainsKey(requestId) && sessionMutlPartRequestDic[serviceId][requestId].RequestType == 2)
                {
                    SessionRequest garbage;
                    sessionMutlPartRequestDic[serviceId].TryRemove(requestId, out garbage);
                }
            }
        }

        /// <summary>
        /// 报文接收
        /// </summary>
        /// <param name="receiveMsg"></param>
        /// <param name="serviceId"></param>
        /// <param name="requestId"></param>
        public void onMessage(TcpSocketMsg receiveMsg, short serviceId, byte requestId)
        {
            // Tables are tried in a fixed order: subscriptions, then multi-part, then one-shot.
            // The first table that holds the serviceId decides. If the subscription table has the
            // serviceId but not this requestId, the message is dropped without looking in the
            // other two. A serviceId registered in several tables is therefore always routed to
            // the earliest one in this order.
            if (sessionSubscribeDic.ContainsKey(serviceId))
            {
                if (sessionSubscribeDic[serviceId].ContainsKey(requestId))
                {
                    SessionRequest request = sessionSubscribeDic[serviceId][requestId];
                    if (request != null)
                    {
                        // The subscription entry stays registered, so every later message with the
                        // same ids reaches the same requester.
                        request.requester.onSubscribeMessage(receiveMsg);
                    }
                }
            }
            else if (sessionMutlPartRequestDic.ContainsKey(serviceId))
            {
                // All multi-part deliveries share MutlPartLock, so no two onMutlPartMessage calls
                // run at the same time, even for different requests.
                lock (MutlPartLock)
                {
                    if (sessionMutlPartRequestDic[serviceId].ContainsKey(requestId))
                    {
                        SessionRequest request = sessionMutlPartRequestDic[serviceId][requestId];
                        if (request != null)
                        {
                            // The bit of value 4096 in MsgAttrs marks a part with more to follow,
                            // and isRequestDone is true only when that bit is clear. Example:
                            // MsgAttrs 4097 has the bit set, so isRequestDone is false, while
                            // MsgAttrs 1 gives true. The entry is not removed here, even on the
                            // last part.
                            bool isRequestDone = !((receiveMsg.MsgAttrs & 4096) == 4096);
                            request.requester.onMutlPartMessage(receiveMsg, isRequestDone);
                        }
                    }
                }
            }
            else if (sessionRequesterDic.ContainsKey(serviceId))
            {
                if (sessionRequesterDic[serviceId].ContainsKey(requestId))
                {
                    SessionRequest request = sessionRequesterDic[serviceId][requestId];
                    if (request != null)
                    {
                        // A one-shot entry receives exactly one reply. It is removed right after
                        // the callback returns, and later messages with these ids find nothing in
                        // this table unless the ids are registered again.
                        request.requester.onRequestMessage(receiveMsg);
                        SessionRequest garbage;
                        sessionRequesterDic[serviceId].TryRemove(requestId, out garbage);
                    }
                }
            }
        }

        /// <summary>
        /// 用户与服务端会话断开
        /// </summary>
        public void OnClientSessionDisconnect()
        {
            // Each table is walked in turn and every entry whose RequestType matches what its Add
            // method stores gets one OnClientSessionDisconnect call. The table is then cleared.
            if (sessionRequesterDic != null && sessionRequesterDic.Count > 0)
            {
                foreach (var item in sessionRequesterDic)
                {
                    if (item.Value != null && item.Value.Count > 0)
                    {
                        foreach (var itemSub in item.Value)
                        {
                            if (itemSub.Value.RequestType == 0)
                            {
                                itemSub.Value.requester.OnClientSessionDisconnect();
                            }
                        }
                    }
                }
            }
            // Clear drops the outer serviceId keys too, so the next Add for any serviceId starts a
            // fresh inner table.
            sessionRequesterDic.Clear();

            if (sessionSubscribeDic != null && sessionSubscribeDic.Count > 0)
            {
                foreach (var item in sessionSubscribeDic)
                {
                    if (item.Value != null && item.Value.Count > 0)
                    {
                        foreach (var itemSub in item.Value)
                        {
                            if (itemSub.Value.RequestType == 1)
                            {
                                itemSub.Value.requester.OnClientSessionDisconnect();
                            }
                        }
                    }
                }
            }
            sessionSubscribeDic.Clear();

            if (sessionMutlPartRequestDic != null && sessionMutlPartRequestDic.Count > 0)
            {
                foreach (var item in sessionMutlPartRequestDic)
                {
                    if (item.Value != null && item.Value.Count > 0)
                    {
                        foreach (var itemSub in item.Value)
                        {
                            if (itemSub.Value.RequestType == 2)
                            {
                                itemSub.Value.requester.OnClientSessionDisconnect();
                            }
                        }

                    }
                }
            }
            sessionMutlPartRequestDic.Clear();
        }
    }

}
