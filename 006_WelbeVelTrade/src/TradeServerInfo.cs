/*
 * Server name, address and status that TradeService turns into a connection-status entry.
 */
namespace WelbeVel.Trade
{
    public class TradeServerInfo
    {
        public string Name;

        public string Ip = string.Empty;

        public int Port;

        public int Status;
    }
}
