using System;
using WelbeVel.Model;

namespace WelbeVel.DAL
{
    /// <summary>
    /// Tcp Socket消息类
    /// </summary>
    public class TcpSocketMsg
    {        
        /// <summary>
        /// 获取或设置 - 端口登陆时反馈给上次该值
        /// </summary>
        public Int16 ServiceId { get; set; }
        /// <summary>
        /// 获取或设置 - 是否按参数校验核实，指定返回类型
        /// GoodsMask：1为校验，0为不校验，缺省为校验
        /// GoodsSubmask：1为校验，0为不校验，缺省为校验
        /// ExpireMask：1为校验，0为不校验，缺省为校验
        /// ServiceStatusMask：1为校验，0为不校验，缺省为校验
        /// Reserved ：预留，为0，缺省校验
        /// </summary>
        public Int16 MsgAttrs { get; set; }
        /// <summary>
        /// 获取或设置 - Tcp Sockct请求对象
        /// </summary>
        public Object RequestObject { get; set; }
        /// <summary>
        /// 获取或设置 - Tcp Sockct请求体
        /// </summary>
        public Byte[] RequestContent { get; set; }
        /// <summary>
        /// 获取或设置 - Tcp Sockct响应体
        /// </summary>
        public Byte[] ResponseContent { get; set; }
        /// <summary>
        /// 获取或设置 - 订阅状态
        /// </summary>
        public Boolean IsSubscribe { get; set; }
        /// <summary>
        /// 获取或设置 - 信息请求号
        /// </summary>
        public Byte RequestId { get; set; }
        /// <summary>
        /// 获取或设置 - 请求状态
        /// </summary>
        public RequestStatusEnum RequestStatus { get; set; }
    }
}
