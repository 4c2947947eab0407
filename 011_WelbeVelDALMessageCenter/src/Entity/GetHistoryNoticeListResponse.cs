/*
 * One page of historical notices parsed from the service reply, with the next page's address and a
 * more-data flag.
 */
using System.Collections.Generic;

namespace WelbeVel.DALMessageCenter.Entity
{
    public class GetHistoryNoticeListResponse
    {
        /// <summary>
        /// 这一页的公告，新的在前。
        /// </summary>
        public List<NoticeItem> Notices { get; set; }

        /// <summary>
        /// 下一页的地址，最后一页为空。
        /// </summary>
        public string NextPageUrl { get; set; }

        public bool IsHaveMoreData { get; set; }
    }
}
