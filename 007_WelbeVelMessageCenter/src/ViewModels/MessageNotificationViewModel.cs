/*
 * Shows a small pop-up for one new notice, passed to Init as the first element of args. The pop-up
 * either closes itself after five seconds or stays until the user acts. Init fills the bound
 * category name, title and text from the notice, and OnViewLoaded decides whether the close timer
 * starts. Clicking the notice brings up the main shell and the message center window, then sends
 * SubscribeTopic_MessageCenter_CurrentMessage_Changed so the message center picks that notice
 * under its system category.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using System.ComponentModel.Composition;
using System.Windows.Threading;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using WelbeVel.Model.MessageCenter;
using System;
using System.Web;

#pragma warning disable
namespace WelbeVel.MessageCenter.ViewModels
{
    /// <summary>
    /// 新消息弹出对话框
    /// </summary>
    [Export("MessageNotificationViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class MessageNotificationViewModel : ScreenModelBase, IPluginViewModel
    {
        /// <summary>
        /// Auto-close timer; the tick handler and OnClose both stop it before closing.
        /// </summary>
        private DispatcherTimer timer;
        private NoticeInfo curNoticeInfo;
        /// <summary>
        /// 消息类型
        /// </summary>
        public string MessageSourceTypeName{
            get { return _messageSourceTypeName; }
            set { Set(ref _messageSourceTypeName, value); }
        }
        private string _messageSourceTypeName;
        /// <summary>
        /// 消息标题
        /// </summary>
        public string MessageTitle
        {
            get { return _messageTitle; }
            set { Set(ref _messageTitle, value); }
        }
        private string _messageTitle;

        //消息内容
        private string _messageText="";
        /// <summary>
        /// 消息内容
        /// </summary>
        public string MessageText
        {
            get { return _messageText; }
            set { Set(ref _messageText, value); }
        }

        //是否展示闪电交易
        private bool isShowTradeFast;
        public bool IsShowTradeFast
        {
            get
            {
                return isShowTradeFast;
            }
            set
            {
                // Raises a change notification only when the value actually changes.
                if (isShowTradeFast != value)
                {
                    isShowTradeFast = value;
                    NotifyOfPropertyChange(()=>IsShowTradeFast);
                }
            }
        }

        /// <summary>
        /// 新消息弹出对话框的构造方法
        /// </summary>
        public MessageNotificationViewModel()
        {
            // The timer is created here but only started by OnViewLoaded. A DispatcherTimer keeps
            // repeating until stopped, so each tick handler stops it.
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 5);
            timer.Tick += OnTimerTicked;
            IsShowTradeFast = clientAppContext.IsEmbedTradeMode;
        }

        /// <summary>
        /// 新消息弹出对话框的初始化方法
        /// </summary>
        /// <param name="param"></param>
        public override void Init(object param = null)
        {
            base.Init(param);

            if (args != null)
            {
                // If args is null or its first element is not a NoticeInfo, every field stays
                // empty and OnViewLoaded never starts the timer.
                var entity = args[0] as NoticeInfo;
                if (entity != null)
                {
                    this.curNoticeInfo = entity.Map<NoticeInfo, NoticeInfo>();
                    MessageSourceTypeName = entity.MessageSourceType.GetDescription();
                    MessageTitle = entity.Title;
                    MessageText = entity.Content;
                }
            }
        }

        /// <summary>
        /// 当视图载入后调用该方法
        /// </summary>
        public void OnViewLoaded()
        {
            if (curNoticeInfo != null)
            {
                // The pop-up closes itself when Popup is "0" or when BusinessTime falls before
                // StartTime or after EndTime. A notice marked for pop-up inside its valid window
                // stays open until the user closes or clicks it.
                if (curNoticeInfo.Popup == "0" ||
                    DataConvert.Convert2DateTime(curNoticeInfo.StartTime) > clientAppContext.BusinessTime ||
                    DataConvert.Convert2DateTime(curNoticeInfo.EndTime) < clientAppContext.BusinessTime)
                {
                    timer.Start();
                }
            }
        }

        /// <summary>
        /// 关闭定时器
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnTimerTicked(object sender, EventArgs e)
        {
            // Stopping the timer first keeps the repeating tick from firing again while the window
            // closes.
            timer.Stop();
            this.TryClose();
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public void OnClose()
        {
            timer.Stop();
            this.TryClose();
        }

        /// <summary>
        /// 消息正文
        /// </summary>
        public void OnNoticeClick()
        {
            // Brings up the shell and the message center window. The signal then makes
            // MessageCenterViewModel switch to its SYSTEM category and reload with this notice's
            // ID selected. The category is always SYSTEM, which matches how notices are listed
            // there.
            this.clientAppContext.SignalTools.PushMsg("ShowShellView", null);
            this.clientAppContext.MessageCenterService?.ShowMessageCenterWindow();
            this.clientAppContext.SignalTools.PushMsg("SubscribeTopic_MessageCenter_CurrentMessage_Changed", new CurrentMessageChangedInfo() { Id = curNoticeInfo.ID, MsgSourceType = MessageSourceTypeEnum.SYSTEM });
            this.TryClose();
        }

        #region 实现接口 IPluginViewModel
        /// <summary>
        /// The explicit IPluginViewModel members below each forward to the matching ScreenModelBase
        /// member.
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
