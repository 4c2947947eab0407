using System.Collections.Generic;
using WelbeVel.DALMessageCenter.Entity;

namespace WelbeVel.DALMessageCenter
{
    /// <summary>
    /// 消息中心服务：公告列表、历史公告翻页、公告详情与阅读留痕。
    /// </summary>
    public interface IMessageCenter
    {
        /// <summary>
        /// 首页弹窗公告，新的在前。
        /// </summary>
        List<NoticeItem> GetNoticeList();

        /// <summary>
        /// 历史公告的一页，新的在前：PageNum大于0时按页码取，否则取Url所指的页（为空时取第一页）。
        /// </summary>
        GetHistoryNoticeListResponse GetHistoryNoticeList(GetHistoryNoticeListRequest request);

        /// <summary>
        /// 公告详情：url非空时按url取，否则按ID取；没有该公告时为null。
        /// </summary>
        NoticeItem GetNoticeDetail(GetNoticeDetailRequest request);

        /// <summary>
        /// 阅读留痕，服务端接受时返回true。
        /// </summary>
        bool AddNoticeLog(AddNoticeLogRequest request);
    }
}
