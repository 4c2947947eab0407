/*
 * Defines a callback for reporting an exception, its source type and optional message bytes.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.DAL.BRIVIFEN.Common
{
    public delegate void ClientSessionThreadExceptionHandler(
        Exception ex, string sourceType, List<byte> msgBytes = null);
}
