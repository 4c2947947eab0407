/*
 * Bindable item for one message category. MessageTypeName and UnReadCount go through the base Set,
 * so bound text updates when they change. MessageSourceType is a plain auto-property, so changing
 * it after binding raises no notification.
 */
using WelbeVel.Frameworks;
using WelbeVel.Model;

namespace WelbeVel.MessageCenter.ViewModels
{
    /// <summary>
    /// 消息中心左侧的消息类别。
    /// </summary>
    public class MessageBasicInfoItemViewModel : NotifyPropertyChanged
    {
        public MessageSourceTypeEnum MessageSourceType { get; set; }

        public string MessageTypeName
        {
            get { return _messageTypeName; }
            set { Set(ref _messageTypeName, value); }
        }
        private string _messageTypeName;

        /// <summary>
        /// 未读数的显示文字，如"（1）"。
        /// </summary>
        public string UnReadCount
        {
            get { return _unReadCount; }
            set { Set(ref _unReadCount, value); }
        }
        private string _unReadCount;
    }
}
