/*
 * Declares the WebSocket connection operations: setting up with app id, secret key, short id and
 * address, reading the connection state, reconnecting, optionally to a new host, and unsubscribing
 * by request id.
 */
using WelbeVel.DALYun.Entity;
using WelbeVel.Model;
using System;
using System.Net.WebSockets;

namespace WelbeVel.DALYun.YunBase
{
    public interface IYunBase
    {
        void InitYunWebSocket(String appId, String secretKey, String shortId, String ipAddress);

        WebSocketState GetYunWebSocketState();

        void ReConnectYunWebSocketSession(string newHost = null);

        void UnSubscribe(int requestId);
    }
}
