/*
 * Holds the main window's state: a fixed menu table, the screen currently shown, the right-hand
 * detail panels, a connection summary and an unread-message flag. The constructor subscribes to
 * four signals, fills the menus and then computes the connection text once. A menu opens through
 * OpenMenu or through a "SetMenuPage" signal that looks up the entry by MenuCode. Each open
 * creates a fresh screen through ViewModelManager and closes the previous one. Detail requests,
 * whether sent by signal or as a "StockDetail" page, go to right-hand panels that are created on
 * the first request and then reused.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Caliburn.Micro;
using WelbeVel.Base.Log;
using WelbeVel.Core.Business;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Model;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 主窗口的视图模型：菜单、当前屏幕、连接状态、消息中心入口。屏幕按名称经插件工厂创建；
    /// 响应"SetMenuPage"（参数中的MenuCode）、"ConnectStatus_Changed"与"SubscribeTopic_MessageCenter_Changed"信号。
    /// </summary>
    public class ShellViewModel : Screen
    {
        private const string VMGroup = "Shell";
        private const string VMGuid = "Shell";

        private readonly ClientAppContext clientAppContext;
        /// <summary>
        /// Captures the dispatcher of the thread running the constructor. Handlers that touch
        /// RightPanels are marshalled back to it.
        /// </summary>
        private readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;
        private IPluginViewModel currentScreen;
        private bool isExistUnReadMsg;
        private string connectStatusText;
        private object tradePageView;

        /// <summary>
        /// 一个菜单项：打开哪个模块的哪个屏幕，带什么参数。
        /// </summary>
        public class MenuEntry
        {
            public string Title { get; set; }

            public string MenuCode { get; set; }

            public string ModuleName { get; set; }

            public string ViewModelName { get; set; }

            public object[] Args { get; set; }
        }

        public ShellViewModel(ClientAppContext clientAppContext)
        {
            this.clientAppContext = clientAppContext;
            clientAppContext.SignalTools.Subscribe("SetMenuPage", OnSetMenuPage, VMGroup, VMGuid);
            clientAppContext.SignalTools.Subscribe("ConnectStatus_Changed", OnConnectStatusChanged, VMGroup, VMGuid);
            // Subscribed under the SHELLRightChild group, which is also the group the right-hand
            // panels are created with.
            clientAppContext.SignalTools.Subscribe("DetailCurrentStockChanged", OnDetailCurrentStockChanged, SHELLSIGNAL.SHELLRightChild, VMGuid);
            clientAppContext.SignalTools.Subscribe("SubscribeTopic_MessageCenter_Changed", OnMessageCenterChanged, VMGroup, VMGuid);
            Menus.Add(new MenuEntry { Title = "债券行情", MenuCode = "BOND", ModuleName = "Bond", ViewModelName = "BondListViewModel", Args = new object[] { MarketScopeEnum.Bond_RMB_Trade } });
            Menus.Add(new MenuEntry { Title = "可转债", MenuCode = "CONVBOND", ModuleName = "Bond", ViewModelName = "ConvBondListViewModel", Args = new object[] { MarketScopeEnum.All } });
            Menus.Add(new MenuEntry { Title = "可转债综合", MenuCode = "CONVBONDCOMPRE", ModuleName = "Bond", ViewModelName = "ConvBondComprehensiveViewModel", Args = new object[] { MarketScopeEnum.All } });
            Menus.Add(new MenuEntry { Title = "现券买卖", MenuCode = "RRP", ModuleName = "Bond", ViewModelName = "RRPListViewModel", Args = new object[] { MarketScopeEnum.上海现券 } });
            Menus.Add(new MenuEntry { Title = "期权列表", MenuCode = "OPTION", ModuleName = "Option", ViewModelName = "OptionListViewModel", Args = new object[] { "SH510050" } });
            Menus.Add(new MenuEntry { Title = "期权T型报价", MenuCode = "OPTIONTQUOTE", ModuleName = "Option", ViewModelName = "TtypeQuotationSetViewModel", Args = new object[] { "SH510050" } });
            // Called once directly so ConnectStatusText has a value before the first status
            // signal.
            OnConnectStatusChanged(null);
        }

        public BindableCollection<MenuEntry> Menus { get; } = new BindableCollection<MenuEntry>();

        /// <summary>
        /// 右侧详情区的面板，首次收到当前证券时创建。
        /// </summary>
        public BindableCollection<IPluginViewModel> RightPanels { get; } = new BindableCollection<IPluginViewModel>();

        public IPluginViewModel CurrentScreen
        {
            get => currentScreen;
            private set => Set(ref currentScreen, value);
        }

        /// <summary>
        /// 是否有未读消息。
        /// </summary>
        public bool IsExistUnReadMsg
        {
            get => isExistUnReadMsg;
            set => Set(ref isExistUnReadMsg, value);
        }

        /// <summary>
        /// 显示在主窗口下部的交易页面，为null时不显示。
        /// </summary>
        public object TradePageView
        {
            get => tradePageView;
            set => Set(ref tradePageView, value);
        }

        public string ConnectStatusText
        {
            get => connectStatusText;
            private set => Set(ref connectStatusText, value);
        }

        /// <summary>
        /// 打开菜单项对应的屏幕：原屏幕收到关闭通知后关闭，新屏幕收到"初始"。
        /// </summary>
        public void OpenMenu(MenuEntry entry)
        {
            if (entry == null)
                return;
            IPluginViewModel screen;
            try
            {
                // VMGroup is "Shell" plus the menu code, for example "ShellBOND". A new instance
                // is created on every call, even for the menu already shown. A creation failure is
                // logged and leaves the current screen in place.
                screen = ViewModelManager.CreateViewModelInstance(entry.ModuleName, entry.ViewModelName, VMGroup + entry.MenuCode, entry.Args);
            }
            catch (Exception ex)
            {
                Logger.Error($"打开{entry.Title}失败", ex);
                return;
            }
            var previous = CurrentScreen;
            clientAppContext.CurShowMenuCode = entry.MenuCode;
            CurrentScreen = screen;
            // The previous screen is closed directly because CreateViewModelInstance does not
            // register it in ViewModelManager's open list, so ViewModelManager.Close would find no
            // entry. It receives 关闭中 and then ViewClose, after the new screen is already
            // CurrentScreen.
            if (previous != null)
            {
                previous.ViewStatusChanged(ViewStatusEnum.关闭中);
                previous.ViewClose(null);
            }
            // Sent last; for the list bases this status triggers the first query.
            screen.ViewStatusChanged(ViewStatusEnum.初始);
        }

        /// <summary>
        /// 打开消息中心窗口。
        /// </summary>
        public void ShowMessageCenter()
        {
            clientAppContext.MessageCenterService?.ShowMessageCenterWindow();
        }

        /// <summary>
        /// 首页公告：当日选择了不再提醒的除外（不在当日保存的记录先清掉）。
        /// </summary>
        public List<NoticeInfo> GetHomePageNotices()
        {
            var remindConfig = clientAppContext.UserAppData?.NoticeRemindConfig;
            // The stored do-not-remind IDs are cleared in place when they were saved on a business
            // date other than the current one. With no user data, null is passed on.
            if (remindConfig != null && remindConfig.OptDate.Date != clientAppContext.BusinessTime.Date)
                remindConfig.NoticeID.Clear();
            return clientAppContext.MessageCenterService?.GetHomePageNoticeList(remindConfig?.NoticeID);
        }

        private void OnSetMenuPage(object param)
        {
            var parameters = param as IDictionary<string, object>;
            // menuCode stays null when the argument is not a string-keyed dictionary or lacks
            // "MenuCode", and a null code matches no menu entry.
            string menuCode = parameters != null && parameters.TryGetValue("MenuCode", out object code) ? code as string : null;
            // 交易引擎要看的证券（详情页）显示在右侧详情区。
            if (menuCode == "StockDetail" && parameters.TryGetValue("CurStockInfo", out object stock))
            {
                OnDetailCurrentStockChanged(stock);
                return;
            }
            var entry = Menus.FirstOrDefault(m => m.MenuCode == menuCode);
            if (entry == null)
            {
                Logger.Warn("没有菜单页：" + menuCode);
                return;
            }
            OpenMenu(entry);
        }

        /// <summary>
        /// 当前证券变化（右侧详情区）：在主窗口线程上创建债券的成交、最新报价与申报面板（首次），再通知各面板。
        /// </summary>
        private void OnDetailCurrentStockChanged(object param)
        {
            if (!dispatcher.CheckAccess())
            {
                // BeginInvoke queues the call, so a caller on another thread returns before the
                // panels update.
                dispatcher.BeginInvoke(new Action(() => OnDetailCurrentStockChanged(param)));
                return;
            }
            if (!(param is StockInfo stock))
                return;
            // Panels are created on the first StockInfo, and the two ZXBJ panels differ only in
            // InfoType. Later calls only notify them.
            if (RightPanels.Count == 0)
            {
                RightPanels.Add(ViewModelManager.CreateViewModelInstance("Bond", "DetailBondModuleTransactionViewModel", SHELLSIGNAL.SHELLRightChild, new object[] { null }));
                RightPanels.Add(ViewModelManager.CreateViewModelInstance("Bond", "DetailBondModuleZXBJViewModel", SHELLSIGNAL.SHELLRightChild, new object[] { new InformationType { InfoType = InformationTypeEnum.ZXBJZX } }));
                RightPanels.Add(ViewModelManager.CreateViewModelInstance("Bond", "DetailBondModuleZXBJViewModel", SHELLSIGNAL.SHELLRightChild, new object[] { new InformationType { InfoType = InformationTypeEnum.LSBJZX } }));
            }
            foreach (var panel in RightPanels.OfType<IDetailInformationModuleViewModel>())
                panel.CurStockChanged(stock);
        }

        /// <summary>
        /// 消息中心的未读数有变化：有未读的新股提醒时显示未读标记。
        /// </summary>
        private void OnMessageCenterChanged(object obj)
        {
            // If UserAppData is null the lifted comparison is false, so the marker is cleared.
            IsExistUnReadMsg = clientAppContext.UserAppData?.UnReadNewStockMsgCount > 0;
        }

        private void OnConnectStatusChanged(object obj)
        {
            var statuses = clientAppContext.ConnectStatusDic.Values.ToList();
            int connected = statuses.Count(s => s.ConnectStatus == ConnectStatusEnum.Connected);
            // Example: three connections with two of them Connected give the count 2/3, and an
            // empty dictionary gives the not-connected text.
            ConnectStatusText = statuses.Count == 0 ? "未连接" : $"已连接 {connected}/{statuses.Count}";
        }
    }
}
