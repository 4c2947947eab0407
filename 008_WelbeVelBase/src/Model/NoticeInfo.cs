namespace WelbeVel.Model
{
    /// <summary>
    /// 公告。
    /// </summary>
    public class NoticeInfo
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

        /// <summary>
        /// 来源。
        /// </summary>
        public string DataSource { get; set; }

        /// <summary>
        /// 1：正文在本地页面中显示；2：显示Url指向的页面。
        /// </summary>
        public int? Type { get; set; }

        public string Url { get; set; }

        /// <summary>
        /// "1"：弹窗保持显示，"0"：弹窗自动关闭。
        /// </summary>
        public string Popup { get; set; }

        /// <summary>
        /// 生效时间。
        /// </summary>
        public string StartTime { get; set; }

        /// <summary>
        /// 过期时间。
        /// </summary>
        public string EndTime { get; set; }

        /// <summary>
        /// "1"：阅读后留痕。
        /// </summary>
        public string LeaveMark { get; set; }

        /// <summary>
        /// 列表中显示的时间。
        /// </summary>
        public string ShowListTime { get; set; }

        public MessageSourceTypeEnum MessageSourceType { get; set; }
    }
}
