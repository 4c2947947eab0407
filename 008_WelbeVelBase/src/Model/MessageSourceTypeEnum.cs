/*
 * Numbers sources 0 to 4 with Chinese captions in DescriptionAttribute; SYSTEM is 0, so an unset
 * source type reads as a system message.
 */
using System.ComponentModel;

namespace WelbeVel.Model
{
    /// <summary>
    /// 消息来源类型。
    /// </summary>
    public enum MessageSourceTypeEnum
    {
        [Description("系统消息")]
        SYSTEM = 0,
        [Description("新股提醒")]
        NewShare = 1,
        [Description("公告")]
        Notice = 2,
        [Description("新股申购")]
        IPO = 3,
        [Description("消息推送")]
        PcMessage = 4
    }
}
