/*
 * Provides the client's message-center operations: timed new-share reminders, loading home-page
 * and history notices in two service modes, opening notice and message windows, rendering detail
 * text into a local HTML file, and logging that a user read a notice. It is exported as one shared
 * instance, and every call works through the inherited client context for configuration, the
 * data-access message center, persisted user data and the UI shell. New-share checks compare the
 * feed header's vs value with the one saved in user data, so each feed version prompts once.
 * New-notice detection keeps a static last-seen time: the first check only records a baseline, and
 * later checks return notices newer than it. Network and parsing failures are logged and come back
 * as null or empty results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using WelbeVel.Base;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;
using WelbeVel.Base.Utils;
using WelbeVel.Common;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DALMessageCenter;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.Model;
using WelbeVel.MessageCenter.ViewModels;
using WelbeVel.ViewModels;

namespace WelbeVel.MessageCenter.Business
{
    
    [Export("MessageCenterService", typeof(IMessageCenterService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class MessageCenterService : ServiceBase, IMessageCenterService
    {
        #region 新股提醒
        /// <summary>
        /// Both tasks run against the business time: checking is registered for 9:30 to 15:00, and
        /// clearing for 15:01 to 8:29, a window that wraps past midnight so the two do not overlap.
        /// </summary>
        public void InitMessageTimedTask()
        {
            // 检查新股提醒
            clientAppContext.TimedTaskHandler.RegisterTimedTask("NewShareCheck", "", "9:30", "15:00", CheckNewShareMessage, clientAppContext.BusinessTime);
            // 消息中心新股提示清理（新股提醒仅提醒一次，不定时清理容易导致重复提醒）
            clientAppContext.TimedTaskHandler.RegisterTimedTask("NewShareClear", "", "15:01", "8:29", NewShareClear, clientAppContext.BusinessTime);
        }

        /// <summary>
        /// 新股提示事件
        /// </summary>
        private void CheckNewShareMessage()
        {
            // The feed is fetched over HTTP on the thread pool, so any UI work inside has to go
            // back through the application dispatcher.
            Task.Run(() =>
            {
                // GetNewShareInfo returns an empty object rather than null when the URL is
                // missing, the body is empty or the request throws, so the header check is what
                // filters out failed fetches.
                NewShareInfo newShareInfo = clientAppContext.MessageCenterService?.GetNewShareInfo();
                if (newShareInfo != null && newShareInfo.header != null)
                {
                    // 判断是否为新的新股提示事件，避免重复提示
                    if (clientAppContext.UserAppData.NewShareNewsDate != newShareInfo.header.vs)
                    {
                        // A new header version with no entries still counts as seen: the unread
                        // state is cleared instead of showing a prompt.
                        if (newShareInfo.data != null && newShareInfo.data.Count > 0)
                        {
                            // tip提醒用户有新股
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                ViewModelManager.ShowMessagePromptPopup("NewShareNotificationViewModel", new object[] { "新股提醒", newShareInfo.data, newShareInfo.header.vs }, "", MessageSourceTypeEnum.IPO, false);
                            });
                            // The unread count acts as a flag: it becomes 1 no matter how many new
                            // shares the list holds.
                            clientAppContext.UserAppData.UnReadNewStockMsgCount = 1;
                        }
                        else
                        {
                            // 清空新股提示
                            clientAppContext.UserAppData.UnReadNewStockMsgCount = 0;
                            clientAppContext.ShellViewModel.IsExistUnReadMsg = false;
                        }
                        // The version is stored and user data saved after either branch, so the
                        // same feed version never prompts again.
                        clientAppContext.UserAppData.NewShareNewsDate = newShareInfo.header.vs;
                        clientAppContext.UserDataService.SaveLocalUserAppData();
                    }
                }
            });
        }

        /// <summary>
        /// 定时清除新股提醒（收盘后清理）
        /// </summary>
        void NewShareClear()
        {
            // User data is only changed and saved while the shell still shows an unread marker, so
            // later firings do nothing once it has been cleared.
            if (clientAppContext.ShellViewModel.IsExistUnReadMsg)
            {
                clientAppContext.UserAppData.UnReadNewStockMsgCount = 0;
                clientAppContext.ShellViewModel.IsExistUnReadMsg = false;
                clientAppContext.UserDataService.SaveLocalUserAppData();
            }

        }
        #endregion

        #region 根据显示公告
        /// <summary>
        /// 获取当前一条公告（首页弹窗公告）
        /// </summary>
        /// <param name="localNoticeIds">本地已显示过弹窗公告ID</param>
        /// <returns>公告集合（没有弹窗公告时返回NULL）</returns>
        public List<NoticeInfo> GetHomePageNoticeList(List<string> localNoticeIds)
        {
            // The result stays null when the mode is neither external variant, or when legacy mode
            // has no service URL configured. An empty list means the service answered but every
            // notice had already been shown.
            List<NoticeInfo> notices = null;

            try
            {
                if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.ExternalSystem_New)
                {
                    notices = new List<NoticeInfo>();
                    // localNoticeIds must not be null; any notice whose ID it already holds is
                    // skipped, and the rest are mapped and tagged as notices.
                    clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetNoticeList().ForEach(n =>
                    {
                        if (!localNoticeIds.Contains(n.ID))
                        {
                            NoticeInfo noticeInfo = Mapper.Map<NoticeItem, NoticeInfo>(n);

                            noticeInfo.MessageSourceType = MessageSourceTypeEnum.Notice;
                            notices.Add(noticeInfo);
                        }
                    });
                }
                else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.ExternalSystem)
                {
                    string serviceUrl = clientAppContext.ConfigService.GetString(ConfigKeys.NOTICE_SERVICE_HTTPS);
                    if (!string.IsNullOrEmpty(serviceUrl))
                    {
                        notices = new List<NoticeInfo>();
                        // 三方消息中心数据
                        string noticeString = HttpUtil.HttpGet(serviceUrl,30000);
                        if (!string.IsNullOrEmpty(noticeString))
                        {
                            List<NoticeInfo> entityNotices = NewtonJsonHelper.ToObject<List<NoticeInfo>>(noticeString);
                            if (entityNotices != null && entityNotices.Count > 0)
                            {
                                entityNotices.ForEach(entityNotice =>
                                {
                                    if (!localNoticeIds.Contains(entityNotice.ID))
                                    {
                                        entityNotice.MessageSourceType = MessageSourceTypeEnum.Notice;
                                        notices.Add(entityNotice);
                                    }
                                });
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // If the fetch or parse throws, the error is logged and the partly built list, or
                // null, is still returned.
                Logger.Error("获取首页弹窗公告信息失败：", ex);
            }

            return notices;
        }

        /// <summary>
        /// 获取消息中心第一页的公告列表
        /// </summary>
        /// <returns></returns>
        private GetHistoryNoticeListResponse GetFirstPageNoticeList()
        {
            GetHistoryNoticeListResponse response = null; ;
            // ExternalSystem asks with an empty Url, which requests the first page;
            // ExternalSystem_New asks for page 1 with 10 items. Any other mode gives null.
            if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.ExternalSystem)
            {
                response = clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetHistoryNoticeList(new GetHistoryNoticeListRequest() { Url = string.Empty });
            }
            else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.ExternalSystem_New)
            {
                response = clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetHistoryNoticeList(new GetHistoryNoticeListRequest() { PageNum = 1, PageSize = 10 });
            }
            return response;
        }

        /// <summary>
        /// 检测消息中心是否有需要弹出的最新公告
        /// </summary>
        /// <returns>换成需要弹出的满足条件公告</returns>
        public List<NoticeInfo> CheckHistoryNoticeFirstPage()
        {
            List<NoticeInfo> noticeInfos = null;
            try
            {
                GetHistoryNoticeListResponse response = GetFirstPageNoticeList();

                if (response is object && response.Notices != null && response.Notices.Count > 0)
                {
                    // On the first successful call LastNoticeOptTime is still MinValue, so nothing
                    // is returned and only the baseline time is recorded below; notices that
                    // existed before the first check therefore never pop up.
                    if (LastNoticeOptTime > DateTime.MinValue)
                    {
                        noticeInfos = new List<NoticeInfo>();
                        for (int i = 0; i < response.Notices.Count; i++)
                        {
                            // The loop relies on the service listing notices newest first, because
                            // it stops at the first one not newer than the stored time. Example:
                            // with 10:00 stored and notices at 10:30, 10:15 and 09:50, the first
                            // two are returned and the stored time becomes 10:30.
                            if (DataConvert.Convert2DateTime(response.Notices[i].OTime, clientAppContext.BusinessTime) <= LastNoticeOptTime)
                            {
                                break;
                            }
                            NoticeInfo noticeInfo = Mapper.Map<NoticeItem, NoticeInfo>(response.Notices[i]);
                            noticeInfo.MessageSourceType = MessageSourceTypeEnum.Notice;
                            noticeInfos.Add(noticeInfo);
                        }
                    }

                    //更新本次操作时间
                    LastNoticeOptTime = DataConvert.Convert2DateTime(response.Notices[0].OTime, clientAppContext.BusinessTime);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged, and the method returns null or whatever list was built before
                // the failure.
                Logger.Error("获取历史公告首页信息失败：", ex);
            }
            return noticeInfos;
        }

        /// <summary>
        /// 获取公告列表（下一页）
        /// </summary>
        /// <param name="nextPage">请求返回的下一页Url</param>
        /// <param name="url">为空时请求第一页</param>
        /// <returns></returns>
        public List<NoticeInfo> GetHistoryNoticeList(ref string nextPage, string url = null)
        {
            List<NoticeInfo> noticeInfos = null;
            try
            {
                // The url is passed through unchanged: null or empty asks for the first page, and
                // the response's NextPageUrl is handed back through nextPage for the following
                // call.
                GetHistoryNoticeListResponse response = clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetHistoryNoticeList(new GetHistoryNoticeListRequest() { Url = url });
                if (response is not null)
                {
                    if (response.Notices is not null)
                    {
                        // When the notice list is missing, null is returned rather than an empty
                        // list.
                        noticeInfos = Mapper.Map<NoticeItem, NoticeInfo>(response.Notices);
                        noticeInfos.ForEach(n => { n.MessageSourceType = MessageSourceTypeEnum.Notice; });
                    }
                    // nextPage changes only when a response arrives, so after a failure the caller
                    // keeps its previous value.
                    nextPage = response.NextPageUrl;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("获取历史公告信息失败：" + url, ex);
            }



            return noticeInfos;
        }




        /// <summary>
        /// 接口获取公告列表（下一页）
        /// </summary>
        /// <param name="isHaveMoreData">是否存在更更多数据</param>
        /// <param name="pageNum">当前查询页码</param>
        /// <param name="pageSize">每页条数</param>
        /// <returns></returns>
        public List<NoticeInfo> GetHistoryNoticeList(ref bool isHaveMoreData, int pageNum =1, int pageSize = 10)
        {
            List<NoticeInfo> noticeInfos = null; 
            try
            {
                // This is the page-number form of paging, the same one GetFirstPageNoticeList uses
                // with page 1 and size 10.
                GetHistoryNoticeListResponse response = clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetHistoryNoticeList(new GetHistoryNoticeListRequest() { PageNum= pageNum,PageSize=pageSize });
                if (response is not null && response.Notices is not null)
                {
                    noticeInfos = Mapper.Map<NoticeItem, NoticeInfo>(response.Notices);
                    noticeInfos.ForEach(n => { n.MessageSourceType = MessageSourceTypeEnum.Notice; });
                    // isHaveMoreData is only written when a notice list comes back; after a
                    // missing list or an exception it keeps the caller's value, so callers should
                    // initialize it.
                    isHaveMoreData = response.IsHaveMoreData;
                }
            }
            catch (Exception ex)
            {
                Logger.Error("获取历史公告信息失败：(接口）" , ex);
            }



            return noticeInfos;
        }

        /// <summary>
        /// 显示消息中心窗口
        /// </summary>
        public void ShowMessageCenterWindow()
        {
            // At most one message-center window is opened: if a window named MessageCenter already
            // exists, nothing happens.
            if (!clientAppContext.IsExistSelectedWindow("MessageCenter"))
            {
                ViewModelManager.ShowWithOwnerSizeTheme("MessageCenterViewModel",
                    clientAppContext.ShellV, "white", 880, 500);
            }
        }
        /// <summary>
        /// 根据公告消息显示公告弹框
        /// </summary>
        /// <param name="notices">公告消息列表</param>
        public void ShowNoticeWindow(List<NoticeInfo> notices)
        {
            if (notices != null && notices.Count > 0)
            {
                // The whole list is passed to a single popup as its only argument; a null or empty
                // list shows nothing.
                ViewModelManager.ShowWithOwnerSizeTheme("NoticePopViewModel",
                    clientAppContext.ShellV, "white", 880, 500, new object[] { notices });
            }
        }

        /// <summary>
        /// 获取公告详情
        /// </summary>
        /// <param name="request">公告详情网址</param>
        /// <returns>公告详情信息</returns>
        /// <remarks>
        /// 考虑公告留痕日志记录时带出公告信息等需要，本方法与DAL返回的公告详情保持一致，并且包含链接等信息返回
        /// </remarks>
        public NoticeInfo GetNoticeDetail(GetNoticeDetailRequest request)
        {
            NoticeInfo noticeInfo = null;
            try
            {
                NoticeItem noticeItem = clientAppContext.DALMessageCenterServiceContext.MessageCenter.GetNoticeDetail(request);
                noticeInfo = Mapper.Map<NoticeItem, NoticeInfo>(noticeItem);
                noticeInfo.MessageSourceType = MessageSourceTypeEnum.Notice;
                // The read is logged on the thread pool so the detail returns without waiting for
                // the log request. Tourist users and notices whose LeaveMark is not "1" are never
                // logged.
                if (noticeItem != null && noticeItem.LeaveMark == "1" && 
                    clientAppContext.CurUserInfo.UserType != UserTypeEnum.TouristUser && 
                    clientAppContext.CurUserInfo.UserType != UserTypeEnum.DefaultTourist)
                {
                    Task.Run(() =>
                    {
                        AddUserNoticeLog(noticeInfo);
                    });
                }
            }
            catch (Exception ex)
            {
                // On failure the error is logged together with request.url, and the method returns
                // null unless mapping had already finished.
                Logger.Error("获取公告详细信息失败：" + request.url, ex);
            }
            return noticeInfo;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// Each writer has its own lock because each overwrites one fixed file name in the user's
        /// data folder, and concurrent calls to the same writer would otherwise write that file at
        /// the same time.
        /// </summary>
        private object LockWriteMsgJsonToLocalFile = new object();
        private object LockWriteNoticeJsonToLocalFile = new object();

        /// <summary>
        /// 消息内容本地化
        /// </summary>
        /// <param name="msg">消息</param>
        /// <returns>Json地址</returns>
        public string WriteMsgJsonToLocalFile(NoticeInfo msg, int skin = 1)
        {
            lock (LockWriteMsgJsonToLocalFile)
            {
                string resultPath = "";
                if (msg != null)
                {
                    string strTempInfo = GetMessageTemplate(msg);
                    resultPath = Path.Combine(clientAppContext.CurUserInfo.UserDataFilePath, "MsgDetailTemp.html");
                    File.WriteAllText(resultPath, strTempInfo, Encoding.UTF8);
                }

                return "file://" + resultPath + "?skin=" + skin.ToString();
            }
        }

        /// <summary>
        /// 公告内容本地化
        /// </summary>
        /// <param name="notice">公告</param>
        /// <returns>Json地址</returns>
        public string WriteNoticeJsonToLocalFile(NoticeInfo notice, int skin = 1)
        {
            lock (LockWriteNoticeJsonToLocalFile)
            {
                string resultPath = "";
                if (notice != null)
                {
                    string strTempInfo = GetNoticeTemplate(notice);
                    resultPath = Path.Combine(clientAppContext.CurUserInfo.UserDataFilePath, "NoticeTemp.html");
                    File.WriteAllText(resultPath, strTempInfo, Encoding.UTF8);
                }

                // Works the same way as the message writer, but writes NoticeTemp.html.
                return "file://" + resultPath + "?skin=" + skin.ToString();
            }
        }
        #endregion

        #region 私有方法
        /// <summary>
        /// 获取消息详情显示模板
        /// </summary>
        /// <param name="msgInfo">消息数据</param>
        /// <returns>详情模板</returns>
        private string GetMessageTemplate(NoticeInfo msgInfo)
        {
            // The template file is read from the Config folder under the application base
            // directory, and its name comes from configuration; the notice template reads the same
            // key.
            StreamReader streamReader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config",
                clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_DETAIL_TEMPLATE_FILENAME)), Encoding.UTF8);
            string resultContent = streamReader.ReadToEnd();
            // Placeholders are replaced in the order title, date, source, content. A null field
            // removes its placeholder, and the whole source line is left out when DataSource is
            // empty.
            resultContent = resultContent.Replace("INFOTITLE", msgInfo.Title).Replace("INFODATE", msgInfo.OTime)
                .Replace("INFOSOURCE", string.IsNullOrEmpty(msgInfo.DataSource) ? "" : string.Format("来源: &nbsp;{0}", msgInfo.DataSource))
                .Replace("INFOCONTENT", msgInfo.Content);

            streamReader.Close();
            return resultContent;
        }

        /// <summary>
        /// 获取公告显示模板
        /// </summary>
        /// <param name="noticeInfo">公告数据</param>
        /// <returns>公告模板</returns>
        private string GetNoticeTemplate(NoticeInfo noticeInfo)
        {
            StreamReader streamReader = new StreamReader(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config",
                clientAppContext.ConfigService.GetString(ConfigKeys.INFORMATION_DETAIL_TEMPLATE_FILENAME)), Encoding.UTF8);
            string resultContent = streamReader.ReadToEnd();
            // Fills the same placeholders in the same order as GetMessageTemplate, so both files
            // render with identical layout.
            resultContent = resultContent.Replace("INFOTITLE", noticeInfo.Title).Replace("INFODATE", noticeInfo.OTime)
                .Replace("INFOSOURCE", string.IsNullOrEmpty(noticeInfo.DataSource) ? "" : string.Format("来源: &nbsp;{0}", noticeInfo.DataSource))
                .Replace("INFOCONTENT", noticeInfo.Content);

            streamReader.Close();
            return resultContent;
        }

        /// <summary>
        /// 获取新股消息
        /// </summary>
        /// <returns></returns>
        public NewShareInfo GetNewShareInfo()
        {
            // Starting from an empty object means callers get a non-null value when the URL is not
            // configured, the body is empty or the request throws; only a successful parse
            // replaces it.
            NewShareInfo newShareInfo = new NewShareInfo();
            string newShareUrl = clientAppContext.ConfigService.GetString(ConfigKeys.NEWSHAREINFO_HTTPS);
            try
            {
                if (!string.IsNullOrEmpty(newShareUrl))
                {
                    string newShareJson = HttpUtil.HttpGet(newShareUrl,30000);
                    if (!string.IsNullOrEmpty(newShareJson))
                    {
                        newShareInfo = NewtonJsonHelper.ToObject<NewShareInfo>(newShareJson);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error("获取新股消息异常：" + ex.ToString());
            }
            return newShareInfo;
        }

        /// <summary>
        /// 显示用户消息
        /// </summary>
        /// <param name="messageLst"></param>
        public void ShowUserMessage(List<PcMessageInfo> messageLst)
        {
            // Only the first message's MenuType is checked, and if it is null the whole batch is
            // ignored.
            if (messageLst != null && messageLst.Count > 0 && messageLst[0].MenuType is not null)
            {
                // The popup is created through the application dispatcher so it lands on the UI
                // thread whatever thread the caller is on.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    ViewModelManager.ShowMessagePromptPopup(nameof(NotifierProPlusViewModel), new object[] { messageLst }, "NotifierProPlus", MessageSourceTypeEnum.PcMessage, false);
                });
            }
        }

        /// <summary>
        /// Because it is static and held only in memory, the last-seen notice time is shared by
        /// every instance and starts at MinValue each time the process starts, which is why the
        /// first check only sets a baseline.
        /// </summary>
        private static DateTime LastNoticeOptTime = DateTime.MinValue;
        /// <summary>
        /// 用户公告留痕
        /// </summary>
        /// <param name="noticeInfo">公告</param>
        public void AddUserNoticeLog(NoticeInfo noticeInfo)
        {
            // The tourist check is repeated here because this public method can be called
            // directly, not only through GetNoticeDetail.
            if (clientAppContext.CurUserInfo.UserType != UserTypeEnum.TouristUser && 
                clientAppContext.CurUserInfo.UserType != UserTypeEnum.DefaultTourist)
            {
                // A notice already in the saved read list is not logged again; a null list means
                // nothing has been logged yet.
                if (clientAppContext.UserAppData.UserReadNoticeIds == null 
                    || !clientAppContext.UserAppData.UserReadNoticeIds.Contains(noticeInfo.ID))
                {
                    try
                    {
                        AddNoticeLogRequest request = new AddNoticeLogRequest();
                        request.NoticeId = noticeInfo.ID;
                        request.UserId = clientAppContext.CurUserInfo.UserId;
                        request.DeviceId = clientAppContext.TerminalCode;
                        request.MsgType = "系统公告";
                        request.ProjectCode = Constant.BrandConstant["MessageCenter_ProjectCode"].SafeToString();
                        request.ProjectName = Constant.BrandConstant["MessageCenter_PcCentral_ProjectName"].SafeToString();
                        request.TerminalType = "PC";
                        // The title sent is "/" when it is empty, the first 10 characters plus
                        // "..." when it is longer than 10, and unchanged otherwise. For example, a
                        // 12-character title keeps its first 10 characters and gains the ellipsis.
                        if (string.IsNullOrEmpty(noticeInfo.Title))
                        {
                            request.Title = "/";
                        }
                        else if (noticeInfo.Title.Length > 10)
                        {
                            request.Title = noticeInfo.Title.Substring(0, 10) + "...";
                        }
                        else
                        {
                            request.Title = noticeInfo.Title;
                        }
                        request.AppVersion = clientAppContext.Version;
                        // The ID is recorded and user data saved only when the service reports
                        // success, so a failed log is tried again the next time this runs for that
                        // notice.
                        if (clientAppContext.DALMessageCenterServiceContext.MessageCenter.AddNoticeLog(request))
                        {
                            if (clientAppContext.UserAppData.UserReadNoticeIds == null)
                            {
                                clientAppContext.UserAppData.UserReadNoticeIds = new List<string>();
                            }
                            clientAppContext.UserAppData.UserReadNoticeIds.Add(request.NoticeId);
                            clientAppContext.UserDataService.SaveLocalUserAppData();
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Error("用户公告留痕失败：ID = " + noticeInfo.ID, ex);
                    }
                }
            }
        }

        #endregion

    }
}
