// Stand-in for the integrated trade engine (an outside program that can't be had): it keeps the run
// status and mode it is told, answers quick orders and IsTrade from the request and the codes in
// tradeengine.json (program directory), records what it is sent, and raises TradeWindowNotifi
// through RaiseNotifi.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Threading.Tasks;
using WelbeVel.Base.Helpers;
using WelbeVel.Trade;

namespace WelbeVel.Stubs.TradeEngine
{
    [Export("IntegrateTradeService", typeof(IIntegrateTradeService))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class StubTradeEngine : IIntegrateTradeService
    {
        public const string SettingsFileName = "tradeengine.json";

        /// <summary>One quick order as received.</summary>
        public class Order
        {
            public int EntrustType;
            public string StockCode, StockName, Price, Volume;
        }

        private class Settings
        {
            public TradeServerInfo Server;
            public List<string> TradableCodes;
        }

        private readonly Settings settings;

        public StubTradeEngine()
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, SettingsFileName);
            settings = (File.Exists(path) ? NewtonJsonHelper.ToObject<Settings>(File.ReadAllText(path)) : null) ?? new Settings();
            settings.Server = settings.Server ?? new TradeServerInfo();
            settings.TradableCodes = settings.TradableCodes ?? new List<string>();
        }

        public event TradeWindowNotifiHandler TradeWindowNotifi;

        public TradeContext TradeContext { get; private set; }

        /// <summary>The context returned by the last OpenTradeWindow, null before.</summary>
        public IntegrateTradeContext Context { get; private set; }

        public TheamSetInfo TheamSetInfo { get; private set; }

        public List<Order> Orders { get; } = new List<Order>();

        public int LastCloseType { get; private set; } = -1;
        public string ThemeName { get; private set; }
        public string FontName { get; private set; }
        public int FontSize { get; private set; }
        public List<string> Stocks { get; private set; }
        public int PageType { get; private set; }
        public string PageData { get; private set; }

        /// <summary>Raises TradeWindowNotifi as the engine would.</summary>
        public void RaiseNotifi(int msgType, object data = null)
        {
            TradeWindowNotifi?.Invoke(msgType, data);
        }

        public bool InitTradeModule(TradeContext tradeContext)
        {
            TradeContext = tradeContext;
            return true;
        }

        public Task<IntegrateTradeContext> OpenTradeWindow(object windowManager, int mode, TheamSetInfo theamSetInfo)
        {
            TheamSetInfo = theamSetInfo;
            Context = new IntegrateTradeContext
            {
                TradeMode = mode,
                TradeRunStatus = Context?.TradeRunStatus ?? 0,
                TradeMainView = "交易（模拟交易引擎）",
                TradeAccountView = "账户（模拟交易引擎）",
                TradeServerInfo = settings.Server
            };
            return Task.FromResult(Context);
        }

        public void CurrentTradeRunStatusChanged(int runStatus)
        {
            if (Context != null)
                Context.TradeRunStatus = runStatus;
        }

        public void CurrentTradeModeChanged(int mode)
        {
            if (Context != null)
                Context.TradeMode = mode;
        }

        public void CloseTradeWindow(int closeType)
        {
            LastCloseType = closeType;
            CurrentTradeRunStatusChanged(0);
        }

        /// <summary>True when an account was logged in.</summary>
        public bool UserLogOut()
        {
            bool wasLogined = Context != null && Context.TradeRunStatus > 0;
            CurrentTradeRunStatusChanged(0);
            return wasLogined;
        }

        /// <summary>Accepts buy (1) or sell (2) of a tradable code while the window runs, and records it.</summary>
        public bool EntrustFast(int entrustType, string stockCode, string stockName, string price, string volume)
        {
            if (Context == null || Context.TradeRunStatus == 0 || (entrustType != 1 && entrustType != 2) || !settings.TradableCodes.Contains(stockCode))
                return false;
            Orders.Add(new Order { EntrustType = entrustType, StockCode = stockCode, StockName = stockName, Price = price, Volume = volume });
            return true;
        }

        public void CurrentThemeChanged(string themeName) => ThemeName = themeName;

        public void CurrentUserFontNameChanged(string fontName) => FontName = fontName;

        public void CurrentUserFontSizeChanged(int fontSize) => FontSize = fontSize;

        public void CurrentUserStockChanged(List<string> stocks) => Stocks = stocks;

        public Task<TradeServerInfo> CommReconnect()
        {
            settings.Server.Status = 1;
            return Task.FromResult(settings.Server);
        }

        public void SubmitTradePage(int pageType, string data)
        {
            PageType = pageType;
            PageData = data;
        }

        public bool IsTrade(string stockCode, int stockType)
        {
            return settings.TradableCodes.Contains(stockCode);
        }
    }
}
