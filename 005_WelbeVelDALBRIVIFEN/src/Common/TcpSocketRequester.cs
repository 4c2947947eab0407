/*
 * Carries one caller's exchange through a ClientSession and turns the responses into a
 * TcpSocketMsg result. A single request blocks the caller on an auto-reset event until
 * onRequestMessage, OnClientSessionDisconnect or the wait time ends it. A multi-part request hands
 * each part to the Method callback, and a timer ends it. A subscription hands every pushed message
 * to the callback until it is unsubscribed. The result is built from the request before sending
 * and is written both by the sending thread and by the session's callbacks, and its RequestStatus
 * tells each path whether the exchange has already ended.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Model;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public class TcpSocketRequester
    {
        /// <summary>
        /// Serialises onMutlPartMessage, so each part updates result and calls Method one at a
        /// time.
        /// </summary>
        object onMutlPartMessageLock = new object();

        private TcpSocketMsg RequestMsg;
        public ClientSession Session;
        public Object QueryRequest { get; private set; }
        private EventWaitHandle handler;
        private TcpSocketMsg result;
        /// <summary>
        /// Milliseconds; for a single request, 0 waits without limit.
        /// </summary>
        private int WaitTime { get; set; }
        private Action<object> Method { get; set; }
        /// <summary>
        /// Multi-part timeout timer, disposed when the final part arrives, on timeout, or on
        /// disconnect.
        /// </summary>
        private Timer secondtimer;

        /// <summary>
        /// (超时情况下)预设回复
        /// </summary>
        /// <param name="requestMsg"></param>
        /// <returns></returns>
        private TcpSocketMsg CreateResultMsg(TcpSocketMsg requestMsg)
        {
            // The reply starts as a mapped copy of the request with no content and status
            // RequestCreated, so a caller that gets no answer still sees the ids and a status.
            TcpSocketMsg result = requestMsg.Map<TcpSocketMsg, TcpSocketMsg>();
            result.ResponseContent = null;
            result.RequestStatus = RequestStatusEnum.RequestCreated;
            return result;
        }
        /// <summary>
        /// Tcp单请求
        /// </summary>
        /// <param name="requestMsg"></param>
        /// <param name="session"></param>
        /// <param name="waitTime"></param>
        /// <returns></returns>
        public TcpSocketMsg TcpRequest(TcpSocketMsg requestMsg, ClientSession session, int waitTime)
        {
            try
            {
                this.RequestMsg = requestMsg;
                this.Session = session;
                this.WaitTime = waitTime;
                this.result = CreateResultMsg(requestMsg);
                // Without a session the result is marked RequestLostConnect and returned at once.
                if (session == null)
                {
                    this.OnClientSessionDisconnect();
                    return result;
                }
                // SendRequester runs on a task, and Result blocks the calling thread until it
                // returns, so the call lasts up to WaitTime, or without limit when WaitTime is 0.
                // Any exception, including one wrapped by the task, yields null.
                Task<TcpSocketMsg> taskRequest = new Task<TcpSocketMsg>(SendRequester);
                taskRequest.Start();

                return taskRequest.Result;
            }
            catch (Exception ex)
            {
                Logger.Error("TcpRequest send request fail", ex);
                return null;
            }
        }
        /// <summary>
        /// 异步做单线程安全请求
        /// </summary>
        /// <returns></returns>
        private TcpSocketMsg SendRequester()
        {
            byte[] data = TcpSocketHelper.TcpMsgToByte(RequestMsg);

            result.RequestContent = data;
            // The event is created before the send, so a response or disconnect that arrives at
            // once sets it and is not lost through the null-conditional Set.
            handler = new AutoResetEvent(false);
            result.RequestStatus = RequestStatusEnum.RequestSend;

            Session?.SendRequest(data, RequestMsg.ServiceId, RequestMsg.RequestId, this);

            if (WaitTime == 0)
            {
                handler.WaitOne();
            }
            else
            {
                handler.WaitOne(WaitTime, false);
            }
            // No content while the status is still Send or Created means no one answered in time;
            // a LostConnect status set by the session is kept.
            if (result.ResponseContent == null)
            {
                if (result.RequestStatus == RequestStatusEnum.RequestSend || result.RequestStatus == RequestStatusEnum.RequestCreated)
                {
                    result.RequestStatus = RequestStatusEnum.RequestTimeOut;
                    Logger.Info(string.Format("【{0}:{1}】Request TimeOut, serviceKey:{2}",
                        result.ServiceId, result.RequestId, Session?.ServiceKey));
                }
            }
            return result;
        }

        
        public void onRequestMessage(TcpSocketMsg tcpSocketMsg)
        {
            // Called by the session's handler; setting the event lets SendRequester return this
            // result.
            result.RequestStatus = RequestStatusEnum.RequestResponsed;
            result.ResponseContent = tcpSocketMsg.ResponseContent;
            result.MsgAttrs = tcpSocketMsg.MsgAttrs; 

            handler?.Set();

        }
        /// <summary>
        /// Tcp中断或非正常断开情况下，TCP请求返回值及设置
        /// </summary>
        public void OnClientSessionDisconnect()
        {
            // If no result has been built yet, one is created from the request so the status can
            // be recorded.
            if (result == null)
            {
                result = CreateResultMsg(RequestMsg);
            }
            
            result.RequestStatus = RequestStatusEnum.RequestLostConnect;
            result.ResponseContent = null;

            handler?.Set();

        }
        /// <summary>
        /// Tcp分段请求
        /// </summary>
        /// <param name="requestMsg"></param>
        /// <param name="session"></param>
        /// <param name="method"></param>
        /// <param name="waitTime"></param>
        public void TcpMutlPartRequest(TcpSocketMsg requestMsg, ClientSession session, Action<object> method, int waitTime)
        {
            try
            {
                this.RequestMsg = requestMsg;
                this.Session = session;
                this.Method = method;
                this.WaitTime = waitTime;
                this.result = CreateResultMsg(requestMsg);
                // Without a session the status is first set to Send, so the disconnect handler
                // treats the request as open and reports lost connection through the callback.
                if (session == null)
                {
                    result.RequestStatus = RequestStatusEnum.RequestSend;
                    OnMutlPartClientSessionDisconnect();
                    return;
                }
                SendMutlPartRequest();

                // Due time and period both equal WaitTime, and no part resets the timer, so the
                // timeout counts from the send and not from the last part.
                secondtimer = new Timer(new TimerCallback(MutlPartTimeOut), null, WaitTime, WaitTime);
            }
            catch (Exception ex)
            {
                Logger.Error("TcpSubscribe send request fail", ex);
            }

        }

        private void SendMutlPartRequest()
        {
            byte[] data = TcpSocketHelper.TcpMsgToByte(RequestMsg);
            result.RequestContent = data;
            result.RequestStatus = RequestStatusEnum.RequestSend;
            Session?.SendMutlPartRequest(data, RequestMsg.ServiceId, RequestMsg.RequestId, this);
        }


        /// <summary>
        /// isFinished comes from the caller. The final part sets RequestResponsed, deregisters the
        /// request and stops the timer, while earlier parts set RequestPartResponsed. Method gets
        /// the same result object each time, overwritten part by part.
        /// </summary>
        public void onMutlPartMessage(TcpSocketMsg _receiveMsg, bool isFinished)
        {
            lock (onMutlPartMessageLock)
            {
                result.ResponseContent = _receiveMsg.ResponseContent;
                result.MsgAttrs = _receiveMsg.MsgAttrs;
                if (isFinished)
                {
                    result.RequestStatus = RequestStatusEnum.RequestResponsed;

                    Session.RemoveMutlPartRequest(RequestMsg.ServiceId, RequestMsg.RequestId);

                    secondtimer?.Dispose();
                }
                else
                {
                    result.RequestStatus = RequestStatusEnum.RequestPartResponsed;
                }

                if (this.Method != null)
                {
                    this.Method(result);
                }
                else
                {
                    throw new Exception("MutlPartRequest Message Handle is null");
                }
            }
        }

        private void MutlPartTimeOut(object state)
        {
            // Only open states count as a timeout, so a request that already ended as
            // RequestResponsed or RequestTimeOut is not reported again; deregistration and timer
            // disposal happen in every case.
            if (result.RequestStatus == RequestStatusEnum.RequestSend || result.RequestStatus == RequestStatusEnum.RequestPartResponsed || result.RequestStatus == RequestStatusEnum.RequestCreated
                || result.RequestStatus == RequestStatusEnum.RequestLostConnect)
            {
                result.ResponseContent = null;
                result.RequestStatus = RequestStatusEnum.RequestTimeOut;
                if (this.Method != null)
                {
                    this.Method(result);
                }
                Logger.Info(string.Format("【{0}:{1}】MultiPart Request TimeOut, serviceKey:{2}",
                    RequestMsg.ServiceId, RequestMsg.RequestId, Session?.ServiceKey));
            }

            Session?.RemoveMutlPartRequest(RequestMsg.ServiceId, RequestMsg.RequestId);

            secondtimer?.Dispose();
        }

        public void OnMutlPartClientSessionDisconnect()
        {
            // Reports lost connection through the callback only while the request is still open;
            // deregistration and timer disposal run regardless.
            if (result.RequestStatus == RequestStatusEnum.RequestSend || result.RequestStatus == RequestStatusEnum.RequestPartResponsed || result.RequestStatus == RequestStatusEnum.RequestCreated)
            {
                if (result == null)
                {
                    result = CreateResultMsg(RequestMsg);
                }

                result.ResponseContent = null;
                result.RequestStatus = RequestStatusEnum.RequestLostConnect;

                if (this.Method != null)
                {
                    this.Method(result);
                }

                Logger.Info(string.Format("【{0}:{1}】MultiPart Request LostConnect", RequestMsg.ServiceId, RequestMsg.RequestId));
            }

            Session?.RemoveMutlPartRequest(RequestMsg.ServiceId, RequestMsg.RequestId);

            secondtimer?.Dispose();
        }
        /// <summary>
        /// 订阅主体
        /// </summary>
        /// <param name="requestMsg"></param>
        /// <param name="session"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public byte? TcpSubscribe(TcpSocketMsg requestMsg, ClientSession session, Action<object> method)
        {
            // Returns the request id on success and null when there is no session or sending
            // throws; with no session, the callback gets a RequestLostConnect result.
            try
            {
                this.RequestMsg = requestMsg;
                this.Session = session;
                this.Method = method;
                this.result = CreateResultMsg(requestMsg);

                if (session == null)
                {
                    result.RequestStatus = RequestStatusEnum.RequestSend;
                    OnSubscribeClientSessionDisconnect();
                    return null;
                }
                SendSubscribe();

                return RequestMsg.RequestId;
            }
            catch (Exception ex)
            {
                Logger.Error("TcpSubscribe send request fail", ex);

                return null;
            }
        }
        private void SendSubscribe()
        {
            byte[] data = TcpSocketHelper.TcpMsgToByte(RequestMsg);
            result.RequestContent = data;
            Session?.SendSubscribe(data, RequestMsg.ServiceId, RequestMsg.RequestId, this);
            result.RequestStatus = RequestStatusEnum.RequestSend;
        }

        /// <summary>
        /// 订阅消息收取
        /// </summary>
        /// <param name="_receiveMsg"></param>
        public void onSubscribeMessage(TcpSocketMsg _receiveMsg)
        {
            // Each push is marked RequestPartResponsed because a subscription has no final
            // message. The shared result is overwritten and passed to Method, which must be set or
            // this throws.
            result.ResponseContent = _receiveMsg.ResponseContent;
            result.MsgAttrs = _receiveMsg.MsgAttrs;
            result.RequestStatus = RequestStatusEnum.RequestPartResponsed;

            if (this.Method != null)
            {
                this.Method(result);
            }
            else
            {
                throw new Exception("Subscribe Message Handle is null");
            }
        }
        /// <summary>
        /// 取消订阅或非正常断开情况下，TCP请求返回值及设置
        /// </summary>
        private void OnSubscribeClientSessionDisconnect()
        {
            // Reached only from TcpSubscribe when no session is given.
            result.ResponseContent = null;
            result.RequestStatus = RequestStatusEnum.RequestLostConnect;

            if (this.Method != null)
            {
                this.Method(result);
            }
            else
            {
                throw new Exception("Subscribe Message Handle is null");
            }
        }

        /// <summary>
        /// Returns true whenever no exception occurs, including when session is null and nothing is
        /// sent.
        /// </summary>
        public bool TcpUnSubscribe(TcpSocketMsg requestMsg, ClientSession session)
        {
            try
            {
                this.RequestMsg = requestMsg;
                this.Session = session;

                SendUnSubscribe();

                return true;
            }
            catch (Exception ex)
            {
                Logger.Error("TcpSubscribe send request fail", ex);

                return false;
            }
        }
        private void SendUnSubscribe()
        {
            // ClientSession removes the subscriber registration after this frame is queued.
            byte[] data = TcpSocketHelper.TcpMsgToByte(RequestMsg);
            Session?.SendUnSubscribe(data, RequestMsg.ServiceId, RequestMsg.RequestId, this);
        }

    }
}
