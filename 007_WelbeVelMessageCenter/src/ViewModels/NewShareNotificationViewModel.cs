/*
 * Shows a new-share reminder popup that closes itself after 15 seconds unless the mouse is over
 * it. Init takes a title, a list of NewShareData and a date from the argument array and builds the
 * message text from the list. The view calls OnViewLoaded to start the countdown, and the mouse
 * handlers pause and resume it. A timeout or OnClose pushes the message-center-changed signal
 * before closing. OnNewStocksSub brings up the shell and starts a subscription for the first share
 * in the list.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Threading;

namespace WelbeVel.MessageCenter.ViewModels
{
    [Export("NewShareNotificationViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class NewShareNotificationViewModel : ScreenModelBase, IPluginViewModel
    {
        /// <summary>
        /// Auto-close timer; Tick fires once, because OnTimerTicked stops it before closing.
        /// </summary>
        private DispatcherTimer timer;

        #region Field


        /// <summary>
        /// Default title, replaced by args[0] when Init gets at least three arguments.
        /// </summary>
        private string _messageTitle = "新股提醒";

        public string MessageTitle
        {
            get { return _messageTitle; }
            set { Set(ref _messageTitle, value); }
        }


        private string _messageText = "";

        public string MessageText
        {
            get { return _messageText; }
            set { Set(ref _messageText, value); }
        }
        private string messagedate;


        /// <summary>
        /// Set from args[1] in Init; OnNewStocksSub reads its first entry's DSymbol.
        /// </summary>
        private List<NewShareData> newShareDatas;
        private bool isShowTradeFast;

        public bool IsShowTradeFast
        {
            get
            {
                return isShowTradeFast;
            }
            set
            {
                if (isShowTradeFast != value)
                {
                    isShowTradeFast = value;
                    NotifyOfPropertyChange(() => IsShowTradeFast);
                }
            }
        }
        #endregion
        public NewShareNotificationViewModel()
        {
            timer = new DispatcherTimer();
            timer.Interval = new TimeSpan(0, 0, 15);
            timer.Tick += OnTimerTicked;
            // Whether the trade shortcut is shown depends only on the embed-trade mode read once
            // at construction, through the clientAppContext inherited from ScreenModelBase.
            IsShowTradeFast = clientAppContext.IsEmbedTradeMode;
        }
        public override void Init(object param = null)
        {
            base.Init(param);
            // Needs at least three arguments (title, share list, date); with fewer the default
            // title and empty text stay.
            if (this.args != null && this.args.Count() > 2)
            {
                MessageTitle = this.args[0].ToString();
                // A non-list second argument gives null here, so the text and date are left
                // unchanged.
                newShareDatas = this.args[1] as List<NewShareData>;
                if (newShareDatas != null && newShareDatas.Count > 0)
                {
                    // The text is the prefix, then each share as 【name+code】 in list order, then
                    // the risk notice; for shares A/001 and B/002 the middle part is 【A001】【B002】.
                    var strMesageStr = "今日可申购：";
                    foreach (var item in newShareDatas)
                    {
                        strMesageStr += "【" + item.name + item.code + "】";
                    }
                    strMesageStr += "。新股新债均有破发风险，投资需谨慎。";
                    MessageText = strMesageStr;
                    this.messagedate = this.args[2].ToString();
                }
            }

        }
        /// <summary>
        /// View 加载完成
        /// </summary>
        public void OnViewLoaded()
        {
            timer.Start();
        }
        private void OnTimerTicked(object sender, EventArgs e)
        {
            timer.Stop();
            clientAppContext.SignalTools.PushMsg("SubscribeTopic_MessageCenter_Changed", null, "", "", "");
            this.TryClose();
        }
        public void OnClose()
        {
            timer.Stop();
            clientAppContext.SignalTools.PushMsg("SubscribeTopic_MessageCenter_Changed", null, "", "", "");
            this.TryClose();
        }
        /// <summary>
        /// 新股申购
        /// </summary>
        public void OnNewStocksSub()
        {
            clientAppContext.SignalTools.PushMsg("ShowShellView", null, "", "", "");
            // Only the first share's symbol is passed on, whatever the list's length.
            clientAppContext.MainFrameService.NewStocksSub(newShareDatas[0].DSymbol);
            this.TryClose();
        }

        /// <summary>
        /// 鼠标移进
        /// </summary>
        public void OnMouseEnter()
        {
            // Paused while hovered, so the popup stays open for as long as the pointer is over it.
            timer.Stop();
        }
        /// <summary>
        /// 鼠标移出
        /// </summary>
        public void OnMouseLeave()
        {
            // Start after the earlier Stop begins a full new 15-second countdown.
            timer.Start();
        }
    }
}
