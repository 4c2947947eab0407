/*
 * Tests the trade service left by the shared start fixture, using the trade engine the container
 * holds under the IntegrateTradeService key. The constructor returns the service and the shell to
 * a closed state before each test. Tests then read the engine's orders relative to a starting
 * count and watch window state through the run status and the trade server's connection entry.
 * Engine notices raised through RaiseNotifi drive page visibility, connection status and trade
 * mode on the shared context. The last two tests build a separate service on a fresh context,
 * swapping the IoC lookup only while that service is constructed and initialised.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Caliburn.Micro;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using WelbeVel.Stubs.TradeEngine;
using WelbeVel.Trade;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// Trading after the program's start with the stand-in trade engine, and the shell view model the
    /// WPF program puts on the context.
    /// </summary>
    [Collection("Start")]
    public class TradeTests
    {
        private readonly StartFixture start;
        private readonly ClientAppContext ctx;
        private readonly ITradeService trade;
        private readonly StubTradeEngine engine;

        public TradeTests(StartFixture start)
        {
            this.start = start;
            ctx = start.Context;
            // The shell view model is created only once on the shared context; later test
            // instances reuse it, so page assertions see one shell.
            if (ctx.ShellViewModel == null)
                ctx.ShellViewModel = new ShellViewModel(ctx);
            trade = IoC.Get<ITradeService>("TradeService");
            // The cast throws if the container holds any engine other than StubTradeEngine.
            engine = (StubTradeEngine)IoC.Get<IIntegrateTradeService>("IntegrateTradeService");
            // xUnit builds a new instance per test, so this close-and-reset runs before every
            // test: run status 0 and user mode IntegrateTradeNormal, which maps to engine mode 1.
            trade.CloseTradeWindow();
            ctx.MainFrameModuleService.CloseTrade();
            ctx.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeNormal;
        }

        /// <summary>
        /// Null means the trade server has no entry in the connection dictionary, which the tests
        /// read as the window being closed.
        /// </summary>
        private ClientSessionStatus TradeServerStatus => ctx.ConnectStatusDic.TryGetValue("IntegrateTradeService", out var status) ? status : null;

        [Fact]
        public void StartInitialisesTradeWithTheEngineAndTheModuleSetting()
        {
            Assert.True(trade.IsIntegrateTradeMode);
            Assert.False(trade.IsBRIVIFENTradeMode);
            Assert.True(ctx.IsCanTrade);
            Assert.Equal(TradeShowModelEnum.ShowEmbed, ctx.TradeShowModel);
            Assert.True(ctx.IsEmbedTradeMode);
            Assert.NotNull(engine.TradeContext);
        }

        [Fact]
        public async Task OpeningTheWindowPublishesPageAndServerStatusAndClosingWithdrawsThem()
        {
            object pushed = null;
            // The handler keeps only the last payload; the same topic and the two keys are needed
            // to unsubscribe after the close.
            ctx.SignalTools.Subscribe("ConnectStatus_Changed", o => pushed = o, "TradeTests", "open");

            Assert.True(await trade.OpenTradeWindow(ctx.windowManager));
            // After a plain open the run status is 1; submitting a page gives 2.
            Assert.Equal(1, trade.GetTradeRunStatus());
            Assert.Same(engine.Context.TradeMainView, ctx.BRIVIFENTradePageView);
            Assert.Same(engine.Context.TradeAccountView, trade.GetTradeAccountView());
            var status = TradeServerStatus;
            Assert.Equal(("委托服务", ServiceTypeEnum.TradeSys, "模拟委托服务", "18100", "127.0.0.1", ConnectStatusEnum.Connected),
                (status.ServiceTitle, status.ServiceType, status.Host, status.Port, status.IpAddress.ToString(), status.ConnectStatus));
            // The payload must be the context's dictionary instance itself, so subscribers read
            // live status.
            Assert.Same(ctx.ConnectStatusDic, pushed);

            // The close type passed here must reach the engine unchanged, and closing must remove
            // the server's entry.
            trade.CloseTradeWindow(1);
            ctx.SignalTools.UnSubscribe("ConnectStatus_Changed", "TradeTests", "open");
            Assert.Equal(1, engine.LastCloseType);
            Assert.Equal(0, trade.GetTradeRunStatus());
            Assert.Null(TradeServerStatus);
        }

        [Fact]
        public async Task SubmittingAPageOpensTheWindowShowsItInTheShellAndRunsIt()
        {
            // No window is opened first: submitting a page opens it, puts the context's page view
            // into the shell and hands type 5 and the code to the engine.
            Assert.True(await trade.SubmitTradePage(5, "SH600000"));

            Assert.Equal(2, trade.GetTradeRunStatus());
            Assert.Same(ctx.BRIVIFENTradePageView, ctx.ShellViewModel.TradePageView);
            Assert.Equal((5, "SH600000"), (engine.PageType, engine.PageData));
        }

        [Fact]
        public async Task QuickBuyAndSellOpenTheWindowAndPassTheOrderWithoutVolume()
        {
            // The engine is shared across tests, so only orders recorded after this count are
            // compared.
            int before = engine.Orders.Count;

            Assert.True(await trade.EntrustFastBuy("SH600000", "浦发银行", "10.85", "100"));
            Assert.Equal(1, trade.GetTradeRunStatus());
            Assert.True(await trade.EntrustFastSell("SZ000001", "平安银行", "11.20", "200", true));

            // The buy arrives as entrust type 1 with an empty price, and the sell, called with
            // true as its fifth argument, arrives as type 2 keeping "11.20"; the volume is empty
            // in both.
            Assert.Equal(new[] { (1, "SH600000", "浦发银行", "", ""), (2, "SZ000001", "平安银行", "11.20", "") },
                engine.Orders.Skip(before).Select(o => (o.EntrustType, o.StockCode, o.StockName, o.Price, o.Volume)));
        }

        [Fact]
        public async Task CodesTheEngineDoesNotTradeOrTheServerDoesNotKnowGetNoOrder()
        {
            int before = engine.Orders.Count;

            // Both codes fail IsTrade and the fast orders return false without opening the window,
            // so the order count is unchanged and the run status stays 0.
            Assert.False(trade.IsTrade("SH601318"));
            Assert.False(await trade.EntrustFastBuy("SH601318", "中国平安", "52.30", "100"));
            Assert.False(trade.IsTrade("SH999999"));
            Assert.False(await trade.EntrustFastSell("SH999999", "", "", ""));

            // SZ300750 passing shows that IsTrade does not refuse every code.
            Assert.True(trade.IsTrade("SZ300750"));
            Assert.Equal(before, engine.Orders.Count);
            Assert.Equal(0, trade.GetTradeRunStatus());
        }

        [Fact]
        public void FontAndThemeSignalsReachTheEngine()
        {
            // The values are set before the signals are pushed, so the engine must read the
            // current context values when each signal arrives.
            ctx.CurrentFontName = "SimSun";
            ctx.CurrentFontSize = 15;
            ctx.UserSettingInfo.CurrentTradeThemeName = "black";

            Assert.True(ctx.SignalTools.PushMsg("CurrentFontFamily_Changed"));
            Assert.True(ctx.SignalTools.PushMsg("CurrentFontSize_Changed"));
            Assert.True(ctx.SignalTools.PushMsg("CurrentTradeTheme_Changed"));
            Assert.Equal(("SimSun", 15, "black"), (engine.FontName, engine.FontSize, engine.ThemeName));
        }

        [Fact]
        public async Task ServerStatusFollowsTheEngineNoticeAndReconnect()
        {
            await trade.OpenTradeWindow(null);

            // With the engine's server status set to 0, notice 3 must turn the trade server entry
            // to Disconnected, and reconnecting must restore Connected.
            engine.Context.TradeServerInfo.Status = 0;
            engine.RaiseNotifi(3);
            Assert.Equal(ConnectStatusEnum.Disconnected, TradeServerStatus.ConnectStatus);

            trade.ReConnectTradeServer();
            Assert.Equal(ConnectStatusEnum.Connected, TradeServerStatus.ConnectStatus);
        }

        [Fact]
        public async Task EngineNoticesHideShowAndCloseTheTradePage()
        {
            await trade.OpenTradeWindow(null);
            var page = ctx.BRIVIFENTradePageView;

            // Notice 6 leaves the page in the shell, 8 removes it and 7 puts the same page back.
            engine.RaiseNotifi(6);
            Assert.Same(page, ctx.ShellViewModel.TradePageView);
            engine.RaiseNotifi(8);
            Assert.Null(ctx.ShellViewModel.TradePageView);
            engine.RaiseNotifi(7);
            Assert.Same(page, ctx.ShellViewModel.TradePageView);

            // Notice 0 acts like a full close: shell and context lose the page, the run status
            // drops to 0 and the server entry is removed.
            engine.RaiseNotifi(0);
            Assert.Null(ctx.ShellViewModel.TradePageView);
            Assert.Null(ctx.BRIVIFENTradePageView);
            Assert.Equal(0, trade.GetTradeRunStatus());
            Assert.Null(TradeServerStatus);
        }

        [Fact]
        public async Task UserModeMapsToEngineModeAndModeNoticeChangesIt()
        {
            // The window is reopened for each user mode without closing, and the mode is read from
            // the service each time: Normal gives 1, Qs 2, Brivifen 3.
            foreach (var (userMode, mode) in new[] { (TradeShowStatusEnum.IntegrateTradeNormal, 1), (TradeShowStatusEnum.IntegrateTradeQs, 2), (TradeShowStatusEnum.IntegrateTradeBrivifen, 3) })
            {
                ctx.UserSettingInfo.IntegrateTradeUserMode = userMode;
                await trade.OpenTradeWindow(null);
                Assert.Equal(mode, trade.GetTradeMode());
            }

            // Notice 9 with 0 leaves mode 3 and the user setting as they were, while 9 with 2
            // switches both to Qs and keeps the page in the shell.
            engine.RaiseNotifi(9, 0);
            Assert.Equal((3, TradeShowStatusEnum.IntegrateTradeBrivifen), (trade.GetTradeMode(), ctx.UserSettingInfo.IntegrateTradeUserMode));

            engine.RaiseNotifi(9, 2);
            Assert.Equal((2, TradeShowStatusEnum.IntegrateTradeQs), (trade.GetTradeMode(), ctx.UserSettingInfo.IntegrateTradeUserMode));
            Assert.Same(ctx.BRIVIFENTradePageView, ctx.ShellViewModel.TradePageView);
        }

        /// <summary>
        /// A TradeService of its own on a fresh context, the engine given (or missing) in the container.
        /// </summary>
        private (TradeService, ClientAppContext, bool) StartTradeService(string moduleArgs, IIntegrateTradeService integrateEngine)
        {
            // The new context reads configuration from the fixture's directory; with null
            // arguments no trade module entry is added at all.
            var context = new ClientAppContext(new ConfigService(start.ConfigDirectory)) { UserSettingInfo = new UserSettingInfo() };
            if (moduleArgs != null)
                context.AppModuleConfigLst.Add(new AppModuleConfig { ModuleCode = "TradeDZHwt", Args = moduleArgs });
            var getInstance = IoC.GetInstance;
            // ClientAppContext resolves to the new context and the engine key to the given engine,
            // or throws InvalidOperationException when it is null. Every other lookup falls
            // through to the saved delegate.
            IoC.GetInstance = (type, key) => type == typeof(ClientAppContext) ? context
                : key == "IntegrateTradeService" ? integrateEngine ?? throw new InvalidOperationException(key)
                : getInstance(type, key);
            try
            {
                var service = new TradeService();
                return (service, context, service.InitTradeService());
            }
            finally
            {
                // Restoring in finally keeps the shared container intact even if InitTradeService
                // throws. Lookups the service makes after this point reach the original container.
                IoC.GetInstance = getInstance;
            }
        }

        [Fact]
        public async Task WithoutAnEngineNothingTrades()
        {
            var (service, context, started) = StartTradeService("ShowEmbed", null);

            // With the engine lookup throwing, initialisation returns false and every later call
            // refuses: false results, run status 0, mode -1 and -1 from MobileRegister.
            Assert.False(started);
            Assert.False(context.IsCanTrade);
            Assert.False(service.IsIntegrateTradeMode);
            Assert.False(await service.OpenTradeWindow(null));
            Assert.False(await service.EntrustFastBuy("SH600000", "", "", ""));
            Assert.False(await service.SubmitTradePage(1));
            Assert.False(service.IsTrade("SH600000"));
            Assert.False(service.UserLogOut());
            Assert.Equal((0, -1), (service.GetTradeRunStatus(), service.GetTradeMode()));
            Assert.Equal(-1, service.MobileRegister("13800000000", 0, out _, out _));
        }

        [Theory]
        [InlineData("ShowEmbed", TradeShowModelEnum.ShowEmbed, true)]
        [InlineData("ShowEmbedForBRIVIFEN", TradeShowModelEnum.ShowEmbedForBRIVIFEN, false)]
        [InlineData("Popup", TradeShowModelEnum.Unknown, false)]
        [InlineData(null, TradeShowModelEnum.Unknown, false)]
        public void TradeModuleArgsDecideEmbedModeAndIsTrade(string args, TradeShowModelEnum model, bool embed)
        {
            // Only "ShowEmbed" turns on embed mode; "ShowEmbedForBRIVIFEN" sets its own show model
            // without embedding, and "Popup" or a missing module leaves Unknown. IsTrade is
            // checked only in the non-embed cases.
            var (service, context, started) = StartTradeService(args, new StubTradeEngine());

            Assert.True(started);
            Assert.True(context.IsCanTrade);
            Assert.Equal((model, embed), (context.TradeShowModel, context.IsEmbedTradeMode));
            if (!embed)
                Assert.False(service.IsTrade("SH600000"));
        }
    }
}
