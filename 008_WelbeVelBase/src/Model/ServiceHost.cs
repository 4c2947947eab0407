namespace WelbeVel.Model
{
    /// <summary>
    /// 一个服务地址。
    /// </summary>
    public class ServiceHost
    {
        /// <summary>
        /// IPv4、IPv6地址或主机名。
        /// </summary>
        public string Host { get; set; }

        public string Port { get; set; }

        /// <summary>
        /// 接口超时（毫秒）。
        /// </summary>
        public int APITimeOut { get; set; }
    }
}
