/*
 * Declares the message center's operations for new-share data, notice lists and details, local
 * notice logging and its windows.
 */
using System.Collections.Generic;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.Model;

namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 消息中心服务：新股提醒、公告与消息窗口。
    /// </summary>
    public interface IMessageCenterService
    {
        /// <summary>
        /// 登记新股提醒的定时任务。
        /// </summary>
        void InitMessageTimedTask();

        NewShareInfo GetNewShareInfo();

        List<NoticeInfo> GetHomePageNoticeList(List<string> localNoticeIds);

        List<NoticeInfo> CheckHistoryNoticeFirstPage();

        /// <summary>
        /// Two paging styles: this one follows a nextPage token passed back through ref, while the
        /// next uses page numbers and reports through ref whether more data exists.
        /// </summary>
        List<NoticeInfo> GetHistoryNoticeList(ref string nextPage, string url = null);

        List<NoticeInfo> GetHistoryNoticeList(ref bool isHaveMoreData, int pageNum = 1, int pageSize = 10);

        NoticeInfo GetNoticeDetail(GetNoticeDetailRequest request);

        void ShowMessageCenterWindow();

        void ShowNoticeWindow(List<NoticeInfo> notices);

        string WriteMsgJsonToLocalFile(NoticeInfo msg, int skin = 1);

        void ShowUserMessage(List<PcMessageInfo> messageLst);

        void AddUserNoticeLog(NoticeInfo noticeInfo);
    }
}
