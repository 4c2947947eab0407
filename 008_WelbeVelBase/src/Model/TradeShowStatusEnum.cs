/*
 * IntegrateTradeNormal is 0, so an unset choice reads as normal.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 用户选择的交易界面方式。
    /// </summary>
    public enum TradeShowStatusEnum
    {
        IntegrateTradeNormal = 0,
        IntegrateTradeQs = 1,
        IntegrateTradeBrivifen = 2
    }
}
