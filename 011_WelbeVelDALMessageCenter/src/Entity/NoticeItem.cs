/*
 * Carries one notice as the message-centre service returns it; every member is a plain settable
 * property and nothing here checks or converts values, so flags such as Popup and LeaveMark stay
 * strings.
 */
namespace WelbeVel.DALMessageCenter.Entity
{
    /// <summary>
    /// 服务端的公告。
    /// </summary>
    public class NoticeItem
    {
        public string ID { get; set; }

        public string Title { get; set; }

        /// <summary>
        /// 正文（HTML）；列表中为简介。
        /// </summary>
        public string Content { get; set; }

        /// <summary>
        /// 发布时间，如"2024-03-05 09:30:00"。
        /// </summary>
        public string OTime { get; set; }

        public string DataSource { get; set; }

        /// <summary>
        /// 1：正文在本地页面中显示；2：显示Url指向的页面。
        /// </summary>
        public int? Type { get; set; }

        /// <summary>
        /// Type为2时是要显示的页面，否则是详情地址。
        /// </summary>
        public string Url { get; set; }

        public string Popup { get; set; }

        public string StartTime { get; set; }

        public string EndTime { get; set; }

        /// <summary>
        /// "1"：阅读后留痕。
        /// </summary>
        public string LeaveMark { get; set; }
    }
}
