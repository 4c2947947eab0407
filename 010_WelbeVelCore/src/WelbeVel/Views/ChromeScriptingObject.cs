/*
 * Gives page script in the embedded browser one callable method, which passes a stock code to the
 * main frame service's new-stock subscription.
 */
using System.Runtime.InteropServices;
using Caliburn.Micro;
using WelbeVel.Core.Business;

namespace WelbeVel.Views
{
    /// <summary>
    /// 内嵌浏览器中页面脚本的window.external。
    /// </summary>
    [ComVisible(true)]
    public class ChromeScriptingObject
    {
        /// <summary>
        /// 新股消息页面的"申购"链接：打开新股申购页。
        /// </summary>
        public void doNewStocksSub(string stockCode)
        {
            IoC.Get<ClientAppContext>().MainFrameService.NewStocksSub(stockCode);
        }
    }
}
