namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// Third-party component that a sub-message is meant for, sent in SubAttrs.
    /// </summary>
    public enum TcpThridCompID
    {
        /// <summary>
        /// The broker's (trader) watchlist service.
        /// </summary>
        Trader = 1
    }
}
