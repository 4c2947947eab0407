/*
 * Each call builds an address from the trimmed base service URL, sends it through HttpUtil and
 * parses the JSON reply with NewtonJsonHelper.
 */
using System;
using System.Collections.Generic;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Utils;
using WelbeVel.DALMessageCenter.Entity;

namespace WelbeVel.DALMessageCenter
{
    /// <summary>
    /// 经HTTP访问消息中心服务，应答为JSON：
    /// GET 服务地址 → 首页公告列表；GET 服务地址/history[?pageNum=&amp;pageSize=] → 一页历史公告（含下一页地址）；
    /// GET 服务地址/detail?id= → 公告详情（按url取详情时直接GET该url）；POST 服务地址/log → true/false。
    /// 网络错误与格式错误以异常抛给调用方。
    /// </summary>
    public class MessageCenterHttpService : IMessageCenter
    {
        /// <summary>
        /// Passed as the timeout to every GET and to the POST.
        /// </summary>
        public const int TimeOut = 30000;

        private readonly string serviceUrl;

        public MessageCenterHttpService(string serviceUrl)
        {
            this.serviceUrl = (serviceUrl ?? string.Empty).TrimEnd('/');
        }

        public List<NoticeItem> GetNoticeList()
        {
            return Get<List<NoticeItem>>(serviceUrl);
        }

        public GetHistoryNoticeListResponse GetHistoryNoticeList(GetHistoryNoticeListRequest request)
        {
            // PageNum 3 with PageSize 20 gives "{serviceUrl}/history?pageNum=3&pageSize=20". A
            // PageNum of 0 or below uses Url as given, or the first-page address when Url is
            // empty. PageSize is sent only with a page number.
            string url = request.PageNum > 0 ? $"{serviceUrl}/history?pageNum={request.PageNum}&pageSize={request.PageSize}"
                : string.IsNullOrEmpty(request.Url) ? serviceUrl + "/history" : request.Url;
            return Get<GetHistoryNoticeListResponse>(url);
        }

        public NoticeItem GetNoticeDetail(GetNoticeDetailRequest request)
        {
            // The ID is escaped, and a null ID becomes an empty id parameter. A non-empty url is
            // fetched unchanged.
            return Get<NoticeItem>(string.IsNullOrEmpty(request.url) ? serviceUrl + "/detail?id=" + Uri.EscapeDataString(request.ID ?? string.Empty) : request.url);
        }

        public bool AddNoticeLog(AddNoticeLogRequest request)
        {
            return NewtonJsonHelper.ToObject<bool>(HttpUtil.HttpsPostAsJson(serviceUrl + "/log", request.ToJson(), TimeOut));
        }

        private static T Get<T>(string url)
        {
            return NewtonJsonHelper.ToObject<T>(HttpUtil.HttpGet(url, TimeOut));
        }
    }
}
