/*
 * Keeps one TCP connection to a service host and carries many requests over it. The constructor
 * resolves the host and calls ClientConnect, which waits at most one second for the connection. On
 * success it starts three background threads: SendMsg writes queued frames in batches, RecMsg
 * rebuilds framed messages from the stream, and DealMutilPartResponse handles multi-part responses
 * in arrival order. The Send* methods register a TcpSocketRequester with sessionRequestHandler
 * before queueing bytes, and received messages are routed back by service id and request id.
 * ConnectStatus gates the worker loops and the sends, and worker socket errors reach
 * Do_ClientSessionThreadException, which closes the session.
 */
using WelbeVel.Base;
using WelbeVel.Base.Exceptions;
using WelbeVel.Base.Log;
using WelbeVel.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public class ClientSession
    {
        #region 字段属性

        /// <summary>
        /// Holds the registered requesters keyed by service id and request id; RecMsg and
        /// DealMutilPartResponse hand it every decoded message, and it is told of each disconnect.
        /// </summary>
        private SessionRequestHandler sessionRequestHandler;
        public Thread threadClientSend;
        public Thread threadClientRec;
        public Thread threadMutilPartResponse;
        /// <summary>
        /// Owner callback that gets a ClientSessionStatus copy of this session when the connection
        /// fails; when it is null, Do_ClientSessionThreadException throws instead for non-MsgPush
        /// services.
        /// </summary>
        private Action<object> ExceptionHandler;
        /// <summary>
        /// Auto-reset event that wakes SendMsg after socketClientSend queues bytes;
        /// CloseClientSession also sets it so a blocked sender can see the status change.
        /// </summary>
        private EventWaitHandle handler;
        /// <summary>
        /// Milliseconds applied to both the send and receive timeouts of the socket; a Receive that
        /// waits this long raises a SocketException in RecMsg.
        /// </summary>
        private int APITimeOut = 60000;
        /// <summary>
        /// Serialises registration and queueing in the Send* methods; socketClientSend takes the
        /// lock again, which Monitor allows on the same thread.
        /// </summary>
        private object sendLock = new object();

        /// <summary>
        /// Outgoing frames waiting for SendMsg; set to null on close, so later socketClientSend
        /// calls drop their bytes through the null-conditional enqueue.
        /// </summary>
        private ConcurrentQueue<byte[]> WaitSendRquests;
        /// <summary>
        /// Service id of the most recent send, used only to tag RecMsg error reports.
        /// </summary>
        private short lastSendMsgServiceId;

        /// <summary>
        /// Messages that RecMsg routes to the single DealMutilPartResponse thread, so they are
        /// handled one at a time in arrival order.
        /// </summary>
        private ConcurrentQueue<TcpSocketMsg> MutilPartResponseQueue;
        private EventWaitHandle handlerMutilPartResponse;

        /// <summary>
        /// Written by the connect task and read by ClientConnect after it waits on connectHandler.
        /// </summary>
        private bool isSuccessConnect;
        private EventWaitHandle connectHandler;

        public ServiceTypeEnum ServiceType { get; private set; }
        public string ServiceKey { get; private set; }
        public string ServiceTitle { get; private set; }
        public string Host { get; private set; }
        public IPAddress IpAddress { get; private set; }
        public string Port { get; private set; }
        /// <summary>
        /// Publicly settable; each worker loop runs only while this is Connected.
        /// </summary>
        public ConnectStatusEnum ConnectStatus { get; set; }
        public Socket socketClient { get; private set; }
        #endregion 字段属性

        #region 事件

        public delegate void ClientSessionThreadExceptionHandler(Exception ex, string sourceType, List<byte> msgBytes = null);
        public event ClientSessionThreadExceptionHandler ClientSessionThreadException;
        #endregion

        #region 构造函数
        /// <summary>
        /// Any failure here, including DNS resolution, is reported through
        /// Do_ClientSessionThreadException and not thrown to the caller.
        /// </summary>
        public ClientSession(ServiceHost serviceHost, ServiceTypeEnum serviceType, string serviceKey, string serviceTitle, Action<object> exceptionHandler)
        {
            try
            {
                sessionRequestHandler = new SessionRequestHandler();
                this.ExceptionHandler = exceptionHandler;

                WaitSendRquests = new ConcurrentQueue<byte[]>();
                MutilPartResponseQueue = new ConcurrentQueue<TcpSocketMsg>();
                this.ConnectStatus = ConnectStatusEnum.NoConnect;
                socketClient = null;

                // With no host the session stays NoConnect and never opens a socket, so every
                // later send only reports a disconnect to its requester.
                if (serviceHost != null)
                {
                    this.ServiceType = serviceType;
                    this.ServiceKey = serviceKey;
                    this.ServiceTitle = serviceTitle;

                    if (DataChecker.IsIPv4(serviceHost.Host))
                    {
                        this.IpAddress = IPAddress.Parse(serviceHost.Host);
                    }
                    else if (DataChecker.IsIPv6(serviceHost.Host))
                    {
                        this.IpAddress = IPAddress.Parse(serviceHost.Host);
                    }
                    else
                    {
                        // Names that are not IP literals are resolved through DNS, and the first
                        // returned address is used. An empty list leaves IpAddress null, so the
                        // IPEndPoint in ClientConnect throws and the error is reported.
                        IPAddress[] arrIP = Dns.GetHostEntry(serviceHost.Host).AddressList;
                        if (arrIP != null && arrIP.Length > 0)
                        {
                            this.IpAddress = arrIP[0];
                        }
                    }

                    this.Port = serviceHost.Port;

                    this.ClientConnect();
                }
            }
            catch (Exception ex)
            {
                this.Do_ClientSessionThreadException(ex, "ClientSession");
            }
        }
        #endregion 构造函数
        #region private function

        private void ClientConnect()
        {
            try
            {
                // Port is stored as text and parsed here, so a non-numeric port throws and is
                // reported with source "ClientConnect". The socket family follows the address
                // family, so IPv6 hosts get an IPv6 socket.
                IPEndPoint localEndPoint = new IPEndPoint(IpAddress, int.Parse(Port));
                if (localEndPoint.AddressFamily == AddressFamily.InterNetworkV6)
                {
                    socketClient = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
                }
                else
                {
                    socketClient = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                }

                if (Logger.IsDebugEnabled)
                    Logger.Debug("ClientConnect Begin {0}:{1}", IpAddress, Port);

                socketClient.SendTimeout = APITimeOut;
                socketClient.ReceiveTimeout = APITimeOut;

                connectHandler = new AutoResetEvent(false);

                // Connect runs on a pool task so the wait below can cap the attempt at one second;
                // the task sets connectHandler only on success.
                Task.Run(() =>
                {
                    try
                    {
                        socketClient.Connect(localEndPoint);
                        isSuccessConnect = true;
                        connectHandler?.Set();
                    }
                    catch (Exception ex)
                    {
                        if (Logger.IsDebugEnabled)
                        {
                            Logger.Debug("连接异常：serviceType:{0}, serviceKey:{1}, 异常信息：", this.ServiceType, this.ServiceKey, ex);
                        }
                        isSuccessConnect = false;
                    }
                });

                // Returns after one second or on success; isSuccessConnect then decides the
                // outcome, whatever state the task is in.
                connectHandler.WaitOne(1000);

                if (isSuccessConnect)
                {
                    if (Logger.IsDebugEnabled)
                        Logger.Debug("------>>Connect: ServiceKey:{0}, RemoteEndPoint:{1}, LocalEndPoint:{2}, ServiceKey:{3}) ",
                            this.ServiceKey, socketClient.RemoteEndPoint.ToString(), socketClient.LocalEndPoint.ToString(), ServiceKey);

                    // Clearing the event before subscribing leaves exactly one handler, so errors
                    // raised through OnChildThreadException reach Do_ClientSessionThreadException
                    // once each.
                    ClientSessionThreadException = null;
                    this.ClientSessionThreadException += new ClientSessionThreadExceptionHandler(Do_ClientSessionThreadException);
                    threadClientRec = new Thread(new ThreadStart(RecMsg));
                    threadClientSend = new Thread(new ThreadStart(SendMsg));
                    threadMutilPartResponse = new Thread(new ThreadStart(DealMutilPartResponse));

                    // Both events start unsignalled and must exist before the threads start,
                    // because SendMsg and DealMutilPartResponse wait on them.
                    handler = new AutoResetEvent(false);
                    handlerMutilPartResponse = new AutoResetEvent(false);

                    threadClientSend.IsBackground = true;
                    threadClientRec.IsBackground = true;
                    threadMutilPartResponse.IsBackground = true;
                    // Status is set to Connected before the threads start, because each worker
                    // loop exits at once while it holds any other value.
                    ConnectStatus = ConnectStatusEnum.Connected;

                    threadClientSend.Start();
                    threadClientRec.Start();
                    threadMutilPartResponse.Start();

                    if (Logger.IsDebugEnabled)
                        Logger.Debug("ClientConnect End, ServiceKey:{0}", ServiceKey);
                }
                else
                {
                    // A failed or slow connect still goes through CloseClientSession, which
                    // notifies sessionRequestHandler and disposes the socket.
                    ConnectStatus = ConnectStatusEnum.NoConnect;
                    if (Logger.IsDebugEnabled)
                        Logger.Debug("ClientConnect End(NoConnect:{0}:{1}), ServiceKey:{2}", IpAddress.ToString(), Port.ToString(), this.ServiceKey);

                    this.CloseClientSession();
                }
            }
            catch (Exception ex)
            {
                this.Do_ClientSessionThreadException(ex, "ClientConnect");
            }
        }


        /// <summary>
        /// Shared failure path for the constructor, ClientConnect and the worker threads, which
        /// reach it through the ClientSessionThreadException event.
        /// </summary>
        private void Do_ClientSessionThreadException(Exception ex, string sourceType, List<byte> msgBytes = null)
        {
            // The first report sets ConnectException below, so later reports from any source but
            // "ClientConnect" return here, and the teardown is not repeated for them.
            if (this.ConnectStatus != ConnectStatusEnum.Connected && this.ConnectStatus != ConnectStatusEnum.NoConnect && sourceType != "ClientConnect")
                return;

            string errMsg = string.Format("{0}_{1}_{2}_{3} 连接异常：", this.ServiceKey, IpAddress, this.ServiceType, sourceType);

            string serviceId = "";
            string requestId = "";
            // The bytes are decoded only when there are fewer than 1024*1024 of them. RecMsg
            // passes its whole 1024*1024-byte buffer, which this bound excludes, so the tag
            // normally comes from SendMsg batches. The first three bytes are read as the request
            // id and then the service id, the same order RecMsg uses for the header.
            if (msgBytes != null && msgBytes.Count > 0 && msgBytes.Count < 1024 * 1024)
            {
                int idx = 0;
                byte[] rid = new byte[3] { msgBytes[0], msgBytes[1], msgBytes[2] };
                requestId = TcpSocketHelper.BToByte(rid, ref idx).ToString() ?? "";
                if (msgBytes.Count >= 3)
                {
                    serviceId = TcpSocketHelper.BToShort(rid, ref idx).ToString() ?? "";
                }
                errMsg += $"【{serviceId}:{requestId}】";
            }

            errMsg += ex.Message;

            Logger.Error(errMsg, (Exception)null);

            // Tells sessionRequestHandler of the disconnect before the status changes and before
            // the owner is called.
            this.sessionRequestHandler.OnClientSessionDisconnect();
            ConnectStatus = ConnectStatusEnum.ConnectException;
            if (Logger.IsDebugEnabled)
            {
                Logger.Debug("关闭连接(连接异常)：serviceType:{0}, serviceKey:{1}", this.ServiceType, this.ServiceKey);
            }
            // MsgPush sessions skip the owner callback but are still closed below.
            if (this.ServiceType != ServiceTypeEnum.MsgPush )
            {
                if (this.ExceptionHandler != null)
                {
                    // The owner gets a mapped ClientSessionStatus snapshot that carries the
                    // exception, not the session object itself.
                    var session = this.Map<ClientSession, ClientSessionStatus>();
                    session.LostConnectException = ex;
                    this.ExceptionHandler(session);
                }
                else
                {
                    throw new Exception(string.Format("TCP Socket Connect Session Exception:{0} ServiceKey:{1}", ex.Message, this.ServiceKey));
                }
            }
            CloseClientSession();
        }

        /// <summary>
        /// Each step is null-checked and any exception is swallowed, so it can run after a partial
        /// connect or a second time.
        /// </summary>
        public void CloseClientSession()
        {
            try
            {
                sessionRequestHandler.OnClientSessionDisconnect();

                // Setting both events wakes workers blocked in WaitOne, so they can re-check
                // ConnectStatus before they are aborted.
                handler?.Set();
                handlerMutilPartResponse?.Set();
                AbortWorker(threadClientSend);
                AbortWorker(threadClientRec);
                AbortWorker(threadMutilPartResponse);
                threadClientSend = null;
                threadClientRec = null;
                threadMutilPartResponse = null;

                // Shutdown is tried only on a connected socket; Close and Dispose run either way.
                if (socketClient != null && socketClient.Connected)
                {
                    socketClient?.Shutdown(SocketShutdown.Both);
                }
                socketClient?.Close();

                socketClient?.Dispose();

                // Nulling the queue turns later socketClientSend calls into no-ops and ends the
                // inner drain loop of SendMsg.
                WaitSendRquests = null;
                handler?.Close();
                handler?.Dispose();
                connectHandler?.Close();
                connectHandler?.Dispose();
            }
            catch (Exception)
            {
                //No Operation
            }
            finally
            {
                GC.Collect();
                if (Logger.IsDebugEnabled)
                {
                    Logger.Debug("关闭连接：serviceType:{0}, serviceKey:{1}", this.ServiceType, this.ServiceKey);
                }
            }
        }

        /// <summary>
        /// Skips the calling thread because CloseClientSession is reached from error handling
        /// inside RecMsg or SendMsg, where aborting itself would cut the teardown short; any
        /// exception from Abort is ignored.
        /// </summary>
        private static void AbortWorker(Thread thread)
        {
            if (thread == null || thread == Thread.CurrentThread)
                return;
            try
            {
                thread.Abort();
            }
            catch (Exception)
            {
                //No Operation
            }
        }

        /// <summary>
        /// 发送单请求包
        /// </summary>
        /// <param name="msgBytes"></param>
        /// <param name="ServiceId"></param>
        /// <param name="RequestId"></param>
        /// <param name="requester"></param>
        public void SendRequest(byte[] msgBytes, short ServiceId, byte RequestId, TcpSocketRequester requester)
        {
            // The requester is registered before its bytes are queued, so a response that arrives
            // at once already finds it. When the session is not connected, the requester is told
            // immediately and nothing is sent.
            lock (sendLock)
            {
                if (ConnectStatus != ConnectStatusEnum.Connected)
                {
                    requester.OnClientSessionDisconnect();
                    return;
                }
                if (Logger.IsDebugEnabled)
                    Logger.Debug("------>>Request: ({0}:{1}) PackageSize:{2}, ServiceKey:{3}", ServiceId, RequestId, msgBytes.Length, ServiceKey);

                sessionRequestHandler.AddRequester(ServiceId, RequestId, requester);
                this.socketClientSend(msgBytes);
                lastSendMsgServiceId = ServiceId;
            }
        }

        /// <summary>
        /// 发送分段请求包
        /// </summary>
        /// <param name="msgBytes"></param>
        /// <param name="ServiceId"></param>
        /// <param name="RequestId"></param>
        /// <param name="requester"></param>
        public void SendMutlPartRequest(byte[] msgBytes, short ServiceId, byte RequestId, TcpSocketRequester requester)
        {
            // Same flow as SendRequest, but the requester is registered as multi-part and stays
            // until RemoveMutlPartRequest; a disconnect calls its multi-part handler instead.
            lock (sendLock)
            {
                if (ConnectStatus != ConnectStatusEnum.Connected)
                {
                    requester.OnMutlPartClientSessionDisconnect();
                    return;
                }
                if (Logger.IsDebugEnabled)
                    Logger.Debug("------>>MutlPartRequest: ({0}:{1}) PackageSize:{2}, ServiceKey:{3}", ServiceId, RequestId, msgBytes.Length, ServiceKey);

                sessionRequestHandler.AddMutlPartRequest(ServiceId, RequestId, requester);
                this.socketClientSend(msgBytes);
                lastSendMsgServiceId = ServiceId;
            }
        }

        /// <summary>
        /// 请求请求完成后，删除此次分段请求
        /// </summary>
        /// <param name="ServiceId"></param>
        /// <param name="RequestId"></param>
        public void RemoveMutlPartRequest(short ServiceId, byte RequestId)
        {
            // Called by the requester when the final part arrives, on timeout, or on disconnect.
            sessionRequestHandler.RemoveMutlPartRequest(ServiceId, RequestId);
        }

        /// <summary>
        /// 发送订阅请求包
        /// </summary>
        /// <param name="msgBytes"></param>
        /// <param name="ServiceId"></param>
        /// <param name="RequestId"></param>
        /// <param name="requester"></param>
        public void SendSubscribe(byte[] msgBytes, short ServiceId, byte RequestId, TcpSocketRequester requester)
        {
            // Registers the requester as a subscriber, so each pushed message for this service id
            // and request id reaches it until SendUnSubscribe removes it.
            lock (sendLock)
            {
                if (ConnectStatus != ConnectStatusEnum.Connected)
                {
                    requester.OnClientSessionDisconnect();
                    return;
                }
                if (Logger.IsDebugEnabled)
                    Logger.Debug("------>>Subscribe: ({0}:{1}) PackageSize:{2}, ServiceKey:{3}", ServiceId, RequestId, msgBytes.Length, ServiceKey);

                sessionRequestHandler.AddSubscribe(ServiceId, RequestId, requester);
                this.socketClientSend(msgBytes);
                lastSendMsgServiceId = ServiceId;
            }
        }

        /// <summary>
        /// 发送取消订阅请求包
        /// </summary>
        /// <param name="msgBytes"></param>
        /// <param name="ServiceId"></param>
        /// <param name="RequestId"></param>
        /// <param name="requester"></param>
        public void SendUnSubscribe(byte[] msgBytes, short ServiceId, byte RequestId, TcpSocketRequester requester)
        {
            lock (sendLock)
            {
                if (ConnectStatus != ConnectStatusEnum.Connected)
                {
                    requester.OnClientSessionDisconnect();
                    return;
                }
                if (Logger.IsDebugEnabled)
                    Logger.Debug("------>>UnSubscribe: ({0}:{1}) PackageSize:{2}, ServiceKey:{3}", ServiceId, RequestId, msgBytes.Length, ServiceKey);

                // The unsubscribe frame is queued before the subscriber is removed, so pushes that
                // arrive in between are still delivered.
                this.socketClientSend(msgBytes);
                lastSendMsgServiceId = ServiceId;
                sessionRequestHandler.RemoveSubscribe(ServiceId, RequestId);
            }
        }

        /// <summary>
        /// Only queues the bytes and signals SendMsg; the socket write happens on the send thread.
        /// </summary>
        private void socketClientSend(byte[] msgBytes)
        {
            lock (sendLock)
            {
                if (msgBytes != null)
                {
                    WaitSendRquests?.Enqueue(msgBytes);
                    handler.Set();
                }
            }
        }

        private void SendMsg()
        {
            while (ConnectStatus == ConnectStatusEnum.Connected)
            {
                if (WaitSendRquests != null && WaitSendRquests.Count > 0)
                {
                    // Batches queued frames into one socket write of at most 10000 bytes, but the
                    // first frame is always taken whatever its size. Example: frames of 6000, 3000
                    // and 2000 bytes give a first write of 9000 bytes, since adding 2000 would
                    // make 11000, and a second write of 2000.
                    int waitSendMaxLength = 10000;

                    List<byte> tempSendMsg = new List<byte>();
                    bool isFinishLoop = false;

                    while (WaitSendRquests != null && WaitSendRquests.Count > 0 && !isFinishLoop)
                    {
                        byte[] tempdata;
                        if (WaitSendRquests.TryDequeue(out tempdata))
                        {
                            tempSendMsg.AddRange(tempdata.ToList());
                        }
                        byte[] peekdata;
                        if (WaitSendRquests.TryPeek(out peekdata))
                        {
                            isFinishLoop = tempSendMsg.Count + peekdata.Length > waitSendMaxLength;
                        }
                        else
                        {
                            isFinishLoop = true;
                        }
                    }
                    if (tempSendMsg.Count > 0)
                    {
                        try
                        {
                            // A failure passes the whole batch to the exception event, so its
                            // first bytes can label the error.
                            socketClient.Send(tempSendMsg.ToArray());
                            if (Logger.IsDebugEnabled)
                                Logger.Debug("------------->Send Package Length:{0}, ServiceKey:{1}", tempSendMsg.Count, ServiceKey);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error("SendMsg Error:{0} ServiceKey:{1}", ex.Message, ServiceKey);
                            OnChildThreadException(ex, "SendMsg", tempSendMsg);
                        }
                    }
                }
                else
                {
                    // Sleeps until socketClientSend or CloseClientSession sets the event; as an
                    // auto-reset event, one Set releases one wait.
                    handler.WaitOne();
                }
            }
        }

        /// <summary>
        /// Raises ClientSessionThreadException, which ClientConnect wires to
        /// Do_ClientSessionThreadException.
        /// </summary>
        protected virtual void OnChildThreadException(Exception ex, string sourceType, List<byte> msgBytes = null)
        {
            if (ClientSessionThreadException != null)
            {
                this.ClientSessionThreadException(ex, sourceType, msgBytes);
            }
        }

        private void RecMsg()
        {
            // One-mebibyte read buffer reused for every Receive; the bytes of an incomplete frame
            // carry over in restReceiveDataList.
            byte[] revBuffer = new byte[1024 * 1024];

            try
            {
                List<byte> restReceiveDataList = new List<byte>();

                while (ConnectStatus == ConnectStatusEnum.Connected)
                {
                    Array.Clear(revBuffer, 0, revBuffer.Length);

                    int revlength = socketClient.Receive(revBuffer);
                    // A zero-byte read means the peer closed the connection, so it becomes an
                    // exception that the general handler below reports.
                    if (revlength == 0)
                    {
                        throw new Exception("接收到0字节长度的数据包");
                    }

                    // Leftover bytes from the previous read go ahead of the new ones, so a frame
                    // split across reads is parsed whole.
                    int totallength = restReceiveDataList.Count + revlength;
                    byte[] revDataArray = new byte[totallength];

                    if (Logger.IsDebugEnabled)
                        Logger.Debug("<-------------Respone Package Length:{0},LeftMsg:{1}, New:{2}, ServiceKey:{3}",
                            revlength, restReceiveDataList.Count, totallength, ServiceKey);

                    Array.Copy(restReceiveDataList.ToArray(), revDataArray, restReceiveDataList.Count);
                    Array.Copy(revBuffer, 0, revDataArray, restReceiveDataList.Count, revlength);

                    restReceiveDataList.Clear();

                    int index = 0;
                    // Each frame is a 7-byte header (request id byte, service id, attribute word,
                    // unsigned body length) followed by the body, and a header is read only when
                    // all 7 bytes are present. Example: 20 bytes with a header that declares a
                    // 10-byte body give one frame, leave index at 17, and carry the last 3 bytes
                    // over.
                    while (index + 7 <= totallength && totallength > 0)
                    {
                        TcpSocketMsg receiveMsg = new TcpSocketMsg();

                        byte requestId = TcpSocketHelper.BToByte(revDataArray, ref index);
                        receiveMsg.RequestId = requestId;

                        short serviceId = TcpSocketHelper.BToShort(revDataArray, ref index);
                        receiveMsg.ServiceId = serviceId;

                        short msgIsFinished = TcpSocketHelper.BToShort(revDataArray, ref index);
                        receiveMsg.MsgAttrs = msgIsFinished ;

                        UInt16 bodyLength = TcpSocketHelper.BToUShort(revDataArray, ref index);
                        if (bodyLength + index <= totallength)
                        {
                            receiveMsg.ResponseContent = new byte[bodyLength];
                            Array.Copy(revDataArray, index, receiveMsg.ResponseContent, 0, (int)bodyLength);

                            if (Logger.IsDebugEnabled)
                                Logger.Debug("<<------RecMsg: ({0}:{1}) PackageSize:{2}, ServiceKey:{3}", serviceId, requestId, bodyLength, ServiceKey);

                            // Messages with these two service ids go to the ordered multi-part
                            // queue; all others are dispatched on pool tasks, with no ordering
                            // between them.
                            if (serviceId == 5000 || serviceId == 5944)
                            {
                                //deal in other thread

                                receiveMsg.ServiceId = serviceId;
                                receiveMsg.RequestId = requestId;

                                MutilPartResponseQueue.Enqueue(receiveMsg);
                                handlerMutilPartResponse.Set();
                            }
                            else
                            {
                                // receiveMsg, serviceId and requestId are declared inside the
                                // loop, so each task captures its own frame.
                                Task.Run(() =>
                                {
                                    sessionRequestHandler.onMessage(receiveMsg, serviceId, requestId);
                                });
                            }
                        }
                        else
                        {
                            // When the body is incomplete, the frame is saved from the start of
                            // its header. Index then moves past totallength, which ends the loop
                            // and skips the tail copy below. Example: 12 bytes whose header
                            // declares 10 save all 12 and leave index at 17.
                            restReceiveDataList = revDataArray.Skip(index - 7).Take(revDataArray.Length - index + 7).ToList();
                        }
                        index += bodyLength;
                    }
                    // Keeps a trailing fragment shorter than a header for the next read.
                    if (index < totallength)
                    {
                        restReceiveDataList = revDataArray.Skip(index).ToList();
                    }
                }
            }
            catch (ArgumentNullException ex)
            {
                // These exception types are only logged and raise no session event, so the status
                // is left unchanged and the receive thread simply ends.
                Logger.Error("ArgumentNullException:{0} ServiceKey:{1}", ex.Message, ServiceKey);
            }
            catch (SocketException ex)
            {
                // Socket errors, including the receive timeout, are raised as session failures
                // tagged with the last sent service id.
                OnChildThreadException(ex, "RecMsg SocketException [" + lastSendMsgServiceId.ToString() + "]", revBuffer.ToList());
                Logger.Error("SocketException:{0} ServiceKey:{1}", ex.Message, ServiceKey);
            }
            catch (ObjectDisposedException ex)
            {
                OnChildThreadException(ex, "RecMsg ObjectDisposedException [" + lastSendMsgServiceId.ToString() + "]", revBuffer.ToList());
                Logger.Error("ObjectDisposedException:{0} ServiceKey:{1}", ex.Message, ServiceKey);
            }
            catch (System.Security.SecurityException ex)
            {
                Logger.Error("SecurityException:{0} ServiceKey:{1}", ex.Message, ServiceKey);
            }
            catch (SocketResolutionException ex)
            {
                Logger.Error("SocketResolutionException:{0} ServiceKey:{1}", ex.Message, ServiceKey);
            }
            catch (Exception ex)
            {
                Logger.Error("Exception:{0} ServiceKey:{1}", ex.Message, ServiceKey);
                OnChildThreadException(ex, "RecMsg Exception [" + lastSendMsgServiceId.ToString() + "]");
            }
            finally
            {
                Array.Clear(revBuffer, 0, revBuffer.Length);
            }
        }
        /// <summary>
        /// 接收到分段响应包后，统一放入队列中循环处理
        /// </summary>
        private void DealMutilPartResponse()
        {
            // Handles queued messages one by one on this thread, so the parts of a response reach
            // their requester in the order they were received.
            while (ConnectStatus == ConnectStatusEnum.Connected)
            {
                if (MutilPartResponseQueue != null && MutilPartResponseQueue.Count > 0)
                {
                    TcpSocketMsg receiveMsg;
                    if (MutilPartResponseQueue.TryDequeue(out receiveMsg))
                    {
                        sessionRequestHandler.onMessage(receiveMsg, receiveMsg.ServiceId, receiveMsg.RequestId);
                    }
                }
                else
                {
                    // Waits until RecMsg or CloseClientSession sets the event.
                    handlerMutilPartResponse.WaitOne();
                }
            }
        }

        #endregion private function
    }
}
