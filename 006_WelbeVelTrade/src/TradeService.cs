/*
 * Bridges the client shell to one of two pluggable trade back ends, an integrated engine and a
 * BRIVIFEN engine, each looked up by contract name from the IoC container. InitTradeService must
 * run first: it sets the two init flags that every later method checks, and when both engines
 * start, the integrated one wins every dispatch. Notifications from the integrated engine, and
 * app-wide signals for stock groups, fonts and theme, reach subscribed handlers that relay them to
 * the engine or to shell navigation. Run status, mode and server info are read back from the
 * context the engine returns, and they feed the shared connection-status table.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Core.Business;
using WelbeVel.Core.Dialogs;
using WelbeVel.Core.Interface;
using WelbeVel.Model;
using WelbeVel.Model.Enums;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Windows;

namespace WelbeVel.Trade
{
    /// <summary>
    /// msgType codes are interpreted in TradeService_OnTradeWindowNotifi; data carries a stock
    /// label for code 4 and a mode number for code 9.
    /// </summary>
    public delegate void TradeWindowNotifiHandler(int msgType, object data = null);

    /// <summary>
    /// Contract of the integrated engine, resolved under the name "IntegrateTradeService";
    /// TradeService calls it only after InitTradeModule has returned true.
    /// </summary>
    public interface IIntegrateTradeService
    {
        event TradeWindowNotifiHandler TradeWindowNotifi;

        bool InitTradeModule(TradeContext tradeContext);
        Task<IntegrateTradeContext> OpenTradeWindow(object windowManager, int mode, TheamSetInfo theamSetInfo);
        void CurrentTradeRunStatusChanged(int runStatus);
        void CurrentTradeModeChanged(int mode);

        void CloseTradeWindow(int closeType);

        bool UserLogOut();

        /// <summary>
        /// In TradeService's calls, entrustType is 1 for a buy and 2 for a sell.
        /// </summary>
        bool EntrustFast(int entrustType, string stockCode, string stockName, string price, string volume);

        void CurrentThemeChanged(string themeName);
        void CurrentUserFontNameChanged(string fontName);
        void CurrentUserFontSizeChanged(int fontSize);
        void CurrentUserStockChanged(List<string> stocks);
        Task<TradeServerInfo> CommReconnect();
        void SubmitTradePage(int pageType, string data);
        bool IsTrade(string stockCode, int stockType);
    }

    /// <summary>
    /// Contract of the BRIVIFEN engine, resolved under the name "BRIVIFENTradeService";
    /// TradeService uses it only after InitBRIVIFENTrade has returned true.
    /// </summary>
    public interface IDZHTradeService
    {
        //初始化交易封装对象
        bool InitBRIVIFENTrade();
        bool FreeBRIVIFENTrade();
        bool OpenBRIVIFENTradeWindow(IntPtr nShowHandle, IntPtr nMessHandle);
        bool CloseDZHwtWindow();
        int SendTradeMsg(string inData);
        void DoReceivedBRIVIFENTradeMsg(uint dwData, IntPtr lParam, IntPtr wParam);
        bool ChangeBRIVIFENTradeWindowStatus(IntPtr nShowHandle, IntPtr nMessHandle);

        //交易向研报(投顾服务)，查询注册手机号信息
        int MobileRegister(string szMobile, int nSendType, out int nError, out string szTipStr);
        //交易向研报(投顾服务)，密码验证；
        int PasswordVerify(string szMobile, string szCommPassWord, out int nError, out string szTipStr);

        IntPtr CreateBRIVIFENTradeWindow(IntPtr parentViewHandle, out object frmWindow);

      
        /// <summary>
        /// TradeService treats a return value of 0 from either entrust call as success.
        /// </summary>
        int EntrustFastBuy(string stockLabel, string stockName, string price, string volume);
        int EntrustFastSell(string stockLabel, string stockName, string price, string volume);

        void OpenTradePopWindow();

        void SubscriptionNewStock();

        void TradeStartModule();

        BrivifenWtRunStatusEnum WtRunStatus { get; set; }

        BrivifenTradeWindowStatusEnum TradeWindowStatus { get; set; }
    }

    /// <summary>
    /// Exported as a shared MEF part, so the container hands out a single instance under the
    /// "TradeService" contract.
    /// </summary>
    [Export("TradeService", typeof(ITradeService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class TradeService : ServiceBase, ITradeService
    {
        /// <summary>
        /// OpenTradeWindow overwrites this with whatever the engine returns, so it can become null;
        /// each reader checks for null before use.
        /// </summary>
        public IntegrateTradeContext integrateTradeContext;

        private IIntegrateTradeService integrateTradeService;
        private IDZHTradeService brivifenTradeService;

        /// <summary>
        /// Set once by InitTradeService. Every public method branches on these two flags, checking
        /// the integrated engine first.
        /// </summary>
        private bool isInitIntegrateTradeService;
        private bool isInitBRIVIFENTradeService;

        /// <summary>
        /// Group and id under which the four signal subscriptions in InitTradeService are
        /// registered.
        /// </summary>
        private string VMGroup = "TradeService";
        private string VMGuid = "TradeService";

        /// <summary>
        /// Set to true as soon as the engine resolves, even if its init fails later; dispatch goes
        /// by the init flags, not these.
        /// </summary>
        public bool IsIntegrateTradeMode { get; set; }
        public bool IsBRIVIFENTradeMode { get; set; }

        public event TradeWindowClosedHandler OnTradeWindowClosed;

        /// <summary>
        /// Static, and reassigned by each constructor call; this object is what InitTradeService
        /// passes to the integrated engine's InitTradeModule.
        /// </summary>
        public static TradeContext tradeContext { get; set; }

        public TradeService()
        {
            tradeContext = new TradeContext();
            // A new IntegrateTradeContext is registered in the MEF container and read back through
            // IoC. Until a window opens, GetTradeRunStatus and GetTradeMode therefore see its
            // default zeros.
            var _compositionContainer = IoC.Get<CompositionContainer>(null);
            var compositionBatch = new CompositionBatch();
            
            AttributedModelServices.AddExportedValue<IntegrateTradeContext>(compositionBatch, new IntegrateTradeContext());

            _compositionContainer.Compose(compositionBatch);
            //从容器中获得对象实例
            this.integrateTradeContext = IoC.Get<IntegrateTradeContext>(null);
        }

        public bool InitTradeService()
        {
            // Each lookup is wrapped on its own, so a missing engine just leaves its field null
            // and its mode flag false. The empty catch swallows the resolution failure.
            try
            {
                integrateTradeService = IoC.Get<IIntegrateTradeService>("IntegrateTradeService");
                IsIntegrateTradeMode = true;
            }
            catch { }

            try
            {
                brivifenTradeService = IoC.Get<IDZHTradeService>("BRIVIFENTradeService");
                IsBRIVIFENTradeMode = true;
            }
            catch { }

            // The && short-circuits, so init runs only on engines that resolved and a null service
            // is never called.
            this.isInitIntegrateTradeService = (integrateTradeService != null) && integrateTradeService.InitTradeModule(tradeContext);

            this.isInitBRIVIFENTradeService = (brivifenTradeService != null) && brivifenTradeService.InitBRIVIFENTrade();

            // Trading is enabled if either engine started.
            clientAppContext.IsCanTrade = isInitIntegrateTradeService || isInitBRIVIFENTradeService;

            if (this.isInitIntegrateTradeService)
            {
                this.clientAppContext.IsEmbedTradeMode = false;

                // The embed flag comes from the "TradeDZHwt" module config. Its Args are parsed to
                // TradeShowModelEnum with Unknown as the fallback, and only ShowEmbed turns
                // embedding on. Without that module the flag stays false.
                var tradeModule = this.clientAppContext.AppModuleConfigLst.FirstOrDefault(n => n.ModuleCode == "TradeDZHwt");
                if (tradeModule != null)
                {
                    var mDesc = tradeModule.Description;
                    this.clientAppContext.TradeShowModel = tradeModule.Args.SafeToString().ParseEnum<TradeShowModelEnum>(TradeShowModelEnum.Unknown);
                    this.clientAppContext.IsEmbedTradeMode = this.clientAppContext.IsCanTrade && this.clientAppContext.TradeShowModel == TradeShowModelEnum.ShowEmbed;
                }

                // The subscriptions exist only on this branch, which is why the handlers below
                // call integrateTradeService without checking the init flag.
                integrateTradeService.TradeWindowNotifi += new TradeWindowNotifiHandler(TradeService_OnTradeWindowNotifi);
                this.clientAppContext.SignalTools.Subscribe("OptStkGrpStocks_Changed", OnOptStkGrpStocksChanged, VMGroup, VMGuid);
                this.clientAppContext.SignalTools.Subscribe("CurrentFontSize_Changed", OnCurrentFontSizeChanged, VMGroup, VMGuid);
                this.clientAppContext.SignalTools.Subscribe("CurrentFontFamily_Changed", OnCurrentFontFamilyChanged, VMGroup, VMGuid);
                this.clientAppContext.SignalTools.Subscribe("CurrentTradeTheme_Changed", OnCurrentTradeThemeChanged, VMGroup, VMGuid);

            }
            else if (this.isInitBRIVIFENTradeService)
            {
                // For BRIVIFEN the show model is not read from config; the value already on the
                // app context decides embedding.
                this.clientAppContext.IsEmbedTradeMode = this.clientAppContext.IsCanTrade && this.clientAppContext.TradeShowModel == TradeShowModelEnum.ShowEmbedForBRIVIFEN;                
            }

            // Returns true if either engine initialized, the same value stored in IsCanTrade
            // above.
            return this.isInitIntegrateTradeService || this.isInitBRIVIFENTradeService;
        }

        /// <summary>
        /// Maps the saved user mode to the engine's numeric mode: Normal 1, Qs 2, Brivifen 3; no
        /// settings or an unknown value gives 1.
        /// </summary>
        private int GetTradeModeByIntegrateTradeUserMode()
        {
            var tradeMode = 1;

            if(this.clientAppContext.UserSettingInfo != null)
            {
                switch (this.clientAppContext.UserSettingInfo.IntegrateTradeUserMode)
                {
                    case TradeShowStatusEnum.IntegrateTradeNormal:
                        tradeMode = 1;
                        break;
                    case TradeShowStatusEnum.IntegrateTradeQs:
                        tradeMode = 2;
                        break;
                    case TradeShowStatusEnum.IntegrateTradeBrivifen:
                        tradeMode = 3;
                        break;
                    default:
                        break;
                }
            }

            return tradeMode;
        }

        /// <summary>
        /// A null group list is dropped rather than forwarded to the engine.
        /// </summary>
        private void OnOptStkGrpStocksChanged(object obj = null)
        {
            var grpSt = this.clientAppContext.StockOptionalService.QuerySysOptGrpStocks();
            if(grpSt != null)
            {
                integrateTradeService.CurrentUserStockChanged(grpSt);
            }
        }

        private void OnCurrentFontSizeChanged(object obj = null)
        {
            var fontSize = this.clientAppContext.CurrentFontSize;
            this.integrateTradeService.CurrentUserFontSizeChanged(fontSize);
        }

        private void OnCurrentFontFamilyChanged(object obj = null)
        {
            var fontFamily = this.clientAppContext.CurrentFontName;
            this.integrateTradeService.CurrentUserFontNameChanged(fontFamily);
        }

        /// <summary>
        /// Goes through CurrentThemeChanged, which checks the init flag again.
        /// </summary>
        private void OnCurrentTradeThemeChanged(object obj = null)
        {
            this.CurrentThemeChanged(this.clientAppContext.UserSettingInfo.CurrentTradeThemeName);
        }

        /// <summary>
        /// Codes without their own comment: 5 opens the GSRL page, 8 closes the trade module, and 9
        /// switches the trade mode. Codes not listed are ignored.
        /// </summary>
        private void TradeService_OnTradeWindowNotifi(int msgType, object data = null)
        {
            switch (msgType)
            {
                case 0:
                    //交易已关闭
                    TradeWindowClosed();
                    break;
                case 4:
                    //切换到深度页面
                    var stockLabel = data as string;
                    if (!string.IsNullOrEmpty(stockLabel))
                    {
                        GotoDetailView(stockLabel);
                        // Esc returns to trading only in mode 2, the mode in which GotoDetailView
                        // closes the trade module.
                        clientAppContext.IsEscGobackTrade = (this.GetTradeMode() == 2);
                    }

                    break;
                case 5:
                    GotoGSRLView();
                    clientAppContext.IsEscGobackTrade = (this.GetTradeMode() == 2);
                    break;
                case 6:
                    //切换到普通交易
                    clientAppContext.MainFrameModuleService.OpenTrade();
                    break;
                case 7:
                    //切换到专家交易
                    clientAppContext.MainFrameModuleService.OpenTrade();
                    break;
                case 8:
                    clientAppContext.MainFrameModuleService.CloseTrade();
                    break;
                case 3:
                    //交易服务端连接状态发生变化
                    SetTradeServerConnectStatus();
                    break;
                case 9:
                    // The payload is converted to int, and values of 0 or less are ignored.
                    // TradeModeChange stores 1 to 3 as their own modes and anything higher as
                    // normal mode.
                    var tradeMode = DataConvert.Object2Int(data);
                    if(tradeMode > 0)
                    {
                        TradeModeChange(tradeMode);
                    }
                    break;
            }
        }

        /// <summary>
        /// The page view is cleared and status 0 is reported before SetTradeServerConnectStatus
        /// runs; that method drops the connection entry only when GetTradeRunStatus reads 0.
        /// </summary>
        private void TradeWindowClosed()
        {
            this.clientAppContext.MainFrameModuleService.CloseTrade();
            this.clientAppContext.BRIVIFENTradePageView = null;
            this.CurrentTradeRunStatusChanged(0);
            this.SetTradeServerConnectStatus();
        }

        private void GotoDetailView(string stockLabel)
        {
            // Selects across all markets and stock types with IsForceRefresh set, so only the
            // label identifies the stock.
            StockInfo selectedStockInfo01 = new StockInfo();
            selectedStockInfo01.StockLabel = stockLabel;
            selectedStockInfo01.MarketScope = MarketScopeEnum.All;
            selectedStockInfo01.StockType = StockTypeEnum.All;
            selectedStockInfo01.IsForceRefresh = true;
            selectedStockInfo01.BlockLabel = "";
            selectedStockInfo01.MarketName = "";
            selectedStockInfo01.CurStockLst = null;

            // Invoke runs the navigation synchronously on the WPF dispatcher thread. In mode 2 the
            // trade module is closed after the page switch has been pushed.
            Application.Current.Dispatcher.Invoke(() =>
            {
                //切换到深度报价页
                var paras = new Dictionary<string, object>();
                paras.Add("MenuCode", "StockDetail");
                paras.Add("DynamicCode", selectedStockInfo01.StockLabel);
                paras.Add("CurStockInfo", selectedStockInfo01);

                this.clientAppContext.SignalTools.PushMsg("SetMenuPage", paras);

                if (this.GetTradeMode() == 2)
                {
                    this.clientAppContext.MainFrameModuleService.CloseTrade();
                }
            });
        }

        private void GotoGSRLView()
        {
            // Unlike GotoDetailView, mode 2 closes the trade module before the GSRL page is
            // requested.
            Application.Current.Dispatcher.Invoke(() =>
            {
                if (this.GetTradeMode() == 2)
                {
                    this.clientAppContext.MainFrameModuleService.CloseTrade();
                }
                var paras = new Dictionary<string, object>();
                paras.Add("MenuCode", "GSRL");

                this.clientAppContext.SignalTools.PushMsg("SetMenuPage", paras);
            });

        }

        /// <summary>
        /// Closes the trade module, stores the new user mode, reopens the module, then passes the
        /// raw number to the engine. Example: 2 stores IntegrateTradeQs, while 5 stores
        /// IntegrateTradeNormal but still sends 5 to the engine.
        /// </summary>
        private void TradeModeChange(int tradeMode)
        {
            this.clientAppContext.MainFrameModuleService.CloseTrade();

            switch (tradeMode)
            {
                case 1:
                    this.clientAppContext.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeNormal;
                    break;
                case 2:
                    this.clientAppContext.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeQs;
                    break;
                case 3:
                    this.clientAppContext.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeBrivifen;
                    break;
                default:
                    this.clientAppContext.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeNormal;
                    break;
            }

            this.clientAppContext.MainFrameModuleService.OpenTrade();

            this.CurrentTradeModeChanged(tradeMode);
        }

        /// <summary>
        /// The integrated path also reports run status 0 and refreshes the connection entry. The
        /// BRIVIFEN path only closes its window and ignores closeType.
        /// </summary>
        public void CloseTradeWindow(int closeType = 0)
        {
            if (this.isInitIntegrateTradeService)
            {
                integrateTradeService.CloseTradeWindow(closeType);
                this.CurrentTradeRunStatusChanged(0);
                this.SetTradeServerConnectStatus();
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                brivifenTradeService.CloseDZHwtWindow();
            }
        }

        public void CurrentThemeChanged(string themeName)
        {
            if (this.isInitIntegrateTradeService)
            {
                integrateTradeService.CurrentThemeChanged(themeName);
            }
        }

        public void CurrentUserFontChanged(string fontName, int fontSize)
        {
            if (this.isInitIntegrateTradeService)
            {
                integrateTradeService.CurrentUserFontNameChanged(fontName);
                integrateTradeService.CurrentUserFontSizeChanged(fontSize);
            }
        }

        /// <summary>
        /// Volume is always cleared, and price is cleared too unless isSendPrice is true, so the
        /// engine receives empty strings for them. On the integrated path, an unknown stock returns
        /// false without a message, a type the engine refuses shows a message box, and if trading
        /// isn't running the window opens first.
        /// </summary>
        public async Task<bool> EntrustFastBuy(string stockLabel, string stockName, string price, string volume, bool isSendPrice = false)
        {
            if(!isSendPrice)
            {
                price = string.Empty;
            }
            volume = string.Empty;

            if (this.isInitIntegrateTradeService)
            {
                var stockInfo = this.clientAppContext.UniversalService.QueryStockBaseInfo(stockLabel);
                if (stockInfo != null)
                {
                    if (integrateTradeService.IsTrade(stockLabel, (int)stockInfo.StockType))
                    {
                        if (this.GetTradeRunStatus() == 0)
                        {
                            var isOpen = await this.OpenTradeWindow(this.clientAppContext.windowManager);
                            if (isOpen)
                            {
                                // Status 1 is reported after the window opens and before the order
                                // with entrustType 1 is sent.
                                integrateTradeService.CurrentTradeRunStatusChanged(1);
                                return integrateTradeService.EntrustFast(1, stockLabel, stockName, price, volume);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return integrateTradeService.EntrustFast(1, stockLabel, stockName, price, volume);
                        }
                    }
                    else
                    {
                        DialogService.ShowMessage("暂不支持该品种的交易", this.clientAppContext.ShellV, "提示");
                        return false;
                    }
                }
                else
                {
                    return false;
                }                    
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                //本地普通账户交易
                return brivifenTradeService.EntrustFastBuy(stockLabel, stockName, price, volume) == 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Same flow as EntrustFastBuy, but with entrustType 2 and, for BRIVIFEN, EntrustFastSell,
        /// where a return of 0 means success.
        /// </summary>
        public async Task<bool> EntrustFastSell(string stockLabel, string stockName, string price, string volume, bool isSendPrice = false)
        {
            if (!isSendPrice)
            {
                price = string.Empty;
            }
            volume = string.Empty;

            if (this.isInitIntegrateTradeService)
            {
                var stockInfo = this.clientAppContext.UniversalService.QueryStockBaseInfo(stockLabel);
                if (stockInfo != null)
                {
                    if (integrateTradeService.IsTrade(stockLabel, (int)stockInfo.StockType))
                    {
                        if (this.GetTradeRunStatus() == 0)
                        {
                            var isOpen = await this.OpenTradeWindow(this.clientAppContext.windowManager);
                            if (isOpen)
                            {
                                integrateTradeService.CurrentTradeRunStatusChanged(1);
                                return integrateTradeService.EntrustFast(2, stockLabel, stockName, price, volume);
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return integrateTradeService.EntrustFast(2, stockLabel, stockName, price, volume);
                        }
                    }
                    else
                    {
                        DialogService.ShowMessage("暂不支持该品种的交易", this.clientAppContext.ShellV, "提示");
                        return false;
                    }
                }
                else
                {
                    return false;
                }                                     
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                return brivifenTradeService.EntrustFastSell(stockLabel, stockName, price, volume) == 0;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Returns 0 for not running, 1 for logged in and 2 for running. The integrated engine
        /// reads the value from its context. For BRIVIFEN, Logined with an Embedded or Free window
        /// gives 2 and any other window gives 0, a Free or Unknown engine status gives 1, and
        /// anything else gives 0. With no engine the result is 0.
        /// </summary>
        public int GetTradeRunStatus()
        {
            if(this.isInitIntegrateTradeService && this.integrateTradeContext != null)
            {
                return this.integrateTradeContext.TradeRunStatus;
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                var tradeRunStatus = 0;
                if (this.brivifenTradeService.WtRunStatus == BrivifenWtRunStatusEnum.Logined)
                {
                    if (this.brivifenTradeService.TradeWindowStatus == BrivifenTradeWindowStatusEnum.Embedded
                        || this.brivifenTradeService.TradeWindowStatus == BrivifenTradeWindowStatusEnum.Free)
                    {
                        tradeRunStatus = 2;
                    }
                }
                else if(this.brivifenTradeService.WtRunStatus == BrivifenWtRunStatusEnum.Free || this.brivifenTradeService.WtRunStatus == BrivifenWtRunStatusEnum.Unknown)
                {
                    tradeRunStatus = 1;
                }

                return tradeRunStatus;
            }

            return 0;
        }

        /// <summary>
        /// The integrated engine returns the context's mode. For BRIVIFEN, a Free or Poped window
        /// gives 1, Embedded or None gives 3, and any other status gives -1. With neither engine
        /// the result is -1.
        /// </summary>
        public int GetTradeMode()
        {
            if (this.isInitIntegrateTradeService && this.integrateTradeContext != null)
            {
                return this.integrateTradeContext.TradeMode;
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                switch(this.brivifenTradeService.TradeWindowStatus)
                {
                    case BrivifenTradeWindowStatusEnum.Free:
                    case BrivifenTradeWindowStatusEnum.Poped:
                        return 1;
                    case BrivifenTradeWindowStatusEnum.Embedded:
                    case BrivifenTradeWindowStatusEnum.None:
                        return 3;
                    default:
                        return -1;
                }
            }

            return -1;
        }

        /// <summary>
        /// This and CurrentTradeModeChanged reach only the integrated engine; under BRIVIFEN they
        /// do nothing.
        /// </summary>
        public void CurrentTradeRunStatusChanged(int status)
        {
            if(this.isInitIntegrateTradeService)
            {
                integrateTradeService.CurrentTradeRunStatusChanged(status);
            }
        }

        public void CurrentTradeModeChanged(int mode)
        {
            if (this.isInitIntegrateTradeService)
            {
                integrateTradeService.CurrentTradeModeChanged(mode);
            }
        }

        /// <summary>
        /// Only the integrated engine opens a window here, in the mode derived from the saved user
        /// mode and with a default TheamSetInfo. The returned context replaces the field, so a null
        /// result leaves the status readers without a context. Status 1 is reported whenever a
        /// context comes back, but true is returned only if that context carries a main view, which
        /// is published as BRIVIFENTradePageView.
        /// </summary>
        public async Task<bool> OpenTradeWindow(object windowManager)
        {
            if (this.isInitIntegrateTradeService)
            {
                var theamSetInfo = new TheamSetInfo();

                var mode = this.GetTradeModeByIntegrateTradeUserMode();
                integrateTradeContext = await integrateTradeService.OpenTradeWindow(windowManager, mode, theamSetInfo);
                if (integrateTradeContext != null)
                {
                    this.CurrentTradeRunStatusChanged(1);
                    this.clientAppContext.BRIVIFENTradePageView = this.integrateTradeContext.TradeMainView;

                    if (this.clientAppContext.BRIVIFENTradePageView != null)
                    {
                        this.SetTradeServerConnectStatus();
                        return true;
                    }
                }

                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Null unless the integrated engine is active and a context is present.
        /// </summary>
        public object GetTradeAccountView()
        {
            if (this.isInitIntegrateTradeService && this.integrateTradeContext != null)
            {
                return integrateTradeContext.TradeAccountView;
            }
            else
                return null;
        }

        /// <summary>
        /// Unlike CloseTradeWindow, this always closes with type 0 and leaves the run status and
        /// the connection entry untouched.
        /// </summary>
        public void TradeViewPageClosed()
        {
            if (this.isInitIntegrateTradeService)
            {
                integrateTradeService.CloseTradeWindow(0);
            }
        }

        public bool UserLogOut()
        {
            if (this.isInitIntegrateTradeService)
            {
                return integrateTradeService.UserLogOut();
            }
            else
                return false;
        }
        /// <summary>
        /// Only BRIVIFEN has a start step; with the integrated engine this does nothing.
        /// </summary>
        public void TradeStartModule()
        {
            if (this.isInitBRIVIFENTradeService)
            {
                this.brivifenTradeService.TradeStartModule();
            }
        }
        /// <summary>
        /// Returns true unless the BRIVIFEN engine is active and releasing it fails.
        /// </summary>
        public bool FreeBRIVIFENTrade()
        {
            var ret = true;
            if(this.isInitIntegrateTradeService)
            {
                ret = true;
            }

            if (this.isInitBRIVIFENTradeService)
            { 
                ret = ret && brivifenTradeService.FreeBRIVIFENTrade();
            }
            return ret;
        }

        /// <summary>
        /// On the integrated path, if trading isn't running, this opens the window, shows the trade
        /// module, reports status 2 and waits 200 ms before submitting; it returns false only when
        /// opening fails. The BRIVIFEN path ignores pageType and data and always starts the
        /// new-stock subscription.
        /// </summary>
        public async Task<bool> SubmitTradePage(int pageType, string data = "")
        {
            if (this.isInitIntegrateTradeService)
            {
                if(this.GetTradeRunStatus() == 0)
                {
                    var isOpen = await this.OpenTradeWindow(this.clientAppContext.windowManager);
                    if (isOpen)
                    {
                        clientAppContext.MainFrameModuleService.OpenTrade();
                        this.integrateTradeService.CurrentTradeRunStatusChanged(2);

                        //确保页面已经显示出来了
                        await Task.Delay(200);
                        integrateTradeService.SubmitTradePage(pageType, data);

                        return true;
                    }

                    return false;
                }
                else
                {
                    integrateTradeService.SubmitTradePage(pageType, data);
                    return true;
                }
            }
            else if (this.isInitBRIVIFENTradeService)
            {
                brivifenTradeService.SubscriptionNewStock();
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Forwarded only while BRIVIFEN is active; otherwise the message is dropped.
        /// </summary>
        public void DoReceivedBRIVIFENTradeMsg(uint dwData, IntPtr lParam, IntPtr wParam)
        {
            if (this.isInitBRIVIFENTradeService)
            {
                brivifenTradeService.DoReceivedBRIVIFENTradeMsg(dwData, lParam, wParam);
            }
        }

        /// <summary>
        /// GetTradeRunStatus and GetTradeMode read this status on the BRIVIFEN path.
        /// </summary>
        public void SetTradeWindowStatus(BrivifenTradeWindowStatusEnum winStatus)
        {
            if (this.isInitBRIVIFENTradeService)
            {
                brivifenTradeService.TradeWindowStatus = winStatus;
            }
        }

        /// <summary>
        /// Builds the connection-status entry from the engine's server info. The result is null if
        /// there is no context, no server info or an empty Name. Status 1 maps to Connected and any
        /// other value to Disconnected. IpAddress is set only when Ip is non-empty and parses.
        /// </summary>
        public ClientSessionStatus GetTradeServerInfo()
        {
            ClientSessionStatus clientSessionStatus = null;

            if(this.isInitIntegrateTradeService && this.integrateTradeContext != null)
            {
                var tradeSeverInfo = this.integrateTradeContext.TradeServerInfo;
                if(tradeSeverInfo != null && !string.IsNullOrEmpty(tradeSeverInfo.Name))
                {
                    clientSessionStatus = new ClientSessionStatus
                    {
                        ServiceKey = "IntegrateTradeService",
                        ServiceTitle = "委托服务",
                        ServiceType = ServiceTypeEnum.TradeSys,
                        Host = tradeSeverInfo.Name,
                        Port = tradeSeverInfo.Port.SafeToString(),
                        ConnectStatus = tradeSeverInfo.Status == 1 ? ConnectStatusEnum.Connected : ConnectStatusEnum.Disconnected,
                    };

                    IPAddress ip;
                    if (!string.IsNullOrEmpty(tradeSeverInfo.Ip) && IPAddress.TryParse(tradeSeverInfo.Ip, out ip))
                    {
                        clientSessionStatus.IpAddress = ip;
                    }
                }
            }

            return clientSessionStatus;
        }

        /// <summary>
        /// Keeps ConnectStatusDic in step with the integrated engine. While trading runs, the entry
        /// is added or replaced, and a null entry leaves the table unchanged; when not running, the
        /// key is removed. SetConnectStatus follows in every integrated case, and under BRIVIFEN
        /// alone nothing happens.
        /// </summary>
        public void SetTradeServerConnectStatus()
        {
            if (this.isInitIntegrateTradeService)
            {
                if(this.GetTradeRunStatus() != 0)
                {
                    var clientSessionStatus = this.GetTradeServerInfo();
                    if (clientSessionStatus != null)
                    {
                        // ServiceKey is always "IntegrateTradeService" as set in
                        // GetTradeServerInfo, so the check and both writes use the same key.
                        if (clientAppContext.ConnectStatusDic.ContainsKey(clientSessionStatus.ServiceKey))
                        {
                            clientAppContext.ConnectStatusDic["IntegrateTradeService"] = clientSessionStatus;
                        }
                        else
                        {
                            clientAppContext.ConnectStatusDic.Add("IntegrateTradeService", clientSessionStatus);
                        }
                    }
                }
                else
                {
                    clientAppContext.ConnectStatusDic.Remove("IntegrateTradeService");
                }

                this.clientAppContext.SetConnectStatus();
            }
        }

        /// <summary>
        /// Because this is async void, callers cannot await it. The server info returned by the
        /// reconnect is discarded, and the status is re-read from the context afterwards.
        /// </summary>
        public async void ReConnectTradeServer()
        {
            if (this.isInitIntegrateTradeService)
            {
                await integrateTradeService.CommReconnect();

                this.SetTradeServerConnectStatus();
            }
        }

        /// <summary>
        /// Returns false outside embed mode. The integrated engine decides by stock type, BRIVIFEN
        /// accepts any known stock except type ZS, and an unknown code gives false.
        /// </summary>
        public bool IsTrade(string stockCode)
        {
            if(!this.clientAppContext.IsEmbedTradeMode)
            {
                return false;
            }

            if (this.isInitIntegrateTradeService)
            {
                var stockInfo = this.clientAppContext.UniversalService.QueryStockBaseInfo(stockCode);
                if(stockInfo != null)
                {
                    var stockType = (int)stockInfo.StockType;
                    return integrateTradeService.IsTrade(stockCode, stockType);
                }

                return false;
            }

            if(this.isInitBRIVIFENTradeService)
            {
                var stockInfo = this.clientAppContext.UniversalService.QueryStockBaseInfo(stockCode);
                if (stockInfo != null)
                {
                    if (stockInfo.StockType == StockTypeEnum.ZS)
                    {
                        return false;
                    }

                    return true;
                }

                return false;
            }

            return false;
        }

        /// <summary>
        /// The outputs default to 0 and an empty string, and -1 is returned when BRIVIFEN isn't
        /// active.
        /// </summary>
        public int MobileRegister(string szMobile, int nSendType, out int nError, out string szTipStr)
        {
            nError = 0;
            szTipStr = "";

            if (this.isInitBRIVIFENTradeService)
            {
                return this.brivifenTradeService.MobileRegister(szMobile, nSendType, out nError, out szTipStr);
            }
            else
            {
                return -1;
            }
        }

        /// <summary>
        /// Same defaults and -1 result as MobileRegister.
        /// </summary>
        public int PasswordVerify(string szMobile, string szCommPassWord, out int nError, out string szTipStr)
        {
            nError = 0;
            szTipStr = "";

            if (this.isInitBRIVIFENTradeService)
            {
                return this.brivifenTradeService.PasswordVerify(szMobile, szCommPassWord, out nError, out szTipStr);
            }
            else
            {
                return -1;
            }
        }
    }
}
