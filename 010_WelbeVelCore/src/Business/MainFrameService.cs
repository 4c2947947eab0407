using System.Collections.Generic;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 主窗口提供给各模块的操作。
    /// </summary>
    public class MainFrameService
    {
        public const string NewStocksSubMenuCode = "NewStocksSub";

        private readonly ClientAppContext clientAppContext;

        public MainFrameService(ClientAppContext clientAppContext)
        {
            this.clientAppContext = clientAppContext;
        }

        /// <summary>
        /// 打开新股申购页：推送"SetMenuPage"，菜单代码NewStocksSub，DynamicCode为申购代码。
        /// </summary>
        public void NewStocksSub(string stockCode)
        {
            clientAppContext.SignalTools.PushMsg("SetMenuPage", new Dictionary<string, object> { { "MenuCode", NewStocksSubMenuCode }, { "DynamicCode", stockCode } });
        }
    }
}
