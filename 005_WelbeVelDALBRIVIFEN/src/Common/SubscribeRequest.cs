using WelbeVel.Model;
using System;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// 订阅请求
    /// </summary>
    public class SubscribeRequest
    {
        /// <summary>
        /// 订阅请求
        /// </summary>
        public TcpSocketMsg Request { get; set; }

        /// <summary>
        /// 服务Id
        /// </summary>
        public short ServiceId { get; set; }

        /// <summary>
        /// 请求Id
        /// </summary>
        public byte RequestId { get; set; }

        /// <summary>
        /// 请求方法
        /// </summary>
        public Action<object> Method { get; set; }

        /// <summary>
        /// 服务推送类型
        /// </summary>
        public ServiceTypeEnum ServiceType { get; set; }

        /// <summary>
        /// 服务推送Key
        /// </summary>
        public string ServiceKey { get; set; }

        /// <summary>
        /// 订阅请求
        /// </summary>
        /// <param name="request">订阅请求</param>
        /// <param name="serviceId">服务Id</param>
        /// <param name="requestId">请求Id</param>
        /// <param name="method">请求方法</param>
        /// <param name="serviceType">订阅方法类型</param>
        /// <param name="serviceKey">订阅方法KEY</param>
        public SubscribeRequest(TcpSocketMsg request, short serviceId, byte requestId, Action<object> method
            , ServiceTypeEnum serviceType, string serviceKey = "")
        {
            // The service key defaults to an empty string when the caller gives none.
            Request = request;
            ServiceId = serviceId;
            RequestId = requestId;
            Method = method;
            ServiceType = serviceType;
            ServiceKey = serviceKey;
        }

    }
}
