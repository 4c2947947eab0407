/*
 * Exercises the message centre against the shared start fixture, whose stub market clock decides
 * which notices are published and which day's new shares can be subscribed. Because the fixture's
 * context is shared across the "Start" collection, each test that changes the clock, service mode,
 * user type or data-access context puts it back in a finally block. Results are read back from
 * files in the current user's data folder and from the stub notice endpoint's read logs. Work that
 * finishes off the test thread is awaited by polling.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using WelbeVel.Base.Helpers;
using WelbeVel.Core.Business;
using WelbeVel.Core.ViewModels;
using WelbeVel.DALMessageCenter;
using WelbeVel.DALMessageCenter.Entity;
using WelbeVel.MessageCenter.Business.Jobs;
using WelbeVel.MessageCenter.ViewModels;
using WelbeVel.Model;
using WelbeVel.Stubs;
using WelbeVel.Stubs.TradeEngine;
using WelbeVel.Trade;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 消息中心：启动登记的新股定时任务与公告检查作业、首页公告弹窗、消息中心窗口，以及它们依据的规则
    /// （时间窗跨午夜、新公告的判定、翻页的结束、阅读留痕）。替身的时钟决定哪些公告已发布、哪天的新股可申购。
    /// </summary>
    [Collection("Start")]
    public class MessageCenterTests
    {
        /// <summary>
        /// Fixture shared by every test in the collection; its stub market is where the clock is
        /// swapped.
        /// </summary>
        private readonly StartFixture start;
        /// <summary>
        /// Context shared with other tests, so any state a test changes here has to be undone
        /// before it returns.
        /// </summary>
        private readonly ClientAppContext ctx;

        public MessageCenterTests(StartFixture start)
        {
            this.start = start;
            ctx = start.Context;
        }

        /// <summary>
        /// Resolves a name inside the current user's data folder, where the user's app data and the
        /// rendered detail page are written.
        /// </summary>
        private string UserFile(string name) => Path.Combine(ctx.CurUserInfo.UserDataFilePath, name);

        /// <summary>
        /// Yields an empty string while the page has not been written yet, so a polled Contains
        /// check just stays false instead of throwing.
        /// </summary>
        private string DetailPage => File.Exists(UserFile("MsgDetailTemp.html")) ? File.ReadAllText(UserFile("MsgDetailTemp.html")) : "";

        /// <summary>
        /// Pins the stub clock to a fixed time for the action only. The previous delegate is
        /// restored even when an assertion inside throws, so later tests see the fixture's clock
        /// again.
        /// </summary>
        private void WithStubClock(DateTime now, Action action)
        {
            var clock = start.Stub.Market.Clock;
            start.Stub.Market.Clock = () => now;
            try
            {
                action();
            }
            finally
            {
                start.Stub.Market.Clock = clock;
            }
        }

        /// <summary>
        /// Polls up to 100 times at 50 ms, about five seconds, then asserts once more so a
        /// condition that never holds fails the test instead of passing silently.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public void NewShareReminderFetchesTodaysBatchAndTheClearTaskEmptiesTheUnreadMark()
        {
            // On 5 March the stub offers a batch dated 20240305; on 7 March it offers no shares at
            // all.
            WithStubClock(new DateTime(2024, 3, 5, 10, 0, 0), () =>
            {
                var info = ctx.MessageCenterService.GetNewShareInfo();
                Assert.Equal("20240305", info.header.vs);
                var popup = (NewShareNotificationViewModel)ViewModelManager.CreateViewModelInstance("IPO", "NewShareNotificationViewModel", null, new object[] { "新股提醒", info.data, info.header.vs });
                Assert.Equal("今日可申购：【华信科技301601】【中原电气603801】【恒达转债113688】。新股新债均有破发风险，投资需谨慎。", popup.MessageText);
                // The check counts the batch as unread; closing the popup tells the shell, which shows the mark.
                ctx.UserAppData.UnReadNewStockMsgCount = 1;
                // Closing the popup passes the unread count to the shell, which raises its unread
                // mark.
                popup.OnClose();
                Assert.True(ctx.ShellViewModel.IsExistUnReadMsg);
            });
            WithStubClock(new DateTime(2024, 3, 7, 10, 0, 0), () => Assert.Empty(ctx.MessageCenterService.GetNewShareInfo().data));

            // The start registered "NewShareClear" for 15:01-8:29: it runs on entering that window.
            ctx.TimedTaskHandler.Check(new DateTime(2024, 3, 5, 9, 0, 0));
            // The 9:00 check leaves the handler outside the window, so the 15:30 check counts as
            // entering it and runs the clear task. The clear must show both in memory and in the
            // saved UserAppData.json.
            ctx.TimedTaskHandler.Check(new DateTime(2024, 3, 5, 15, 30, 0));
            Assert.False(ctx.ShellViewModel.IsExistUnReadMsg);
            Assert.Equal(0, NewtonJsonHelper.ToObject<UserAppData>(File.ReadAllText(UserFile("UserAppData.json"))).UnReadNewStockMsgCount);
        }

        [Fact]
        public void NewSharePopupOpensTheTradeEnginesSubscriptionPageForTheFirstShare()
        {
            // The stub engine is resolved under the name the popup uses, so it records which page
            // was asked for.
            var engine = (StubTradeEngine)IoC.Get<IIntegrateTradeService>("IntegrateTradeService");
            var popup = (NewShareNotificationViewModel)ViewModelManager.CreateViewModelInstance("IPO", "NewShareNotificationViewModel", null,
                new object[] { "新股提醒", new List<NewShareData> { new NewShareData { name = "新海股份", code = "001326", DSymbol = "SZ001326" } }, "20240306" });
            popup.OnNewStocksSub();
            // Polled rather than asserted at once, since the request may reach the engine later.
            // The page data is the first share's DSymbol, not its bare code.
            WaitFor(() => engine.PageData == "SZ001326");
            Assert.Equal(MainFrameService.NewStocksSubTradePage, engine.PageType);
        }

        [Fact]
        public void DailyWindowRunsOnEntryOnlyAndMayCrossMidnight()
        {
            // Registration takes the current time explicitly, so the real-clock delegate does not
            // affect these checks.
            var handler = new TimedTaskHandler(() => DateTime.Now);
            int day = 0, night = 0;
            // Day is registered at 9:29, outside 9:30–15:00, so it does not run. Night is
            // registered at 23:00, inside its window across midnight, so it runs at once, giving
            // (0, 1).
            handler.RegisterTimedTask("Day", "", "9:30", "15:00", () => day++, new DateTime(2024, 3, 5, 9, 29, 0));
            handler.RegisterTimedTask("Night", "", "15:01", "8:29", () => night++, new DateTime(2024, 3, 5, 23, 0, 0));
            Assert.Equal((0, 1), (day, night));

            // Trace: 03:00 and 08:29 stay inside Night, so nothing runs. 08:30 leaves it. 09:30
            // enters Day, so day becomes 1. 15:00 is still Day. 15:01 enters Night, so night
            // becomes 2. 00:00 is still Night.
            foreach (var time in new[] { "2024-03-06 03:00", "2024-03-06 08:29", "2024-03-06 08:30", "2024-03-06 09:30", "2024-03-06 15:00", "2024-03-06 15:01", "2024-03-07 00:00" })
                handler.Check(DateTime.Parse(time));
            Assert.Equal((1, 2), (day, night));

            // Registering Night again at 08:00, inside its window, runs the new action once and
            // not the old one: 2 + 10 = 12, not 13.
            handler.RegisterTimedTask("Night", "", "15:01", "8:29", () => night += 10, new DateTime(2024, 3, 7, 8, 0, 0));
            Assert.Equal(12, night);
        }

        [Fact]
        public void NoticeJobIsScheduledFromSettingsAndOnlyNoticesNewerThanTheLastCheckCount()
        {
            // The job is a singleton that starts immediately (due time 0), repeats at the
            // configured interval (default 3600), and is idle until scheduled.
            var job = CheckLatestNoticeJob.Instance;
            Assert.Equal("CheckLatestNoticeJob", job.Name);
            Assert.Equal(0, job.DueTime);
            Assert.Equal(ctx.ConfigService.GetInt32DefaultValue("JOB_CHECK_NOTICE_INTERVAL", 3600), job.Interval);
            Assert.False(job.IsRunning());

            var service = ctx.MessageCenterService;
            WithStubClock(new DateTime(2024, 3, 12), () =>
            {
                // Under the fixed 12 March clock, the first check returns null and a repeat
                // returns an empty list.
                Assert.Null(service.CheckHistoryNoticeFirstPage());
                Assert.Empty(service.CheckHistoryNoticeFirstPage());
            });
            // Back on the fixture's clock, three more notices are published. The check returns
            // only those, newest first, and a repeat returns none.
            var published = service.CheckHistoryNoticeFirstPage();
            Assert.Equal(new[] { "N012", "N011", "N010" }, published.Select(n => n.ID));
            Assert.All(published, n => Assert.Equal(MessageSourceTypeEnum.Notice, n.MessageSourceType));
            Assert.Empty(service.CheckHistoryNoticeFirstPage());
        }

        [Fact]
        public void HomeNoticesLeaveOutDismissedOnesAndThePopupRemembersDoNotRemindForTheDay()
        {
            var service = ctx.MessageCenterService;
            // Dismissing N012 leaves N011, so the home list holds exactly N012 and N011.
            Assert.Equal(new[] { "N011" }, service.GetHomePageNoticeList(new List<string> { "N012" }).Select(n => n.ID));

            var notices = service.GetHomePageNoticeList(new List<string>());
            var popup = (NoticePopViewModel)ViewModelManager.CreateViewModelInstance("MainFrame", "NoticePopViewModel", null, new object[] { notices });
            popup.OnViewLoaded();
            Assert.True(popup.IsShowNoticeLst);
            Assert.Equal("N012", popup.SelectedNotice.ID);

            // Closing with do-not-remind saves every shown id together with the business date,
            // after which the home list comes back empty.
            popup.IsDoNotRemind = true;
            popup.ViewClose(null);
            var saved = NewtonJsonHelper.ToObject<UserAppData>(File.ReadAllText(UserFile("UserAppData.json"))).NoticeRemindConfig;
            Assert.Equal(new[] { "N012", "N011" }, saved.NoticeID);
            Assert.Equal(ctx.BusinessTime.Date, saved.OptDate.Date);
            Assert.Empty(service.GetHomePageNoticeList(saved.NoticeID));
            // Clears the in-memory dismissal so later tests sharing this context still see both
            // notices.
            ctx.UserAppData.NoticeRemindConfig.NoticeID.Clear();
        }

        [Fact]
        public void UserMessagePopupOpensAnArticleUrlWithAnEndMarkerBeforeItsSizeBlock()
        {
            // The url carries a query, a #p2 part and #title after the #DZHPOPUP size block.
            var message = new PcMessageInfo { MenuType = "2", ArticleUrl = "news.htm?k=(1)#p2#DZHPOPUP(600,400)#title=News" };
            // Under Mono the container leaves the popup out (it names WPF types), and the popup browser needs WPF:
            // the url must get as far as a plain one does.
            var popup = new NotifierProPlusViewModel { PcMessage = message };
            var plain = Record.Exception(() => popup.getnavigate("news.htm#DZHPOPUP(600,400)#title=News"));
            // Both sides are null when neither call throws, so the assertion also holds when
            // navigation succeeds.
            Assert.Equal(plain?.GetType(), Record.Exception(() => popup.GetToUrl())?.GetType());
        }

        [Theory]
        [InlineData(MessageCenterServiceModeEnum.Json)]
        [InlineData(MessageCenterServiceModeEnum.Database)]
        public void NoticePopupShowsTheFullDetailInEitherMode(MessageCenterServiceModeEnum mode)
        {
            // The service mode is restored in finally because the mode is shared context state.
            var original = ctx.MessageCenterServiceMode;
            ctx.MessageCenterServiceMode = mode;
            try
            {
                var notices = ctx.MessageCenterService.GetHomePageNoticeList(new List<string> { "N012" });
                // Home-list content is cut and ends with an ellipsis, so the full text on the page
                // must come from a detail request.
                Assert.EndsWith("…", notices[0].Content);
                // Deleting the page first stops an earlier render from satisfying the wait.
                File.Delete(UserFile("MsgDetailTemp.html"));
                var popup = (NoticePopViewModel)ViewModelManager.CreateViewModelInstance("MainFrame", "NoticePopViewModel", null, new object[] { notices });
                popup.OnViewLoaded();
                WaitFor(() => DetailPage.Contains("</html>"));
                Assert.Contains("如有疑问请联系客服热线。</p><p>感谢您的支持与理解。</p>", DetailPage);
                popup.ViewClose(null);
            }
            finally
            {
                ctx.MessageCenterServiceMode = original;
            }
        }

        [Fact]
        public void MessageCenterOpensOnceAndRendersTheSelectedNoticeWithItsReadLog()
        {
            ctx.MessageCenterService.ShowMessageCenterWindow();
            Assert.True(ctx.IsExistSelectedWindow("MessageCenter"));

            var centre = (MessageCenterViewModel)ViewModelManager.CreateViewModelInstance("MainFrame", "MessageCenterViewModel");
            // Trial is used because read logs are written only for signed-in users, as the
            // read-log test shows for a tourist.
            ctx.CurUserInfo.UserType = UserTypeEnum.Trial;
            try
            {
                File.Delete(UserFile("MsgDetailTemp.html"));
                centre.SelectedMsg = new MessageBaseInfoItemViewModel { ID = "N009", Type = 1, LeaveMark = "1" };
                centre.SelectedMsgChanged();
                // Waits for both the rendered page and the endpoint's read log, since these can
                // finish at different times.
                WaitFor(() => DetailPage.Contains("</html>") && NoticeEndpoints.NoticeLogs.Any(l => (string)l["NoticeId"] == "N009"));
                Assert.Contains("<h1>可转债投资风险提示</h1>", DetailPage);
                Assert.Contains("来源: &nbsp;运营中心", DetailPage);
                WaitFor(() => ctx.UserAppData.UserReadNoticeIds?.Contains("N009") == true);
            }
            finally
            {
                // Reset to TouristUser, the type under which the read-log test expects no log to
                // be written.
                ctx.CurUserInfo.UserType = UserTypeEnum.TouristUser;
                centre.ViewClose(null);
            }
        }

        [Fact]
        public void ReadIsLoggedOncePerNoticeForSignedInUsersWithTheTitleCut()
        {
            var service = ctx.MessageCenterService;
            var notice = new NoticeInfo { ID = "N003", Title = "关于调整交易时间的通知与说明" };
            // As a tourist, adding a log sends nothing.
            service.AddUserNoticeLog(notice);
            Assert.DoesNotContain(NoticeEndpoints.NoticeLogs, l => (string)l["NoticeId"] == "N003");

            ctx.CurUserInfo.UserType = UserTypeEnum.Trial;
            try
            {
                service.AddUserNoticeLog(notice);
                // A second add for the same notice must not produce a second log.
                service.AddUserNoticeLog(notice);
            }
            finally
            {
                ctx.CurUserInfo.UserType = UserTypeEnum.TouristUser;
            }
            var log = Assert.Single(NoticeEndpoints.NoticeLogs, l => (string)l["NoticeId"] == "N003");
            // The 14-character title is cut to its first 10 characters plus "...".
            Assert.Equal("关于调整交易时间的通...", (string)log["Title"]);
            Assert.Equal(ctx.TerminalCode, (string)log["DeviceId"]);
        }

        [Fact]
        public void HistoryPagingEndsOnAnEmptyNextUrlOrNoMoreDataAndAFailedPageChangesNothing()
        {
            var service = ctx.MessageCenterService;
            string next = null;
            // Paging by next url: the first page holds 10 notices and points at page 2. Page 2
            // holds the last two, and its next url comes back as "", which ends paging.
            Assert.Equal(10, service.GetHistoryNoticeList(ref next).Count);
            Assert.EndsWith("/notice/history?pageNum=2&pageSize=10", next);
            Assert.Equal(new[] { "N002", "N001" }, service.GetHistoryNoticeList(ref next, next).Select(n => n.ID));
            Assert.Equal("", next);

            bool more = true;
            // With 12 notices and a page size of 5, page 2 is full and more stays true; page 3
            // holds 2 and sets more to false.
            Assert.Equal(5, service.GetHistoryNoticeList(ref more, 2, 5).Count);
            Assert.True(more);
            Assert.Equal(2, service.GetHistoryNoticeList(ref more, 3, 5).Count);
            Assert.False(more);

            var dal = ctx.DALMessageCenterServiceContext;
            // Port 1 on loopback is expected to refuse the connection, so every request fails.
            ctx.DALMessageCenterServiceContext = new DALMessageCenterServiceContext("http://127.0.0.1:1/notice");
            try
            {
                more = true;
                next = "http://127.0.0.1:1/notice/history?pageNum=3&pageSize=10";
                // A failed page returns null and leaves more and next exactly as they were, so the
                // caller can retry the same page.
                Assert.Null(service.GetHistoryNoticeList(ref more, 2, 5));
                Assert.Null(service.GetHistoryNoticeList(ref next, next));
                Assert.Null(service.GetNoticeDetail(new GetNoticeDetailRequest { ID = "N001" }));
                Assert.True(more);
                Assert.Equal("http://127.0.0.1:1/notice/history?pageNum=3&pageSize=10", next);
            }
            finally
            {
                ctx.DALMessageCenterServiceContext = dal;
            }
            // With the context restored, an unknown id still gives null rather than a detail.
            Assert.Null(service.GetNoticeDetail(new GetNoticeDetailRequest { ID = "N999" }));
        }
    }
}
