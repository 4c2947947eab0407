/*
 * Shows a popup of announcements with a list on the side and a detail pane hosted in a browser
 * view model. Init subscribes to two message-center topics, formats each notice's list time and
 * maps the notices to item view models. OnViewLoaded selects the first notice, and
 * SelectedMsgChanged turns the selection into a URL, either a local JSON file written by the
 * message-center service or the notice's own link, and hands it to the browser view. When new
 * notices arrive, OnHaveNewMessage reloads the list on a worker thread and hands it to the UI
 * thread. Closing saves the "do not remind" choice, which holds for one business day, and then
 * unsubscribes.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.Model;
using WelbeVel.Themes;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
namespace WelbeVel.MessageCenter.ViewModels
{
    /// <summary>
    /// 公告
    /// </summary>
    [Export("NoticePopViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NoticePopViewModel : ScreenModelBase, IPluginViewModel
    {
        public NoticePopViewModel()
        {
            // One browser view model is created per popup, in a group derived from this one's
            // VMGroup, and its View is reused as the detail content for every notice.
            NoticeDetailVM = ViewModelManager.CreateViewModelInstance("MainFrame", "ChromeViewModel", VMGroup + "NoticePop");
            NoticeDetailContent = NoticeDetailVM.View;
        }

        private ObservableCollection<MessageBaseInfoItemViewModel> _noticeList;
        private MessageBaseInfoItemViewModel _selectedNotice;
        private bool _isShowNoticeLst;
        private object _noticeDetailContent;
        /// <summary>
        /// Receives the detail URL through SetParam in SelectedMsgChanged; ViewClose closes it
        /// together with this popup.
        /// </summary>
        private IPluginViewModel NoticeDetailVM;
        private bool _isDoNotRemind;
        private NoticeInfo NoticeInfo;


        public ObservableCollection<MessageBaseInfoItemViewModel> NoticeList
        {
            get { return _noticeList; }
            set { Set(ref _noticeList, value); }
        }


        public MessageBaseInfoItemViewModel SelectedNotice
        {
            get { return _selectedNotice; }
            set { Set(ref _selectedNotice, value); }
        }


        public bool IsShowNoticeLst
        {
            get { return _isShowNoticeLst; }
            set { Set(ref _isShowNoticeLst, value); }
        }


        public object NoticeDetailContent
        {
            get { return _noticeDetailContent; }
            set { Set(ref _noticeDetailContent, value); }
        }
        /// <summary>
        /// 不在提醒
        /// </summary>
        public bool IsDoNotRemind
        {
            get { return _isDoNotRemind; }
            set { Set(ref _isDoNotRemind, value); }
        }

        /// <summary>
        /// 初始化 参数
        /// </summary>
        public override void Init(object param = null)
        {
            base.Init(param);
            // Both subscriptions are keyed by VMGroup and VMGuid, which ViewClose passes again to
            // UnSubscribe them.
            clientAppContext.SignalTools.Subscribe("SubscribeTopic_MessageCenter_CurrentMessage_Changed", OnCurrentMessageChanged, base.VMGroup, base.VMGuid);
            clientAppContext.SignalTools.Subscribe("SubscribeTopic_MessageCenter_HaveNewMessage", OnHaveNewMessage, base.VMGroup, base.VMGuid);
            if (this.args != null)
            {
                // Only a List<NoticeInfo> in args[0] is used; anything else leaves NoticeList
                // null, and OnViewLoaded then shows nothing.
                var tempList = this.args[0] as List<NoticeInfo>;
                if (tempList != null)
                {
                    if (tempList != null && tempList.Count > 0)
                    {
                        tempList.ForEach(x =>
                        {
                            DateTime dOTime = new DateTime();
                            // A notice dated on the business day shows only its hour:minute; any
                            // other day shows year/month/day. If OTime does not parse, dOTime
                            // stays the default DateTime and its date is shown.
                            if (DateTime.TryParse(x.OTime, out dOTime) && clientAppContext.BusinessTime.Date.CompareTo(dOTime.Date) == 0)
                            {
                                x.ShowListTime = dOTime.ToString("HH:mm");
                            }
                            else
                            {
                                x.ShowListTime = dOTime.ToString("yyyy/MM/dd");
                            }
                        });
                    }
                    // The list is rebuilt as a new collection so the bound list gets a single
                    // property change.
                    NoticeList = new ObservableCollection<MessageBaseInfoItemViewModel>(WelbeVel.Base.Mapper.Map<NoticeInfo, MessageBaseInfoItemViewModel>(tempList));
                }
            }
        }


        #region Event
        /// <summary>
        /// View加载完成
        /// </summary>
        public void OnViewLoaded()
        {

            if (NoticeList != null && NoticeList.Count > 0)
            {
                // The side list appears only when there are two or more notices; a single notice
                // is shown with the detail alone.
                IsShowNoticeLst = NoticeList.Count > 1;
                SelectedNotice = NoticeList[0];
                SelectedMsgChanged();
            }
        }
        /// <summary>
        /// 关闭
        /// </summary>
        /// <param name="obj"></param>
        public override void ViewClose(object obj)
        {
            // Saving comes first, while NoticeList still holds the notices that were shown.
            SaveNoticeParam();
            NoticeDetailVM.ViewClose(null);
            clientAppContext.SignalTools.UnSubscribe("SubscribeTopic_MessageCenter_CurrentMessage_Changed", base.VMGroup, base.VMGuid);
            clientAppContext.SignalTools.UnSubscribe("SubscribeTopic_MessageCenter_HaveNewMessage", base.VMGroup, base.VMGuid);
            base.ViewClose(obj);
        }
        /// <summary>
        /// 在message中心，点击某个公告时收到的消息
        /// </summary>
        /// <param name="obj"></param>
        private void OnCurrentMessageChanged(object obj)
        {
            var data = obj as WelbeVel.Model.MessageCenter.CurrentMessageChangedInfo;
            if (data != null && data.MsgSourceType == MessageSourceTypeEnum.Notice)
            {
                // An ID that is not in the list gives null, and SelectedMsgChanged then clears the
                // detail pane.
                SelectedNotice = NoticeList?.FirstOrDefault(n => n.ID == data.Id);
                SelectedMsgChanged();
            }
        }
        /// <summary>
        /// 收到新消息时
        /// </summary>
        /// <param name="obj"></param>
        private void OnHaveNewMessage(object obj)
        {
            // The payload must be a MessageSourceTypeEnum value; other source types are ignored.
            var eType = (MessageSourceTypeEnum)obj;
            if (eType == MessageSourceTypeEnum.Notice)
            {
                Task.Run(() =>
                {
                    // The suppressed IDs are cleared once the business day moves past the day they
                    // were saved, so "do not remind" lasts one business day.
                    if (clientAppContext.BusinessTime.Date != clientAppContext.UserAppData.NoticeRemindConfig.OptDate.Date)
                    {
                        clientAppContext.UserAppData.NoticeRemindConfig.NoticeID.Clear();
                    }
                    // The suppressed IDs are passed to the service together with the request for
                    // home-page notices.
                    var notices = clientAppContext.MessageCenterService?.GetHomePageNoticeList(clientAppContext.UserAppData.NoticeRemindConfig.NoticeID);
                    if (notices != null && notices.Count > 0)
                    {
                        notices.ForEach(x =>
                        {
                            DateTime dOTime = new DateTime();
                            if (DateTime.TryParse(x.OTime, out dOTime) && clientAppContext.BusinessTime.Date.CompareTo(dOTime.Date) == 0)
                            {
                                x.ShowListTime = dOTime.ToString("HH:mm");
                            }
                            else
                            {
                                x.ShowListTime = dOTime.ToString("yyyy/MM/dd");
                            }
                        });
                    }
                    // The collection is replaced on the UI thread because the bound properties are
                    // changed there. Setting SelectedNotice here does not itself call
                    // SelectedMsgChanged.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        NoticeList = new ObservableCollection<MessageBaseInfoItemViewModel>(WelbeVel.Base.Mapper.Map<NoticeInfo, MessageBaseInfoItemViewModel>(notices));
                        if (NoticeList != null && NoticeList.Count > 0)
                        {
                            SelectedNotice = NoticeList[0];
                        }
                    });
                });

            }
        }

        /// <summary>
        /// 保存参数
        /// </summary>
        private void SaveNoticeParam()
        {
            // Only when the user ticked "do not remind": every listed ID is added to the
            // suppressed set, and the business time is stamped as OptDate, which OnHaveNewMessage
            // compares against.
            if (IsDoNotRemind)
            {
                foreach (var item in NoticeList)
                {
                    clientAppContext.UserAppData.NoticeRemindConfig.NoticeID.Add(item.ID);
                }
                clientAppContext.UserAppData.NoticeRemindConfig.OptDate = clientAppContext.BusinessTime;
                // Writes the user data locally so the choice survives a restart.
                clientAppContext.UserDataService.SaveLocalUserAppData();
            }
        }



        /// <summary>
        /// 按钮关闭
        /// </summary>
        public void BtnClose()
        {
            ViewClose(null);
        }
        /// <summary>
        /// 公告关闭
        /// </summary>
        public void OnClosed()
        {
            ViewClose(null);
        }
        #endregion


        #region 详情初始化

        /// <summary>
        /// The last notice loaded into the detail pane; selecting the same item again skips the
        /// fetch.
        /// </summary>
        private MessageBaseInfoItemViewModel curNotice = null;
        /// <summary>
        /// 选中的公告改变
        /// </summary>
        public async void SelectedMsgChanged()
        {
            if (SelectedNotice == null)
            {
                curNotice = null;
                NoticeDetailContent = null;
                return;
            }
            // Reference comparison, so a list rebuilt with new item objects loads again even when
            // the IDs match.
            if (curNotice == SelectedNotice) return;
            curNotice = SelectedNotice;
            var curThemeStr = clientAppContext.UserSettingInfo.CurrentThemeName.ParseEnum(WelbeVel.Themes.Theme.Style_Oracle);
            var url = "";
            // Type 1 is shown from a local file written by the service, and type 2 opens its own
            // Url. Any other type leaves url empty, so the pane is cleared.
            switch (SelectedNotice.Type)
            {
                case 1:
                    // The detail fetch and the file write run on a worker thread; the await brings
                    // the method back before the URL is checked.
                    await Task.Run(() =>
                    {
                        NoticeInfo noticeinfo = null;
                        // In Json mode the detail is fetched by the notice's url; a notice without
                        // one is shown from the list item itself.
                        if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.Json)
                        {
                            if (!string.IsNullOrEmpty(SelectedNotice.Url))
                            {
                                noticeinfo = clientAppContext.MessageCenterService?.GetNoticeDetail(new GetNoticeDetailRequest { url = SelectedNotice.Url });
                            }
                            else
                            {
                                noticeinfo = Mapper.Map<MessageBaseInfoItemViewModel, NoticeInfo>(SelectedNotice);
                            }
                        }
                        else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.Database)
                        {
                            noticeinfo = clientAppContext.MessageCenterService?.GetNoticeDetail(new GetNoticeDetailRequest { ID = SelectedNotice.ID });
                        }
                        if (noticeinfo != null)
                        {
                            url = clientAppContext.MessageCenterService?.WriteMsgJsonToLocalFile(noticeinfo, 3);
                        }
                        else
                        {
                            // A missing detail still produces a page, made from a placeholder
                            // NoticeInfo with fixed HTML content.
                            url = clientAppContext.MessageCenterService?.WriteMsgJsonToLocalFile(new NoticeInfo { Content = "<p>暂无内容</p>" }, 3);
                        }
                    });

                    break;
                case 2:
                    url = SelectedNotice.Url;
                    // A view is logged only for notices whose LeaveMark is "1" and only for users
                    // who are neither Guest nor Tourist.
                    if (SelectedNotice != null && SelectedNotice.LeaveMark == "1" && (clientAppContext.CurUserInfo.UserType != UserTypeEnum.Guest) && (clientAppContext.CurUserInfo.UserType != UserTypeEnum.Tourist))
                    {
                        await Task.Run(() =>
                        {
                            clientAppContext.MessageCenterService?.AddUserNoticeLog(Mapper.Map<MessageBaseInfoItemViewModel, NoticeInfo>(SelectedNotice));
                        });
                    }
                    break;
            }

            // The URL must be non-empty and pass DataChecker.CheckUrl before it is given to the
            // browser view; otherwise the pane is emptied.
            if (!string.IsNullOrEmpty(url) && DataChecker.CheckUrl(url))
            {
                NoticeDetailContent = NoticeDetailVM.View;
                var param = new Dictionary<string, object>();
                param.Add("ParamUrl", url);
                param.Add("BackgroudColorType", "FFFFFFFF");
                // The browser view gets the URL under "ParamUrl" and a fixed ARGB background
                // string.
                NoticeDetailVM.SetParam(param);
            }
            else
            {
                NoticeDetailContent = null;
            }

        }


        #endregion



    }
}
