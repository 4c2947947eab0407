/*
 * Collects trade-related state on the context: the module list, flags for whether trading is
 * available and embedded, the trade show mode and trade page view, and font settings.
 * StockOptionalService is read through rather than stored. It follows whatever DALServiceContext
 * is at call time and is null while that is null.
 */
using System.Collections.Generic;
using WelbeVel.DAL.StockOptional;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 交易相关的成员。
    /// </summary>
    public partial class ClientAppContext
    {
        /// <summary>
        /// 功能模块配置，由启动过程读取。
        /// </summary>
        public List<AppModuleConfig> AppModuleConfigLst { get; set; } = new List<AppModuleConfig>();

        /// <summary>
        /// 是否有可用的交易引擎。
        /// </summary>
        public bool IsCanTrade { get; set; }

        /// <summary>
        /// 交易是否嵌入主窗口。
        /// </summary>
        public bool IsEmbedTradeMode { get; set; }

        /// <summary>
        /// 从交易转到其它页面后，按Esc是否回到交易。
        /// </summary>
        public bool IsEscGobackTrade { get; set; }

        public TradeShowModelEnum TradeShowModel { get; set; }

        /// <summary>
        /// 交易引擎给出的交易页面视图。
        /// </summary>
        public object BRIVIFENTradePageView { get; set; }

        public bool IsClassicVersion { get; set; }

        public string CurrentFontName { get; set; }

        public int CurrentFontSize { get; set; }

        /// <summary>
        /// 自选股服务：数据访问层的自选股接口。
        /// </summary>
        public IStockOptional StockOptionalService => DALServiceContext?.StockOptional;

        /// <summary>
        /// Null until assigned; it works on this same context's shell view model and trade page
        /// view.
        /// </summary>
        public MainFrameModuleService MainFrameModuleService { get; set; }
    }
}
