/*
 * Data holder for notice ids that should not be reminded again, plus a date; the id list starts
 * empty rather than null.
 */
using System;
using System.Collections.Generic;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 不再提醒的公告编号与设置的日期。
    /// </summary>
    public class NoticeRemindConfig
    {
        public List<string> NoticeID { get; set; } = new List<string>();

        public DateTime OptDate { get; set; }
    }
}
