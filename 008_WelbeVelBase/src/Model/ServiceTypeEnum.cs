/*
 * Numbers service types 0 to 17; Bootstrapper tries to open a data session for each type except
 * DispatchService, MarketService, Monitor, MsgPush and TradeSys.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 服务类型。每种类型各有自己的会话，请求按类型选用会话。
    /// </summary>
    public enum ServiceTypeEnum
    {
        DispatchService = 0,
        MarketService = 1,
        Monitor = 2,
        MsgPush = 3,
        Trade = 4,
        STKey = 5,
        MarketDataService = 6,
        ProductDataService = 7,
        Options = 8,
        Level2 = 9,
        TcpPush = 10,
        BrivifenMarket = 11,
        SDM = 12,
        TcpStp = 13,
        ServiceTypeMain = 14,
        Stock = 15,
        QuoteService = 16,
        TradeSys = 17
    }
}
