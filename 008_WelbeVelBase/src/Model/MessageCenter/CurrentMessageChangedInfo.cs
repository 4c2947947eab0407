/*
 * Identifies the message to show by its Id together with the source type it belongs to.
 */
namespace WelbeVel.Model.MessageCenter
{
    /// <summary>
    /// 信号"SubscribeTopic_MessageCenter_CurrentMessage_Changed"的数据：要显示的消息。
    /// </summary>
    public class CurrentMessageChangedInfo
    {
        public string Id { get; set; }

        public MessageSourceTypeEnum MsgSourceType { get; set; }
    }
}
