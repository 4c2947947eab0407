using System;
using WelbeVel.DAL;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 客户端运行上下文，全程序一个实例，由启动过程创建并登记到容器，各部分以IoC.Get&lt;ClientAppContext&gt;()取得。
    /// </summary>
    public partial class ClientAppContext
    {
        private TimeSpan businessTimeOffset = TimeSpan.Zero;

        public ClientAppContext(ConfigService configService)
        {
            ConfigService = configService;
        }

        public ConfigService ConfigService { get; }

        /// <summary>
        /// 业务时间：本机时钟加上与服务端业务时间的差。
        /// </summary>
        public DateTime BusinessTime => DateTime.Now + businessTimeOffset;

        /// <summary>
        /// 按服务端给出的当前业务时间校准。
        /// </summary>
        public void SetBusinessTime(DateTime serverTime)
        {
            businessTimeOffset = serverTime - DateTime.Now;
        }

        public IDALServiceContext DALServiceContext { get; set; }
    }
}
