/*
 * Shows or hides the trade page by setting the shell view model's TradePageView from the shared
 * context; both calls do nothing while ShellViewModel is null.
 */
namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 主窗口的模块页面：在主窗口中显示或收起交易页面（ClientAppContext.BRIVIFENTradePageView）。
    /// </summary>
    public class MainFrameModuleService : ServiceBase
    {
        public void OpenTrade()
        {
            if (clientAppContext.ShellViewModel != null)
                clientAppContext.ShellViewModel.TradePageView = clientAppContext.BRIVIFENTradePageView;
        }

        public void CloseTrade()
        {
            if (clientAppContext.ShellViewModel != null)
                clientAppContext.ShellViewModel.TradePageView = null;
        }
    }
}
