/*
 * Holds the state of one WebSocket request: its id, key and text, the response content or error
 * message, its status, whether it is a subscription, and the callback for incoming messages.
 */
using WelbeVel.Model;
using System;

namespace WelbeVel.DALYun
{
    public class WebSocketMsg
    {
        public int RequestId { get; set; }
        public string RequestStr { get; set; }
        public object ResponseContent { get; set; }
        public string ResponseErrorMsg { get; set; }
        public bool IsSubscribe { get; set; }
        public RequestStatusEnum RequestStatus { get; set; }
        public Action<object> CallBackMsgMethod { get; set; }
        public string RequestKey { get; set; }

    }

}
