namespace WelbeVel.DAL.BRIVIFEN.Common
{
    /// <summary>
    /// Leading byte of a sub-message (3003, 3017, 3021): the message type.
    /// </summary>
    public static class TcpMsgHead
    {
        /// <summary>
        /// Request; the quote watchlist (3021) and event reminder (3017) write the same 2 as a literal.
        /// </summary>
        public const byte MSG_TYPE_REQ = 2;
    }
}
