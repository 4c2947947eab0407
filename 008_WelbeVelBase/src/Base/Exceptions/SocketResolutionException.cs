/*
 * Exception that carries only a message, with no inner exception or extra data.
 */
using System;

namespace WelbeVel.Base.Exceptions
{
    /// <summary>
    /// 通讯报文解析失败。
    /// </summary>
    public class SocketResolutionException : Exception
    {
        public SocketResolutionException(string message) : base(message)
        {
        }
    }
}
