using System;
using System.IO;
using System.Threading.Tasks;
using Caliburn.Micro;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using WelbeVel.Stubs.TradeEngine;
using WelbeVel.Trade;
using Xunit;

// Each start rebinds the static IoC and loads the parts again: test classes that start the program
// must not run side by side (until the shared start fixture takes over).
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WelbeVel.Tests
{
    /// <summary>
    /// The program's start over this directory with its shipped settings, and the shell view model
    /// the WPF program puts on the context.
    /// </summary>
    public sealed class TradeStartFixture : IDisposable
    {
        public readonly string UserDirectory = Path.Combine(Path.GetTempPath(), "WelbeVelTradeTests" + Guid.NewGuid().ToString("N"));
        public readonly ClientAppContext Context;
        public readonly ITradeService Trade;
        public readonly StubTradeEngine Engine;

        public TradeStartFixture()
        {
            Context = AppStartup.Run(AppDomain.CurrentDomain.BaseDirectory, null, UserDirectory).ClientAppContext;
            Context.ShellViewModel = new ShellViewModel(Context);
            Trade = IoC.Get<ITradeService>("TradeService");
            Engine = (StubTradeEngine)IoC.Get<IIntegrateTradeService>("IntegrateTradeService");
        }

        public void Dispose()
        {
            Directory.Delete(UserDirectory, true);
        }
    }

    public class TradeTests : IClassFixture<TradeStartFixture>
    {
        private readonly TradeStartFixture app;
        private readonly ClientAppContext ctx;
        private readonly ITradeService trade;
        private readonly StubTradeEngine engine;

        public TradeTests(TradeStartFixture app)
        {
            this.app = app;
            ctx = app.Context;
            trade = app.Trade;
            engine = app.Engine;
            trade.CloseTradeWindow();
            ctx.MainFrameModuleService.CloseTrade();
            ctx.UserSettingInfo.IntegrateTradeUserMode = TradeShowStatusEnum.IntegrateTradeNormal;
        }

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
            ctx.SignalTools.Subscribe("ConnectStatus_Changed", o => pushed = o, "TradeTests", "open");

            Assert.True(await trade.OpenTradeWindow(ctx.windowManager));
            Assert.Equal(1, trade.GetTradeRunStatus());
            Assert.Same(engine.Context.TradeMainView, ctx.BRIVIFENTradePageView);
            Assert.Same(engine.Context.TradeAccountView, trade.GetTradeAccountView());
            var status = TradeServerStatus;
            Assert.Equal(("委托服务", ServiceTypeEnum.TradeSys, "模拟委托服务", "18100", "127.0.0.1", ConnectStatusEnum.Connected),
                (status.ServiceTitle, status.ServiceType, status.Host, status.Port, status.IpAddress.ToString(), status.ConnectStatus));
            Assert.Same(ctx.ConnectStatusDic, pushed);

            trade.CloseTradeWindow(1);
            ctx.SignalTools.UnSubscribe("ConnectStatus_Changed", "TradeTests", "open");
            Assert.Equal(1, engine.LastCloseType);
            Assert.Equal(0, trade.GetTradeRunStatus());
            Assert.Null(TradeServerStatus);
        }

        [Fact]
        public async Task SubmittingAPageOpensTheWindowShowsItInTheShellAndRunsIt()
        {
            Assert.True(await trade.SubmitTradePage(5, "SH600000"));

            Assert.Equal(2, trade.GetTradeRunStatus());
            Assert.Same(ctx.BRIVIFENTradePageView, ctx.ShellViewModel.TradePageView);
            Assert.Equal((5, "SH600000"), (engine.PageType, engine.PageData));
        }

        [Fact]
        public void FontAndThemeSignalsReachTheEngine()
        {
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

            engine.RaiseNotifi(6);
            Assert.Same(page, ctx.ShellViewModel.TradePageView);
            engine.RaiseNotifi(8);
            Assert.Null(ctx.ShellViewModel.TradePageView);
            engine.RaiseNotifi(7);
            Assert.Same(page, ctx.ShellViewModel.TradePageView);

            engine.RaiseNotifi(0);
            Assert.Null(ctx.ShellViewModel.TradePageView);
            Assert.Null(ctx.BRIVIFENTradePageView);
            Assert.Equal(0, trade.GetTradeRunStatus());
            Assert.Null(TradeServerStatus);
        }

        [Fact]
        public async Task UserModeMapsToEngineModeAndModeNoticeChangesIt()
        {
            foreach (var (userMode, mode) in new[] { (TradeShowStatusEnum.IntegrateTradeNormal, 1), (TradeShowStatusEnum.IntegrateTradeQs, 2), (TradeShowStatusEnum.IntegrateTradeBrivifen, 3) })
            {
                ctx.UserSettingInfo.IntegrateTradeUserMode = userMode;
                await trade.OpenTradeWindow(null);
                Assert.Equal(mode, trade.GetTradeMode());
            }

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
            var context = new ClientAppContext(new ConfigService(app.UserDirectory)) { UserSettingInfo = new UserSettingInfo() };
            if (moduleArgs != null)
                context.AppModuleConfigLst.Add(new AppModuleConfig { ModuleCode = "TradeDZHwt", Args = moduleArgs });
            var getInstance = IoC.GetInstance;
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
                IoC.GetInstance = getInstance;
            }
        }

        [Fact]
        public async Task WithoutAnEngineNothingTrades()
        {
            var (service, context, started) = StartTradeService("ShowEmbed", null);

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
            var (service, context, started) = StartTradeService(args, new StubTradeEngine());

            Assert.True(started);
            Assert.True(context.IsCanTrade);
            Assert.Equal((model, embed), (context.TradeShowModel, context.IsEmbedTradeMode));
            if (!embed)
                Assert.False(service.IsTrade("SH600000"));
        }
    }
}
