/*
 * Gives modules a way to open the trade engine's new-stock subscription page.
 */
using Caliburn.Micro;
using WelbeVel.Core.Interface;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 主窗口提供给各模块的操作。
    /// </summary>
    public class MainFrameService
    {
        /// <summary>
        /// 交易引擎的新股申购页。
        /// </summary>
        public const int NewStocksSubTradePage = 1;

        /// <summary>
        /// 打开交易引擎的新股申购页，带上申购代码。
        /// </summary>
        public void NewStocksSub(string stockCode)
        {
            // Resolves the service by the key "TradeService" on each call, and the discard drops
            // whatever SubmitTradePage returns.
            _ = IoC.Get<ITradeService>("TradeService").SubmitTradePage(NewStocksSubTradePage, stockCode);
        }
    }
}
