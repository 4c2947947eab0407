/*
 * Holds one pending request: a service id, a byte request id, the socket requester, a type code
 * and the time it was made.
 */
using System;


namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public class SessionRequest
    {
        public Int16 ServiceId { get; set; }
        public byte requestId { get; set; }
        public TcpSocketRequester requester { get; set; }
        public int RequestType { get; set; }
        public DateTime RequestTime { get; set; }
    }
}
