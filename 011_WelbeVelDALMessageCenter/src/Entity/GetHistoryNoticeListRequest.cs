/*
 * Paging request for historical notices: a positive PageNum selects numbered paging with PageSize,
 * and otherwise Url applies.
 */
namespace WelbeVel.DALMessageCenter.Entity
{
    public class GetHistoryNoticeListRequest
    {
        /// <summary>
        /// 按网址翻页时要取的页，为空时取第一页。
        /// </summary>
        public string Url { get; set; }

        /// <summary>
        /// 按页码翻页时的页码（从1起），0为按网址翻页。
        /// </summary>
        public int PageNum { get; set; }

        public int PageSize { get; set; }
    }
}
