using WelbeVel.Base;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using WelbeVel.Model.MessageCenter;
using System.Windows;

namespace WelbeVel.MessageCenter.ViewModels
{
    /// <summary>
    /// 消息中心
    /// </summary>
    public class MessageBaseInfoItemViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// 弹窗设置
        /// </summary>
        public int Popup { get; set; }
        /// <summary>
        /// 消息过期时间
        /// </summary>
        public string EndTime { get; set; }
        /// <summary>
        /// 消息记录的唯一标识
        /// </summary>
        public string ID { get; set; }
        /// <summary>
        /// 消息生效时间
        /// </summary>
        public string StartTime { get; set; }
        /// <summary>
        /// 消息标题
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { Set(ref _title, value); }
        }
        private string _title;
        /// <summary>
        /// 消息内容简介
        /// </summary>
        public string Content
        {
            get { return _content; }
            set { Set(ref _content, value); }
        }
        private string _content;
        /// <summary>
        /// 消息发出时间
        /// </summary>
        public string OTime
        {
            // OTime is rewritten in place for display (HH:mm or yyyy/MM/dd), so after loading it
            // no longer holds the original timestamp.
            get { return _oTime; }
            set { Set(ref _oTime, value); }
        }
        private string _oTime;
        /// <summary>
        /// 消息列表展示时间
        /// </summary>
        public string ShowListTime
        {
            get { return _showListTime; }
            set { Set(ref _showListTime, value); }
        }
        private string _showListTime;
        /// <summary>
        /// 消息类型
        /// </summary>
        public int? Type { get; set; }
        /// <summary>
        /// url
        /// </summary>
        public string Url { get; set; }
        /// <summary>
        /// 阅读留痕标记
        /// </summary>
        public string LeaveMark { get; set; }
    }
}
