/*
 * Core of the shared context: it keeps the configuration service, a business clock, service
 * handles, the current user, the shell and current selection, and a table of connection status per
 * service. Business time is the local clock shifted by an offset that SetBusinessTime derives from
 * a server time. SetConnectStatus broadcasts the status table over the context's own SignalTools.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using WelbeVel.Core.ViewModels;
using WelbeVel.DAL;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 客户端运行上下文，全程序一个实例，由启动过程创建并登记到容器，各部分以IoC.Get&lt;ClientAppContext&gt;()取得。
    /// 各功能区的成员分在ClientAppContext.*.cs中。
    /// </summary>
    public partial class ClientAppContext
    {
        /// <summary>
        /// Zero until the first SetBusinessTime, so BusinessTime equals DateTime.Now before
        /// calibration.
        /// </summary>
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
            // Example: if the server sends 10:00:05 while the local clock reads 10:00:00, the
            // offset is +5 s, and a later local 10:30:00 reads as 10:30:05. The offset stays fixed
            // after calibration, so any later change to the local clock shifts business time as
            // well.
            businessTimeOffset = serverTime - DateTime.Now;
        }

        public IDALServiceContext DALServiceContext { get; set; }

        public SignalTools SignalTools { get; } = new SignalTools();

        /// <summary>
        /// 行情通用服务，由启动过程创建。
        /// </summary>
        public UniversalQuoteService UniversalService { get; set; }

        /// <summary>
        /// 品牌名，用于用户数据目录。
        /// </summary>
        public string Brand { get; set; }

        public string Version { get; set; }

        /// <summary>
        /// 终端标识。
        /// </summary>
        public string TerminalCode { get; set; }

        public CurUserInfo CurUserInfo { get; set; }

        public UserSettingInfo UserSettingInfo { get; set; }

        /// <summary>
        /// 主窗口。
        /// </summary>
        public object ShellV { get; set; }

        /// <summary>
        /// 主窗口的视图模型。
        /// </summary>
        public ShellViewModel ShellViewModel { get; set; }

        /// <summary>
        /// 窗口管理，交给需要自行开窗口的外部组件。
        /// </summary>
        public object windowManager { get; set; }

        /// <summary>
        /// 当前选中的证券。
        /// </summary>
        public StockInfo CurStock { get; set; }

        /// <summary>
        /// 当前显示的菜单页代码。
        /// </summary>
        public string CurShowMenuCode { get; set; }

        /// <summary>
        /// 各服务连接的状态，键为服务标识。
        /// </summary>
        public IDictionary<string, ClientSessionStatus> ConnectStatusDic { get; } = new ConcurrentDictionary<string, ClientSessionStatus>();

        /// <summary>
        /// 连接状态有变化后调用：推送信号"ConnectStatus_Changed"，数据为ConnectStatusDic。
        /// </summary>
        public void SetConnectStatus()
        {
            // Sends the live dictionary itself, not a snapshot, so handlers see changes made after
            // the push; being a ConcurrentDictionary, it can be enumerated while other threads
            // update it.
            SignalTools.PushMsg("ConnectStatus_Changed", ConnectStatusDic);
        }
    }
}
