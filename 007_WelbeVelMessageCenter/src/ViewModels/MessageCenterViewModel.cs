/*
 * Runs the message center's three panes: a list of message categories, a list of messages for the
 * chosen category, and a right pane hosting a browser view model for the chosen message. Choosing
 * a category starts either the new-share loader or the paged history loader. Each loader fills the
 * list on the UI thread, picks a message and calls SelectedMsgChanged, which works out a URL and
 * passes it to the browser view model. LoadMessage resets the paging state (NextPageUrl,
 * curPageNum, isHaveMoreData) and OnScrollViewerScrollEnd advances it. Signals subscribed in Init
 * and removed in ViewClose drive theme refreshes, jumps to a given message and reloads for new
 * messages.
 */
using WelbeVel.Base;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using System.Windows;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using WelbeVel.Model.MessageCenter;
using WelbeVel.Themes;

#pragma warning disable

namespace WelbeVel.MessageCenter.ViewModels
{
    /// <summary>
    /// 消息中心视图模型
    /// </summary>
    [Export("MessageCenterViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MessageCenterViewModel : ScreenModelBase, IPluginViewModel
    {
        /// <summary>
        /// 选中的消息类型
        /// </summary>
        public MessageBasicInfoItemViewModel SelectedMsgType
        {
            get { return _selectedMsgType; }
            set { Set(ref _selectedMsgType, value); }
        }
        private MessageBasicInfoItemViewModel _selectedMsgType;

        /// <summary>
        /// 消息类别列表
        /// </summary>
        public ObservableCollection<MessageBasicInfoItemViewModel> MsgTypeList
        {
            get
            {
                return _msgTypeList;
            }
            set { Set(ref _msgTypeList, value); }
        }
        private ObservableCollection<MessageBasicInfoItemViewModel> _msgTypeList;

        /// <summary>
        /// 系统消息列表
        /// </summary>
        public ObservableCollection<MessageBaseInfoItemViewModel> SysMsgList
        {
            get
            {
                return _sysMsgList;
            }
            set { Set(ref _sysMsgList, value); }
        }
        private ObservableCollection<MessageBaseInfoItemViewModel> _sysMsgList;

        /// <summary>
        /// 消息正文内容视图
        /// </summary>
        public object MsgContentView
        {
            get
            {
                return _msgContentView;
            }
            set { Set(ref _msgContentView, value); }
        }
        private object _msgContentView;

        private string _msgDate;

        /// <summary>
        /// The message chosen in the middle list; SelectedMsgChanged reads it to decide what the
        /// right pane shows.
        /// </summary>
        public MessageBaseInfoItemViewModel SelectedMsg
        {
            get { return _selectedMsg; }
            set { Set(ref _selectedMsg, value); }
        }
        private MessageBaseInfoItemViewModel _selectedMsg;
        //下一页地址
        private string NextPageUrl;
        //每页显示数量
        private int pageSize = 20;
        //当前页
        private int curPageNum;

        //是否还有更多数据
        private bool isHaveMoreData;

        //消息正文内容视图模型
        private IPluginViewModel MsgContentVM;
        /// <summary>
        /// 构造方法
        /// </summary>
        public MessageCenterViewModel()
        {
            // Entry order matters: OnViewLoaded writes the new-share unread count into
            // MsgTypeList[1] and selects the first entry, SYSTEM, by default.
            MsgTypeList = new ObservableCollection<MessageBasicInfoItemViewModel> {
                new MessageBasicInfoItemViewModel
                {
                    MessageSourceType=MessageSourceTypeEnum.SYSTEM,
                    MessageTypeName = MessageSourceTypeEnum.SYSTEM.GetDescription()
                },
                new MessageBasicInfoItemViewModel
                {
                    MessageSourceType=MessageSourceTypeEnum.NewShare,
                    MessageTypeName= MessageSourceTypeEnum.NewShare.GetDescription()
                }
            };
            SysMsgList = new ObservableCollection<MessageBaseInfoItemViewModel>();

            // One browser view model is created per instance and reused for every message;
            // SelectedMsgChanged only passes it new parameters, and ViewClose closes it.
            MsgContentVM = WelbeVel.Core.ViewModels.ViewModelManager.CreateViewModelInstance("MainFrame", "ChromeViewModel", this.VMGroup + "MessageDetail");
            MsgContentView = MsgContentVM.View;
        }


        /// <summary>
        /// 视图模型初始化
        /// </summary>
        /// <param name="param"></param>
        public override void Init(object param = null)
        {
            base.Init(param);

            // Each subscription is keyed by VMGroup and VMGuid, the same pair ViewClose uses to
            // remove it.
            clientAppContext.SignalTools.Subscribe("CurrentTheme_Changed", OnCurrentThemeChanged, VMGroup, VMGuid);
            clientAppContext.SignalTools.Subscribe("SubscribeTopic_MessageCenter_CurrentMessage_Changed", OnCurrentMessageChanged, VMGroup, VMGuid);
            clientAppContext.SignalTools.Subscribe("SubscribeTopic_MessageCenter_HaveNewMessage", OnHaveNewMessage, VMGroup, VMGuid);
        }

        /// <summary>
        /// 视图模型载入时触发
        /// </summary>
        public void OnViewLoaded()
        {
            // A count of 3 becomes the label （3） with full-width parentheses; a count of zero
            // leaves the label as it is.
            if (clientAppContext.UserAppData.UnReadNewStockMsgCount != 0)
            {
                MsgTypeList[1].UnReadCount = "（" + clientAppContext.UserAppData.UnReadNewStockMsgCount.ToString() + "）";
            }

            // Loading is started explicitly after the first category is chosen, so the lists are
            // filled when the view appears.
            SelectedMsgType = MsgTypeList?.FirstOrDefault();
            SelectedMsgTypeChanged();
        }

        /// <summary>
        /// 当切换风格触发消息
        /// </summary>
        /// <param name="obj"></param>
        private void OnCurrentThemeChanged(object obj)
        {
            // Re-runs the selection path for the current SelectedMsg so the right pane can be
            // refreshed after a theme switch.
            SelectedMsgChanged();
        }


        /// <summary>
        /// 当前新闻发生改变
        /// </summary>
        /// <param name="obj"></param>
        private void OnCurrentMessageChanged(object obj)
        {
            //修改类型加载消息
            var changedInfo = obj as CurrentMessageChangedInfo;
            if (changedInfo != null)
            {
                // A signal naming a category that is not in MsgTypeList is ignored.
                var tmp= MsgTypeList.FirstOrDefault(n => n.MessageSourceType == changedInfo.MsgSourceType);
                if (tmp != null)
                {
                    this.SelectedMsgType = tmp;
                    // The ID only matters for categories other than NewShare, where LoadMessage
                    // picks the message with that ID after reloading.
                    SelectedMsgTypeWithId( changedInfo.Id);
                }  
            }
        }

        /// <summary>
        /// 有新消息过来
        /// </summary>
        /// <param name="obj"></param>
        private void OnHaveNewMessage(object obj)
        {
            // The payload must be a boxed MessageSourceTypeEnum; the cast throws
            // InvalidCastException for anything else.
            MessageSourceTypeEnum msgType = (MessageSourceTypeEnum)obj;
            if (msgType == MessageSourceTypeEnum.Notice) msgType = MessageSourceTypeEnum.SYSTEM; // 公告列在系统消息下
            // Messages for a category that is not currently chosen trigger no reload; they appear
            // the next time that category is chosen and loaded.
            if (msgType == SelectedMsgType.MessageSourceType)
            {
                SelectedMsgTypeChanged();
            }
        }

        /// <summary>
        /// 视图模型关闭
        /// </summary>
        /// <param name="obj"></param>
        public override void ViewClose(object obj)
        {
            base.ViewClose(obj);

            // Removes the three subscriptions made in Init, using the same group and GUID.
            clientAppContext.SignalTools.UnSubscribe("CurrentTheme_Changed", VMGroup, VMGuid);
            clientAppContext.SignalTools.UnSubscribe("SubscribeTopic_MessageCenter_CurrentMessage_Changed", VMGroup, VMGuid);
            clientAppContext.SignalTools.UnSubscribe("SubscribeTopic_MessageCenter_HaveNewMessage", VMGroup, VMGuid);
            // The reused browser view model is closed along with this one.
            MsgContentVM?.ViewClose(null);
        }

        /// <summary>
        /// 滚动到底部时加载更多
        /// </summary>
        /// <param name="e"></param>
        public void OnScrollViewerScrollEnd(ScrollEndEventArgs e)
        {
            // isHaveMoreData is only set in NetService mode (set to true on the first page, then
            // updated by the service through ref). In LocalFile mode it is not used, so this guard
            // applies only in NetService mode.
            if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.NetService && !isHaveMoreData)
            {
                return;
            }
            //加载更多消息
            Task.Run(() =>
            {
                List<NoticeInfo> resultData = null;
                // In local-file mode, paging follows the URL left by the previous page; when
                // NextPageUrl is empty, nothing is fetched.
                if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.LocalFile && !string.IsNullOrEmpty(this.NextPageUrl))
                {
                    // NextPageUrl is passed both by value, as the page to read, and by ref, so the
                    // service can store the URL of the page after it.
                    resultData = clientAppContext.MessageCenterService?.GetHistoryNoticeList(ref this.NextPageUrl, this.NextPageUrl);
                }
                else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.NetService)
                {
                    // Moves to the next page number; isHaveMoreData is passed by ref so the
                    // service can update it, and the guard above reads it on the next scroll.
                    curPageNum++;
                    resultData = clientAppContext.MessageCenterService?.GetHistoryNoticeList(ref isHaveMoreData, curPageNum, pageSize);
                }

                if (resultData != null && resultData.Count > 0)
                {
                    var list = resultData.Map<NoticeInfo, MessageBaseInfoItemViewModel>();
                    list.ForEach(x =>
                    {
                        // Items whose ID is already listed are skipped, so a page that overlaps
                        // one already loaded adds no duplicates.
                        if (SysMsgList.IndexOf(n =>
                            n.ID == x.ID) < 0)
                        {
                            // A time on the same calendar day as BusinessTime shows as HH:mm, for
                            // example 09:30, and any other day shows as yyyy/MM/dd. If OTime does
                            // not parse, dt stays DateTime.MinValue and becomes 0001/01/01.
                            DateTime dt;
                            if (DateTime.TryParse(x.OTime, out dt) &&
                                clientAppContext.BusinessTime.Date.CompareTo(dt.Date) == 0)
                            {
                                x.OTime = dt.ToString("HH:mm");
                            }
                            else
                            {
                                x.OTime = dt.ToString("yyyy/MM/dd");
                            }

                           
                            // The observable list is bound to the view, so each addition is sent
                            // to the UI thread.
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                SysMsgList.Add(x);
                            });
                        }
                    });
                }
            });
        }

        /// <summary>
        /// 加载数据
        /// </summary>
        /// <param name="selectedId"></param>
        private void LoadMessage(string selectedId = null)
        {
            // Fetching runs on a thread-pool thread; only the list update and the selection go
            // through the dispatcher.
            Task.Run(() =>
            {
                List<NoticeInfo> resultData = null;
                if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.LocalFile)
                {
                    // Asks for the first page without a URL argument; the service stores the next
                    // page's URL in NextPageUrl by ref, and OnScrollViewerScrollEnd then follows
                    // it.
                    resultData = clientAppContext.MessageCenterService?.GetHistoryNoticeList(ref NextPageUrl);
                }
                else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.NetService)
                {
                    // Restarts network paging at page 1 and assumes more data until the service
                    // changes isHaveMoreData through the ref argument.
                    curPageNum = 1;
                    isHaveMoreData = true;
                    resultData = clientAppContext.MessageCenterService?.GetHistoryNoticeList(ref isHaveMoreData, curPageNum, pageSize);
                }

                if (resultData != null && resultData.Count > 0)
                {

                    // Service records are mapped to item view models, and OTime is then rewritten
                    // on each item for display, as in OnScrollViewerScrollEnd.
                    var list = resultData.Map<NoticeInfo, MessageBaseInfoItemViewModel>();
                    if (list != null && list.Count > 0)
                    {
                        list.ForEach(x =>
                        {
                            DateTime dt;
                            if (DateTime.TryParse(x.OTime, out dt) &&
                                clientAppContext.BusinessTime.Date.CompareTo(dt.Date) == 0)
                            {
                                x.OTime = dt.ToString("HH:mm");
                            }
                            else
                            {
                                x.OTime = dt.ToString("yyyy/MM/dd");
                            }
                        });
                    }

                    // Replaces the list in one dispatcher call, then picks either the first
                    // message or the one whose ID equals selectedId. If no message has that ID,
                    // SelectedMsg becomes null and SelectedMsgChanged clears the right pane.
                    Application.Current.Dispatcher.Invoke(() =>
                    {

                        SysMsgList.Clear();
                        this.SysMsgList.AddRange(list);

                        if (string.IsNullOrEmpty(selectedId))
                        {
                            SelectedMsg = this.SysMsgList?.FirstOrDefault();
                        }
                        else
                        {
                            SelectedMsg = this.SysMsgList?.FirstOrDefault(n => n.ID == selectedId);
                        }
                        this.SelectedMsgChanged();
                    });
                }
                else
                {
                    // An empty or null result clears the list but leaves SelectedMsg and the right
                    // pane as they were.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        SysMsgList.Clear();
                    });
                }
            });
        }
        /// <summary>
        /// Builds the single new-share entry for today. Opening this category clears its unread
        /// label and stored count, saves user data only when the count was non-zero, and pushes
        /// SubscribeTopic_MessageCenter_Changed.
        /// </summary>
        private void LoadNewShareNews()
        {
            // The list is cleared right away, before fetching, so the previous category's messages
            // disappear at once.
            this.SysMsgList.Clear();
            SelectedMsgType.UnReadCount = "";
            if (clientAppContext.UserAppData.UnReadNewStockMsgCount != 0)
            {
                clientAppContext.UserAppData.UnReadNewStockMsgCount = 0;
                clientAppContext.UserDataService.SaveLocalUserAppData();
            }
            clientAppContext.SignalTools.PushMsg("SubscribeTopic_MessageCenter_Changed");
            Task.Run(() =>
            {
                var resultData = clientAppContext.MessageCenterService?.GetNewShareInfo();
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (resultData != null && resultData.data != null && resultData.header != null && resultData.data.Count > 0)
                    {
                        // header.vs must be an eight-digit yyyyMMdd value, or ParseExact throws
                        // FormatException; it is reshaped to yyyy/MM/dd for OTime.
                        var dt = DateTime.ParseExact(resultData.header.vs, "yyyyMMdd", CultureInfo.CurrentCulture).ToString("yyyy/MM/dd");
                        var title = "今日可申购：";
                        foreach (var item in resultData.data)
                        {
                            // Each offering adds its name and code in brackets, so entries A/001
                            // and B/002 give 今日可申购：【A001】【B002】 followed by the risk notice.
                            title += $"【{item.name}{item.code}】";
                        }
                        title += "。新股新债均有破发风险，投资需谨慎。";
                        // Type 0 routes this item to the fixed new-share branch of
                        // SelectedMsgChanged, and Content carries the first offering's DSymbol for
                        // that branch's link. No ID is set.
                        this.SysMsgList.Add(new MessageBaseInfoItemViewModel
                        {
                            Title = title,
                            OTime = dt,
                            Content = resultData.data[0].DSymbol,
                            Type = 0
                        });
                    }
                    // Runs even when no data arrived; with an empty list, SelectedMsg is null and
                    // the right pane is cleared.
                    SelectedMsg = SysMsgList?.FirstOrDefault();
                    this.SelectedMsgChanged();
                });
            });
        }

        /// <summary>
        /// 左侧消息类型下标改变时触发
        /// </summary>
        public void SelectedMsgTypeChanged()
        {
            // NewShare has its own loader; every other category goes through the paged history
            // loader.
            if (SelectedMsgType.MessageSourceType == MessageSourceTypeEnum.NewShare)
            {
                LoadNewShareNews();
            }
            else
            {
                LoadMessage();
            }
        }

        /// <summary>
        /// Routes the same way as SelectedMsgTypeChanged but passes on an ID to select; for
        /// NewShare the ID is dropped.
        /// </summary>
        private void SelectedMsgTypeWithId(string selectedId = null)
        {
            if (SelectedMsgType.MessageSourceType == MessageSourceTypeEnum.NewShare)
            {
                LoadNewShareNews();
            }
            else
            {
                LoadMessage(selectedId);
            }
        }

        /// <summary>
        /// The message currently shown in the right pane, used to skip reloading when the selection
        /// has not changed.
        /// </summary>
        private MessageBaseInfoItemViewModel curMsg;

        /// <summary>
        /// 消息列表点击选择下标
        /// </summary>
        public async void SelectedMsgChanged()
        {
            if (SelectedMsg == null)
            {
                curMsg = null;
                this.MsgContentView = null;
                return;
            }

            // Selections are compared by ID only. Two items with null IDs, such as successive
            // new-share entries, also count as the same and return here.
            if ((curMsg != null && curMsg.ID == SelectedMsg.ID))
            {
                return;
            }

            curMsg = SelectedMsg.Map<MessageBaseInfoItemViewModel, MessageBaseInfoItemViewModel>();
            // Restores the browser view if an earlier empty selection or rejected URL cleared the
            // pane.
            if (MsgContentView == null)
            {
                this.MsgContentView = MsgContentVM.View;
            }
            Theme theme = this.clientAppContext.UserSettingInfo.CurrentThemeName.ParseEnum<Theme>(Theme.AppTheme_BlackDeluxe);

            string url = null;
            // Type decides how the URL is produced: 0 builds a local page for the new-share entry,
            // 2 uses the message's own Url, and any other value, null included, fetches the notice
            // detail and writes it to a local file.
            switch (curMsg.Type)
            {
                case 0: //新股时固定写好了
                    {
                        // The symbol is JavaScript-string-encoded and then HTML-encoded because it
                        // sits in a quoted script call inside an HTML attribute; the title is
                        // HTML-encoded as link text.
                        url = clientAppContext.MessageCenterService?.WriteMsgJsonToLocalFile(new NoticeInfo
                        {
                            Title = "新股消息",
                            OTime = curMsg.OTime,
                            Content = "<a href='#' onclick='window.external.doNewStocksSub(\"" + HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(curMsg.Content)) + "\")'>" + HttpUtility.HtmlEncode(curMsg.Title) + "</a>",
                        }, 3);
                        break;
                    }
                case 2: //普通消息
                    {
                        url = curMsg.Url;
                        // A read record is sent only for messages whose LeaveMark is "1" and only
                        // for users whose type is neither UnActivate nor UnRegister. The call runs
                        // off the UI thread and is awaited before the page is shown.
                        if (SelectedMsg != null && SelectedMsg.LeaveMark == "1" && clientAppContext.CurUserInfo.UserType != UserTypeEnum.UnActivate &&
                            clientAppContext.CurUserInfo.UserType != UserTypeEnum.UnRegister
                            )
                        {
                            await Task.Run(() =>
                            {
                                clientAppContext.MessageCenterService?.AddUserNoticeLog(this.SelectedMsg.Map<MessageBaseInfoItemViewModel, NoticeInfo>());
                            });
                        }
                        break;
                    }
                default:
                    {
                        // Local-file mode looks up the detail by the message's Url, network mode
                        // by its ID.
                        await Task.Run(() =>
                        {
                            NoticeInfo resultData = null;
                            if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.LocalFile)
                            {
                                resultData = clientAppContext.MessageCenterService?.GetNoticeDetail(new GetNoticeDetailRequest { url = curMsg.Url });
                            }
                            else if (clientAppContext.MessageCenterServiceMode == MessageCenterServiceModeEnum.NetService)
                            {
                                resultData = clientAppContext.MessageCenterService?.GetNoticeDetail(new GetNoticeDetailRequest { ID = curMsg.ID });
                            }
                            if (resultData != null)
                            {
                                url = clientAppContext.MessageCenterService?.WriteMsgJsonToLocalFile(resultData,3);
                            }
                            else
                            {
                                // When no detail comes back, a placeholder page is written so the
                                // pane still has a page to show.
                                url = clientAppContext.MessageCenterService?.WriteMsgJsonToLocalFile(new NoticeInfo { Content = "<p>暂无内容</p>" }, 3);
                            }


                        });
                        break;
                    }
            }
            // A URL that is empty or fails DataChecker.CheckUrl leaves the right pane empty.
            if (!string.IsNullOrEmpty(url) && DataChecker.CheckUrl(url))
            {
                MsgContentView = MsgContentVM.View;
                var inputParamDir = new Dictionary<string, object>();
                inputParamDir.Add("Url", url);
                inputParamDir.Add("BackgroudColorType", "FFFFFFFF");
                MsgContentVM.SetParam(new object[] { inputParamDir });
            }
            else
            {
                MsgContentView = null;
            }
        }


        /// <summary>
        /// 关闭插件视图模型
        /// </summary>
        public void OnClosed()
        {
            this.ViewClose(null);
        }

        #region 实现接口 IPluginViewModel
        /// <summary>
        /// The explicit IPluginViewModel members below each forward to the ScreenModelBase member
        /// of the same name.
        /// </summary>
        object IPluginViewModel.View
        {
            get
            {
                return base.View;
            }

            set
            {
                base.View = value;
            }
        }

        string IPluginViewModel.VMGroup
        {
            get
            {
                return base.VMGroup;
            }

            set
            {
                base.VMGroup = value;
            }
        }

        string IPluginViewModel.VMGuid
        {
            get
            {
                return base.VMGuid;
            }

            set
            {
                base.VMGuid = value;
            }
        }

        object[] IPluginViewModel.args
        {
            get
            {
                return base.args;
            }

            set
            {
                base.args = value;
            }
        }

        bool IPluginViewModel.IsKeepView
        {
            get
            {
                return base.IsKeepView;
            }

            set
            {
                base.IsKeepView = value;
            }
        }

        bool IPluginViewModel.IsShowClassicBottomBar
        {
            get
            {
                return base.IsShowClassicBottomBar;
            }

            set
            {
                base.IsShowClassicBottomBar = value;
            }
        }

        bool IPluginViewModel.IsShowBottomScrollBar
        {
            get
            {
                return base.IsShowBottomScrollBar;
            }

            set
            {
                base.IsShowBottomScrollBar = value;
            }
        }

        ViewStatusEnum IPluginViewModel.CurViewStatus
        {
            get
            {
                return base.CurViewStatus;
            }

            set
            {
                base.CurViewStatus = value;
            }
        }
        void IPluginViewModel.KeepViewClose(object obj)
        {
            base.KeepViewClose(obj);
        }

        #endregion

    }
}
