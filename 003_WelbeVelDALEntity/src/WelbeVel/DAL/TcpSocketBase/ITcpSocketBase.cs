/*
 * Contract for the TCP session layer. One set of calls starts sessions from dispatch
 * configuration, which is built on the 1000 request and response pair. Single sessions are created
 * per service key, host and service type, and each returns a connection status. Sessions can be
 * closed one at a time by key and optional type, or all at once. Status can be read for all
 * sessions, for one key, or through a check call. Every wait-time parameter is passed through to
 * the client session being built.
 */
using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.TcpSocketBase
{
    public interface ITcpSocketBase
    {
        /// <summary>
        /// 根据配置，创建ClientSession
        /// 控制server负责AppClient根据配置表发起请求获取合适的应用全局推送服务器地址，并初始化TCPClient，SessionServer全局连接实例(内部调用GetDispatchServer1000Response实现)
        /// 模拟请求时需要控制
        /// </summary>
        /// <param name="ServiceKeyServerConfig">当前分发服务ipconfig.json配置</param>
        /// <param name="request">2000请求包数据</param>
        /// <param name="requestWaitTime">2000请求等待响应时间，单位秒</param>
        /// <param name="multiPartRequestWaitTime">模拟请求类请求等待响应时间，单位秒</param>
        /// <param name="DispatchChanged">用于切换Sever1000服务器请求池ActionMsg集合对象</param>
        /// <param name="ExceptionHandler">异常处理方法</param>
        /// <returns></returns>
        bool InitServiceSessionBaseMarket(
            ServerConfig ServiceKeyServerConfig,
            TcpSocket1000Request request,
            int requestWaitTime,
            int multiPartRequestWaitTime,
            Action<object[]> DispatchChanged,
            Action<object> ExceptionHandler,
            ref TcpSocket1000Response tcpSocket1000Response);

        /// <summary>
        /// Takes the same inputs as InitServiceSessionBaseMarket but has no ref
        /// TcpSocket1000Response, so the dispatch reply (hosts, notice, update flags) is not handed
        /// back. A caller that needs that reply must use InitServiceSessionBaseMarket or
        /// GetDispatchServer1000Response instead.
        /// </summary>
        bool InitServiceSessionBySelectedServerConfig(
            ServerConfig ServiceKeyServerConfig,
            TcpSocket1000Request request,
            int requestWaitTime,
            int multiPartRequestWaitTime,
            Action<object[]> DispatchChanged,
            Action<object> ExceptionHandler);

        /// <summary>
        /// 创建指定功能的client  
        /// </summary>
        /// <param name="serviceHost">当前功能用哪一个IP</param>
        /// <param name="serviceType">指示当前StockService TCPClient创建的类型</param>
        /// <param name="serviceKey">服务唯一标识</param>
        /// <param name="serviceTitle">服务器类型</param>
        /// <param name="ExceptionHandler"></param>
        /// <returns></returns>
        ConnectStatusEnum InitClientSession(
            ServiceHost serviceHost,
            ServiceTypeEnum serviceType,
            string serviceKey,
            string serviceTitle,
            int requestWaitTime,
            int multiPartRequestWaitTime,
            Action<object> ExceptionHandler);

        /// <summary>
        /// 关闭指定类型的 client
        /// </summary>
        /// <param name="serviceType">当前关闭的client类型</param>
        void CloseClientSession(string serviceKey, ServiceTypeEnum? serviceType = null);

        /// <summary>
        /// 关闭所有链接会话 Client
        /// </summary>
        void CloseAllClientSession();

        /// <summary>
        /// Returns a ClientSessionStatus list covering every client session. The method after this
        /// one narrows the list by service key.
        /// </summary>
        List<ClientSessionStatus> GetAllClientSessionStatus();

        /// <summary>
        /// Narrows the status list to one service key. When serviceKey is left out it defaults to
        /// an empty string, and the implementation decides what that selects.
        /// </summary>
        List<ClientSessionStatus> GetSelectedClientSessionStatus(string serviceKey = "");

        /// <summary>
        /// Returns the same ClientSessionStatus list type as the two getters above, so callers can
        /// treat its result the same way.
        /// </summary>
        List<ClientSessionStatus> CheckTcpSocketStatus();

        /// <summary>
        /// _1000 从分发服务器(生产适配)100返回服务器,使用当前处理
        /// </summary>
        /// <param name="ServiceKeyServerConfig">当前分发服务ipconfig.json配置</param>
        /// <param name="request">2000请求包数据</param>
        /// <param name="requestWaitTime">2000请求等待响应时间，单位秒</param>
        /// <param name="multiPartRequestWaitTime">模拟请求类请求等待响应时间，单位秒</param>
        /// <param name="DispatchChanged">用于切换Sever1000服务器请求池ActionMsg集合对象</param>
        /// <param name="ExceptionHandler">异常处理方法</param>
        /// <returns></returns>
        TcpSocket1000Response GetDispatchServer1000Response(
            ServerConfig ServiceKeyServerConfig,
            TcpSocket1000Request request,
            int requestWaitTime,
            int multiPartRequestWaitTime,
            Action<object[]> DispatchChanged,
            Action<object> ExceptionHandler);
    }
}
