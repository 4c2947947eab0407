using System.Collections.Generic;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 保存在用户数据目录中的用户数据。
    /// </summary>
    public class UserAppData
    {
        /// <summary>
        /// 已处理过的新股信息版本（header.vs）。
        /// </summary>
        public string NewShareNewsDate { get; set; }

        public int UnReadNewStockMsgCount { get; set; }

        /// <summary>
        /// 已留痕的公告编号。
        /// </summary>
        public List<string> UserReadNoticeIds { get; set; }

        /// <summary>
        /// 当天不再提醒的首页公告。
        /// </summary>
        public NoticeRemindConfig NoticeRemindConfig { get; set; } = new NoticeRemindConfig();
    }
}
