namespace WelbeVel.DAL.Entity
{
    /// <summary>
    /// 微服务路由信息类
    /// </summary>
    public class ServiceServer
    {
        /// <summary>
        /// 线路标识
        /// </summary>
        public int Seq { get; set; }

        /// <summary>
        /// 微服务ID
        /// </summary>
        public int ServiceId { get; set; }

        /// <summary>
        /// 微服务路由
        /// </summary>
        public string[] ServiceHost { get; set; }
    }
}
