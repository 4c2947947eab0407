/*
 * Unknown is 0, so an unset mode reads as Unknown.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 交易的显示方式，由模块配置TradeDZHwt的Args给出：嵌入主窗口（集成交易引擎）、嵌入本地委托程序。
    /// </summary>
    public enum TradeShowModelEnum
    {
        Unknown = 0,
        ShowEmbed = 1,
        ShowEmbedForBRIVIFEN = 2
    }
}
