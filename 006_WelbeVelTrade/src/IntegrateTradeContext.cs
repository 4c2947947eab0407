/*
 * Holds what the integrated trade engine returns when its window opens; TradeService reads mode,
 * run status, views and server info from it.
 */
namespace WelbeVel.Trade
{
    public class IntegrateTradeContext
    {
        /// <summary>
        /// 交易模式
        /// 1新版普通交易;2新版专家交易;3旧版交易;
        /// </summary>
        public int TradeMode { get; set; }

        /// <summary>
        /// 交易运行状态
        /// 0未运行;1已登录;2运行中
        /// </summary>
        public int TradeRunStatus { get; set; }

        public object TradeMainView { get; set; }

        public object TradeAccountView {  get; set; }  

        public TradeServerInfo TradeServerInfo { get; set; }
    }
}
