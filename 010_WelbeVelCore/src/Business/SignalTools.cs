/*
 * An in-process topic bus. Each subscription is a record of topic, group, id and handler, and all
 * records sit in one list guarded by a lock. PushMsg selects matching records under the lock and
 * copies them. It then calls the handlers after releasing the lock, so a handler may subscribe or
 * unsubscribe without deadlock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelbeVel.Base.Log;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 信号总线：按主题订阅与推送。订阅以主题、分组、标识区分，同一组合再次订阅时替换原处理方法。
    /// </summary>
    public class SignalTools
    {
        private class Subscription
        {
            public string Topic;
            public string Group;
            public string Guid;
            public Action<object> Handler;
        }

        private readonly List<Subscription> subscriptions = new List<Subscription>();

        public void Subscribe(string topic, Action<object> handler, string vmGroup, string vmGuid)
        {
            lock (subscriptions)
            {
                // Removing before adding keeps at most one handler for each topic, group and id
                // combination.
                subscriptions.RemoveAll(s => s.Topic == topic && s.Group == vmGroup && s.Guid == vmGuid);
                subscriptions.Add(new Subscription { Topic = topic, Group = vmGroup, Guid = vmGuid, Handler = handler });
            }
        }

        public void UnSubscribe(string topic, string vmGroup, string vmGuid)
        {
            lock (subscriptions)
            {
                // Unsubscribing something that was never subscribed removes nothing.
                subscriptions.RemoveAll(s => s.Topic == topic && s.Group == vmGroup && s.Guid == vmGuid);
            }
        }

        /// <summary>
        /// 推送信号。targetGroup、targetGuid非空时只送达该分组、该标识的订阅；senderGuid非空时不送回发送者自己。
        /// 有订阅收到时返回true。处理方法抛出的异常记入日志，不影响其它订阅。
        /// </summary>
        public bool PushMsg(string topic, object data = null, string targetGroup = "", string targetGuid = "", string senderGuid = "")
        {
            List<Subscription> receivers;
            lock (subscriptions)
            {
                // An empty target or sender argument means no filter. Example: targetGroup "G"
                // with an empty targetGuid reaches every subscriber of the topic in group G,
                // except one whose id equals senderGuid.
                receivers = subscriptions.Where(s => s.Topic == topic
                    && (string.IsNullOrEmpty(targetGroup) || s.Group == targetGroup)
                    && (string.IsNullOrEmpty(targetGuid) || s.Guid == targetGuid)
                    && (string.IsNullOrEmpty(senderGuid) || s.Guid != senderGuid)).ToList();
            }
            foreach (var receiver in receivers)
            {
                try
                {
                    // Handlers run synchronously on the calling thread, in subscription order.
                    receiver.Handler(data);
                }
                catch (Exception ex)
                {
                    Logger.Error($"信号处理异常：{topic} {receiver.Group} {receiver.Guid}", ex);
                }
            }
            // True means at least one handler was selected, even if it threw.
            return receivers.Count > 0;
        }
    }
}
