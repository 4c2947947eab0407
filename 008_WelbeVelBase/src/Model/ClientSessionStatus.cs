/*
 * Plain record describing one connection: service identity, endpoint, resolved address, current
 * status and the exception that ended it. Port is kept as a string.
 */
using System;
using System.Net;

namespace WelbeVel.Model
{
    /// <summary>
    /// 一个会话的连接状态。
    /// </summary>
    public class ClientSessionStatus
    {
        public string ServiceKey { get; set; }

        public string ServiceTitle { get; set; }

        public ServiceTypeEnum ServiceType { get; set; }

        public string Host { get; set; }

        public string Port { get; set; }

        public IPAddress IpAddress { get; set; }

        public ConnectStatusEnum ConnectStatus { get; set; }

        public Exception LostConnectException { get; set; }
    }
}
