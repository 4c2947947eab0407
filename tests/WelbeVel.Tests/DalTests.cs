/*
 * Runs the data-access groups of the shared started context against the Stub's market and HTTP
 * endpoints, with one fact per group or rule. xUnit builds a new instance for each test, so the
 * constructor pins Stub.Market.Clock and Dispose puts the saved clock back even after a failed
 * assertion. The "Start" collection shares the fixture and the Stub's server-side state across
 * tests, so the watch-list tests use their own user ids and reset upload state before they rely on
 * it. Split replies go through Collect, which decodes every part inside the callback and returns
 * once a non-partial status arrives.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WelbeVel.DAL;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.DAL.BRIVIFEN.StockOptional;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Entity.Future;
using WelbeVel.DAL.Entity.StockOptional;
using WelbeVel.DAL.Entity.Universal;
using WelbeVel.Model;
using WelbeVel.Stubs;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 数据访问层（005）经程序的启动接到替身行情服务：每组接口取回按请求算出的数据并正确解码，
    /// 以及它们依据的规则——按掩码出现的字段、分包应答、订阅推送与取消、超时。替身的时钟固定在
    /// 一个交易日的下午，数据因此可重复。
    /// </summary>
    [Collection("Start")]
    public class DalTests : IDisposable
    {
        /// <summary>
        /// Fixed instant that many expected values derive from. Minute trends end at 143000,
        /// five-minute bars end at minutes 20, 25 and 30, pushed DynamicDataTime is 143000000, the
        /// last day bar falls on its date, and BaseService returns it unchanged.
        /// </summary>
        internal static readonly DateTime Afternoon = new DateTime(2026, 12, 11, 14, 30, 0);
        /// <summary>
        /// Shared across the whole collection, so anything a test changes on it outlives that test
        /// unless it is put back.
        /// </summary>
        private readonly StartFixture start;
        /// <summary>
        /// Saved so Dispose can undo the pinning. Without it, later tests in the collection would
        /// keep the fixed afternoon.
        /// </summary>
        private readonly Func<DateTime> realClock;

        public DalTests(StartFixture start)
        {
            this.start = start;
            realClock = start.Stub.Market.Clock;
            // Replaced before any call, because the Stub computes every reply from this clock at
            // request time.
            start.Stub.Market.Clock = () => Afternoon;
        }

        public void Dispose()
        {
            // Runs after each test, pass or fail, so a test that moves the clock and then fails
            // part-way still hands back the original.
            start.Stub.Market.Clock = realClock;
        }

        /// <summary>
        /// Read on every use, so every call goes through whatever context the fixture currently
        /// holds.
        /// </summary>
        private IDALServiceContext Dal => start.Context.DALServiceContext;

        [Fact]
        public void UniversalAnswersQuotesLookupsAndTheMarquee()
        {
            var u = Dal.Universal;
            // The unknown code is dropped rather than returned as an empty row, so three codes
            // give two rows in request order.
            var list = u.QueryStockSHSZLst(new QueryStockSHSZLstRequest { RequestType = 1, FieldAttn = 1, StockCodeLst = new[] { "SH600000", "SZ300750", "SH999999" } });
            Assert.Equal(RequestStatusEnum.RequestResponsed, list.RequestStatus);
            Assert.Equal(new[] { "浦发银行", "宁德时代" }, list.StockSHSZLst.Select(r => r.StockName));
            Assert.All(list.StockSHSZLst, r => Assert.True(r.NewPrice > 0 && r.VolUnit == 100 && r.Volume > 0));

            // With RequestType 0 the whole market is ranked. TotalRowCount reports all 6 stocks
            // while only RowCount = 3 come back, and SortType 2 is checked as descending by price.
            var sorted = u.QueryStockSHSZLst(new QueryStockSHSZLstRequest { RequestType = 0, SortFieldId = 1, SortType = 2, RowCount = 3 });
            Assert.Equal(6, sorted.TotalRowCount);
            Assert.Equal(sorted.StockSHSZLst.Select(r => r.NewPrice).OrderByDescending(p => p), sorted.StockSHSZLst.Select(r => r.NewPrice));

            var stat = u.QueryStockStaticData("SH601318");
            Assert.Equal("中国平安", stat.StockName);
            Assert.Equal(10800000000, stat.FloatIssued);
            // An unknown code gives null here, not an empty object.
            Assert.Null(u.QueryStockStaticData("SH999999"));

            Assert.Equal("SZ000001", u.QueryStockByKeyword(new QueryStockByKeywordRequest { Keyword = "payh", Sign = 5 }).Stocks.Single().StockLabel);
            var trend = u.QueryMinuteTrendData(new QueryMinuteTrendDataRequest { StockLabel = "SH600519" });
            Assert.Equal(211, trend.MinuteTrendDataLst.Count);
            Assert.Equal(143000, trend.MinuteTrendDataLst.Last().TrendTime);

            // The next two lines separate two cases: a code that was never renamed yields an empty
            // string, while a code the Stub does not know yields null.
            var renamed = u.QueryRenewStockLabel("SZ000024");
            Assert.Equal("SZ001979", renamed.NewStockLabel);
            Assert.Equal(new DateTime(2015, 12, 30), renamed.ListingDate);
            Assert.Equal("", u.QueryRenewStockLabel("SH600519").NewStockLabel);
            Assert.Null(u.QueryRenewStockLabel("SH999999").NewStockLabel);

            var marquee = u.GetMarquee();
            // "0" marks success. The detail call uses the same code field and answers "404" for an
            // id it cannot find.
            Assert.Equal("0", marquee.code);
            Assert.Equal(3, marquee.data.Count);
            Assert.Contains("适当性", u.GetMarqueeDetail(marquee.data[0].id).data);
            Assert.Equal("404", u.GetMarqueeDetail("nope").code);
        }

        [Fact]
        public void EventReminderKeepsTheEventTypeTheReplyNames()
        {
            var events = Dal.Universal.QueryStockEventReminder("SH600000").Datas;
            // The type numbers and their names come back as the reply carries them, in reply
            // order. An unknown code leaves Datas null rather than empty.
            Assert.Equal(new[] { 1, 2 }, events.Select(e => e.StockEventType));
            Assert.Equal(new[] { "分红", "除权除息" }, events.Select(e => e.StockEventTypeName));
            Assert.Null(Dal.Universal.QueryStockEventReminder("SH999999").Datas);
        }

        [Fact]
        public void BlockRiseAndBigOrderQuantityKeepTheirFractionAndWidth()
        {
            var u = Dal.Universal;
            var banks = u.QueryStockSHSZLst(new QueryStockSHSZLstRequest { RequestType = 1, StockCodeLst = new[] { "SH600000", "SZ000001" } }).StockSHSZLst;
            // Average daily rise of the two member stocks as a fraction, for example (10.10 -
            // 10.00) / 10.00 = 0.01. RoseRateToday must match it within 0.0001, so it is decoded
            // as a fraction and not as a percentage.
            decimal rise = banks.Average(r => (decimal)(r.NewPrice - r.LastClosePrice) / r.LastClosePrice);
            var block = u.QueryStockBelongBlock("SH600000").StockBelongBlocks.Single();
            Assert.Equal("BK0475", block.StockLabel);
            Assert.NotEqual(0m, block.RoseRateToday);
            Assert.InRange(block.RoseRateToday - rise, -0.0001m, 0.0001m);

            var big = u.RequestSingleStockTradingInformation(new RequestSingleStockTradingInformationRequest { StockLabel = "SH510050", RowCount = 1 });
            // Exceeding 32767 proves the quantity is read at full width and not cut to 16 bits.
            Assert.True(big.Quantity > short.MaxValue);
            var ticks = u.QueryTimeDivisionTransaction(new QueryTimeDivisionTransactionRequest { StockLabel = "SH510050", RowCount = 300 }).TimeDivisionTransactions;
            // Ticks carry HHMMSS time and share volume, while the big-order row carries HHMM time
            // and volume in units of 100. A tick at 143000 with 5,000,000 shares therefore matches
            // Time 1430 and Quantity 50,000.
            Assert.Equal(big.Quantity, ticks.Single(t => t.TransactionTime / 100 == big.Time).TransactionVol / 100);
        }

        [Fact]
        public void MaskBitsDecideWhichFieldsFollow()
        {
            var u = Dal.Universal;
            // Only the fields the mask covers are decoded. Volume is not covered and stays 0,
            // while the latest tick volume and the first bid and ask levels arrive. Rows keep the
            // order of the requested codes.
            var rows = u.QueryStockSHSZLst(new QueryStockSHSZLstRequest { RequestType = 1, FieldAttn = 1 << 9 | 1 << 2, StockCodeLst = new[] { "SH600519", "SZ000001" } }).StockSHSZLst;
            Assert.All(rows, r => Assert.True(r.Volume == 0 && r.NewTickVol > 0 && r.Sell1 == r.Buy1 + 1));
            Assert.Equal("SZ000001", rows[1].StockLabel);

            // Asks five minutes starting at position 238 of the previous day but gets three,
            // ending at 1500. The count is cut at the end of the day rather than padded. With
            // TrendMask 2, volume arrives while the average price stays 0.
            var minutes = u.QueryHistoryTimeSharing(new QueryHistoryTimeSharingRequest { StockLabel = "SH600000", TrendMask = (char)2, DataLocation = 238, DataNumb = 5, DateTime = "20261210" });
            Assert.Equal(new[] { 1458, 1459, 1500 }, minutes.HistoryTimeSharingDatas.Select(m => m.DateTime));
            Assert.All(minutes.HistoryTimeSharingDatas, m => Assert.True(m.Volume > 0 && m.AveragePrice == 0));
            Assert.Equal(20261210, minutes.Date);

            // Moves the clock to a day on which the Stub reports this stock suspended until the
            // following day. It is restored before the second query, and Dispose covers a failure
            // in between.
            start.Stub.Market.Clock = () => new DateTime(2024, 1, 2, 10, 0, 0);
            var suspended = u.QuerySharesAreSuspended(new QuerySharesAreSuspendedRequest { StockLabel = "SH601318", RequestMark = 0x25 });
            Assert.Equal(1, suspended.SuspensionStatus);
            Assert.Equal(20240103u, suspended.SuspendedEndTime);
            Assert.Equal("", suspended.ExtensionAbbreviation);
            Assert.Equal(0, suspended.TradingStatus);
            start.Stub.Market.Clock = () => Afternoon;
            var trading = u.QuerySharesAreSuspended(new QuerySharesAreSuspendedRequest { StockLabel = "SH601318", RequestMark = 0x27 });
            // On the pinned afternoon the same stock is trading, and the suspension end time is 0.
            Assert.Equal(new object[] { "SH601318", (byte)1, (byte)0, 0u }, new object[] { trading.StockLabel, trading.TradingStatus, trading.SuspensionStatus, trading.SuspendedEndTime });
        }

        [Fact]
        public void KLinesAndNameListsArriveInPartsAndOnlyTheLastCompletes()
        {
            var u = Dal.Universal;
            // 200 day bars come back split into two replies of 150 and 50. Only the last reply
            // carries RequestResponsed, and joined in arrival order the parts stay in ascending
            // date order.
            var parts = Collect(m => u.QueryStockKLineData(new QueryStockKLineDataRequest { StockLabel = "SH600519", KLineType = KLineTypeEnum.Day, DataCount = 200 }, 211, m),
                m => u.ConvertTcpSocketMsgToQueryStockKLineDataResponse(m, 2));
            Assert.Equal(new[] { false, true }, parts.Select(p => p.Item1 == RequestStatusEnum.RequestResponsed));
            Assert.Equal(new short[] { 150, 50 }, parts.Select(p => p.Item2.ItemCount));
            var bars = parts.SelectMany(p => p.Item2.kLines).ToList();
            Assert.Equal(bars.Select(b => b.KLineDateTime).OrderBy(d => d), bars.Select(b => b.KLineDateTime));
            Assert.Equal(Afternoon.Date, bars.Last().KLineDateTime);
            // Every decoded bar must keep low ≤ open, close ≤ high. A shifted field would break
            // this.
            Assert.All(bars, b => Assert.True(b.LowPrice <= b.OpenPrice && b.OpenPrice <= b.HighPrice && b.LowPrice <= b.ClosePrice && b.ClosePrice <= b.HighPrice));

            // EndDate at 14:30 with three five-minute bars gives bars at 14:20, 14:25 and 14:30.
            var minute = Collect(m => u.QueryStockKLineData(new QueryStockKLineDataRequest { StockLabel = "SZ000001", KLineType = KLineTypeEnum.FiveMinute, DataCount = 3, EndDate = Afternoon }, 212, m),
                m => u.ConvertTcpSocketMsgToQueryStockKLineDataResponse(m, 2)).Single().Item2.kLines;
            Assert.Equal(new[] { 20, 25, 30 }, minute.Select(b => b.KLineDateTime.Minute));

            // RowCount 10 is more than the 6 stocks the market holds. The names still arrive as
            // two packages numbered 0 and 1, which together hold each of the 6 labels.
            var names = Collect(m => u.QueryStockNameLst(new QueryStockNameRequest { SortFieldId = 3, SortType = 2, RowCount = 10 }, 213, m), u.ConvertTcpSocketMsgToQueryStockNameResponse);
            Assert.Equal(new short[] { 0, 1 }, names.Select(p => p.Item2.PackageID));
            Assert.Equal(6, names.SelectMany(p => p.Item2.StockNameLst).Select(n => n.StockLabel).Distinct().Count());
        }

        [Fact]
        public void SubscriptionPushesWithItsIdUntilCancelled()
        {
            var u = Dal.Universal;
            var pushes = new List<SubscribeStockSHSZLstResponse>();
            // Shortened so that two pushes arrive well inside the 5-second wait. The finally block
            // puts it back, because the Stub is shared.
            start.Stub.PushEvery = TimeSpan.FromSeconds(1);
            try
            {
                // Pushes arrive on another thread, so each one is decoded at once and added under
                // the lock. The trailing list names the fields the pushes should fill.
                byte? id = u.SubscribeStockSHSZLst(new SubscribeStockSHSZLstRequest { StockCode = new[] { "SH600519", "SZ000001" } }, 201, "vm",
                    o => { lock (pushes) pushes.Add(u.ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse((TcpSocketMsg)o)); }, new List<string> { "StockName", "NewPrice", "SellPrice1" });
                // The subscription id handed back is the number passed in, and the unsubscribe
                // call needs that id.
                Assert.Equal((byte)201, id);
                Assert.True(SpinWait.SpinUntil(() => { lock (pushes) return pushes.Count >= 2; }, 5000));
                Assert.True(u.UnSubscribe5978(id));
                // Gives a push already in flight time to land before the count is sampled. After
                // that, 2.5 seconds covers two push intervals with no growth allowed.
                Thread.Sleep(300);
                int count;
                lock (pushes) count = pushes.Count;
                Thread.Sleep(2500);
                lock (pushes) Assert.Equal(count, pushes.Count);
                Assert.All(pushes, p => Assert.Equal(new[] { "贵州茅台", "平安银行" }, p.SubscribeStockSHSZLst.Select(r => r.StockName)));
                // The Stub quotes the ask one unit above the latest price. This holds only if the
                // requested SellPrice1 field is really decoded.
                Assert.All(pushes[0].SubscribeStockSHSZLst, r => Assert.Equal(r.NewPrice + 1, r.SellPrice1));

                var five = new List<SubscribeStockSHSZLstResponse>();
                byte? fiveId = u.SubscribeStockSHSZLstFivePrice(new SubscribeStockSHSZLstRequest { StockCode = new[] { "SH600000", "SH601318" } }, 202, "vm",
                    o => { lock (five) five.Add(u.ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse((TcpSocketMsg)o)); });
                Assert.True(SpinWait.SpinUntil(() => { lock (five) return five.Count > 0; }, 5000));
                // Cancelled before the assertions, so a failed check does not leave this
                // subscription pushing into the shared Stub.
                u.UnSubscribe5978(fiveId);
                Assert.Equal(new[] { "SH600000", "SH601318" }, five[0].SubscribeStockSHSZLst.Select(r => r.StockLabel));
                // The five bid levels step down by one unit each, so level 5 is level 1 minus 4.
                Assert.All(five[0].SubscribeStockSHSZLst, r => Assert.True(r.BuyPrice5 + 4 == r.BuyPrice1 && r.DynamicDataTime == 143000000));
            }
            finally
            {
                start.Stub.PushEvery = TimeSpan.FromSeconds(3);
            }
        }

        [Fact]
        public void UnansweredRequestsTimeOutToNullOrATimeoutStatus()
        {
            // Port 0 lets the OS choose a free port. The connection completes, but the listener
            // never reads or replies, so every request on that session can only time out.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            try
            {
                var host = new ServiceHost { Host = "127.0.0.1", Port = ((IPEndPoint)silent.LocalEndpoint).Port.ToString() };
                // Registers the silent host under the session name "Silent". Later calls select it
                // by that name, each with a 300 ms timeout.
                Assert.Equal(ConnectStatusEnum.Connected, Dal.TcpSocketBase.InitClientSession(host, ServiceTypeEnum.STKey, "Silent", "Silent", 0, 0, null));
                var watch = System.Diagnostics.Stopwatch.StartNew();
                Assert.Null(Dal.Universal.QueryStockStaticData("SH600000", "Silent", 300));
                // The lower bound shows the call actually waited for its timeout. The upper bound
                // shows it did not hang.
                Assert.InRange(watch.ElapsedMilliseconds, 250, 3000);
                var list = Dal.Universal.QueryStockSHSZLst(new QueryStockSHSZLstRequest { RequestType = 1, StockCodeLst = new[] { "SH600000" } }, "Silent", 300);
                // Methods that return a status object report the timeout in RequestStatus and
                // leave the list null. Methods that return the entity directly give null instead.
                Assert.Equal(RequestStatusEnum.RequestTimeOut, list.RequestStatus);
                Assert.Null(list.StockSHSZLst);
            }
            finally
            {
                // Closes the named session before stopping the listener, so no registered session
                // is left pointing at a dead port.
                TcpSocketManager.Instance.CloseClientSession("Silent", null);
                silent.Stop();
            }
        }

        [Fact]
        public void FastRepliesAreNotOverwrittenBySendingStatus()
        {
            var request = new QueryShortLineSpriteRequest { Type = 0, Amount = 1, Stocks = new[] { "SH600519" } };
            // A thousand back-to-back calls make it likely that some reply lands before the
            // request's send status is stored. Each call must still return its data and not lose
            // it to that status.
            Assert.All(Enumerable.Range(0, 1000), i => Assert.NotNull(Dal.Universal.QueryShortLineSprite(request)));
        }

        [Fact]
        public void BondAnswersConvertibleAndCashBondQueries()
        {
            var b = Dal.Bond;
            // The mask sets all of the lowest 43 bits. Only two convertibles exist, and with
            // SortType 1 the list is checked as descending by price.
            var conv = b.QueryConvBondList(new QueryConvBondListRequest { RowCount = 5, SortFieldId = 3, SortType = 1, RequestMark = (1L << 43) - 1 });
            Assert.Equal(2, conv.TotalRowCount);
            Assert.Equal(conv.BondStockList.Select(r => r.NewPrice).OrderByDescending(p => p), conv.BondStockList.Select(r => r.NewPrice));
            Assert.Equal("SZ000001", b.QueryConvBond(new QueryConvBondRequest { StockLabel = "SZ127010", RequestMark = 7 }).ConvBondStock.ZGStockLabel);
            Assert.Null(b.QueryConvBond(new QueryConvBondRequest { StockLabel = "SZ999999", RequestMark = 7 }));

            var cash = b.QueryBondList(new QueryBondListRequest { MarketCode = 4, RowCount = 5, RequestMark = 0x11 });
            // Compared after sorting, so reply order does not matter here. MarketCode 4 selects
            // exactly these two bonds.
            Assert.Equal(new[] { "SH019742", "SH163001" }, cash.BondStockList.Select(r => r.StockLabel).OrderBy(s => s));
            Assert.Equal("国家电网", b.QueryBond(new QueryConvBondRequest { StockLabel = "SH163001", RequestMark = 0x40 }).BondStock.IssuerName);

            var trades = b.QueryHistoryBondVolume(new QueryHistoryBondVolumeRequest { StockLabel = "SH019742", Property = 4, Numb = 3 });
            Assert.Equal(3, trades.QueryHistoryBondVolumeItems.Count);
            // TotalCount equals the Bargain of the first item, and each trade's SoldPrice equals
            // its BorderPrice.
            Assert.Equal(trades.TotalCount, trades.QueryHistoryBondVolumeItems[0].Bargain);
            Assert.All(trades.QueryHistoryBondVolumeItems, t => Assert.Equal(t.SoldPrice, t.BorderPrice));
            Assert.NotEmpty(b.QueryBondLatestDeclaration(new QueryBondLastesRequest { Stocklabel = "SH019742", Property = 7 }).QueryBondLatestDeclarationiItems);
            Assert.Equal(2, b.QueryBondDeclarationForms(new QueryBondDeclarationFormsRequest { Stocklabel = "SZ149567", Numb = 2 }).QueryBondLatestDeclarationiItems.Count);
        }

        [Fact]
        public void BidTrendRowsCarryPriceAndYieldLikeTheMinuteTrend()
        {
            var b = Dal.Bond;
            var bid = b.QueryBondBidTrendData(new QueryBondBidTrendRequest { Stocklabel = "SH019742", StartRow = 0, Numb = 3 });
            var trend = b.QueryBondTrendData(new QueryBondTrendRequest { Stocklabel = "SH019742", StartRow = 0 });
            Assert.Equal(1, bid.Tag);
            Assert.Equal(1, trend.YieldMark);
            Assert.Equal(new[] { 93000, 93100, 93200 }, bid.QueryBondBidTrendItems.Select(r => r.TrendTime));
            // The first three bid rows must equal the first three trend rows in price, volume and
            // yield. Price is nullable on the bid side and the trend yield is cast, so the
            // anonymous types compare alike.
            Assert.Equal(trend.BondTrendDataLst.Take(3).Select(r => new { p = (decimal?)r.NewPrice, r.Volume, y = (decimal)r.Yield }),
                bid.QueryBondBidTrendItems.Select(r => new { p = r.Price, r.Volume, y = r.Yield }));
            Assert.Equal(211, trend.BondTrendDataLst.Count);
            // TrendTime is counted in seconds here. Neighbouring rows are 60 apart, except one gap
            // of 5460 seconds, which is the 91 minutes from 11:30 to 13:01.
            Assert.All(trend.BondTrendDataLst.Skip(1).Zip(trend.BondTrendDataLst, (n, p) => n.TrendTime - p.TrendTime), d => Assert.True(d == 60 || d == 90 * 60 + 60));
            // The service layer above the DAL reports this yield in the 0.5 to 10 range.
            Assert.InRange(start.Context.BondService.QueryBondTrendData("SH019742", 0).BondTrendDataLst[0].Yield, 0.5m, 10m);

            // StartRow 200 of the same 211-row day leaves 11 rows. For a convertible, YieldMark is
            // 2 and each row has yield 0.
            var conv = b.QueryBondTrendData(new QueryBondTrendRequest { Stocklabel = "SH110059", StartRow = 200 });
            Assert.Equal(2, conv.YieldMark);
            Assert.Equal(11, conv.BondTrendDataLst.Count);
            Assert.All(conv.BondTrendDataLst, r => Assert.True(r.Yield == 0 && r.NewPrice > 100000));
            Assert.Equal(2, b.QueryBondBidTrendData(new QueryBondBidTrendRequest { Stocklabel = "SH110059", Numb = 2 }).QueryBondBidTrendItems.Count(r => r.Price > 100000 && r.Yield == 0));
        }

        [Fact]
        public void OptionAnswersExpiriesChainsAndTheTBoard()
        {
            var o = Dal.Option;
            var expiries = o.OptionExpirationDate("SH510050").ExpirationDateItems.Select(e => e.ExerciseDate).ToList();
            Assert.Equal(2, expiries.Count);
            Assert.True(expiries[0] < expiries[1]);
            // An unknown underlying gives an empty expiry list, whereas the merged-information
            // call below gives null.
            Assert.Empty(o.OptionExpirationDate("SH999999").ExpirationDateItems);

            // ContractType 1 keeps only contracts with RightType 1, 8 in total. Each row carries
            // its digit count and turnover unit.
            var calls = o.QueryOptionListDate(new QueryOptionListResquest { RequestType = 1, RequestMark = 1 << 25 | 1 << 20 | 1, StockLabel = "SH510050", ContractType = 1, Numb = 20 });
            Assert.Equal(8, calls.TotalRowCount);
            Assert.All(calls.QueryOptionListItems, r => Assert.True(r.RightType == 1 && r.ExerciseDigit == 4 && r.TurnoverUnit == 10000));
            var board = o.QuertOptionMergeList(new QueryOptionMergeListRequest { StockLabel = "SH510050", Date = expiries[0], RequestMark = 1 << 20 | 2, SortType = ListSortDirection.Ascending, Numb = 10 });
            // The board lists strikes in ascending order. The information call for the other
            // expiry reports them at one tenth of these numbers.
            Assert.Equal(new[] { 26000, 27000, 28000, 29000 }, board.OptionMergeListItems.Select(r => r.ExercisePrice));
            // Each row pairs contracts whose names differ by a single character, so both sides
            // belong to the same strike.
            Assert.All(board.OptionMergeListItems, r => Assert.Equal(r.BuyStockName.Replace("购", "沽"), r.SellStockName));
            var info = o.QuertOptionMergeInformation("SH510050", expiries[1]);
            Assert.Equal(new[] { 2600, 2700, 2800, 2900 }, info.OptionInformationItems.Select(r => r.ExercisePrice));
            Assert.Null(o.QuertOptionMergeInformation("SH999999", 0));
        }

        [Fact]
        public void FundAndFutureAnswerTheirLists()
        {
            var fund = Dal.Fund.QueryFundFOFList(new QueryFundFOFRequest { SortFieldId = 3, SortType = 2, RowCount = 5 }).FundFOFLst.Single();
            Assert.Equal(new[] { "SH510050", "SH000001" }, new[] { fund.FundLabel, fund.FollowIndex });
            Assert.InRange(fund.NewPrice, 2m, 4m);
            Assert.Equal(new[] { "上期所", "中金所" }, Dal.Future.GetClassification().ClassificationItems.Select(c => c.ClassName));
            // ListRange 1 looks contracts up by label, and the unknown label is dropped.
            // FieldAttribute 0x48 makes the variety name and the main-contract flag arrive.
            var picked = Dal.Future.GetFutureListData(new QueryFutureListRequest { ListRange = 1, FieldAttribute = 0x48, StockLabels = new[] { "SQCU2806", "XX" } });
            Assert.Equal(new[] { ("SQCU2806", "铜", (byte)1) }, picked.QueryFutureListItems.Select(f => (f.StockLabel, f.VarietyName, f.FuturesMainLabel)));
            // ListRange 2 lists contracts by the FutureLabel prefix and returns two of them, each
            // with its current open interest above the previous one.
            var copper = Dal.Future.GetFutureListData(new QueryFutureListRequest { ListRange = 2, FieldAttribute = 1, FutureLabel = "S", RequestNumber = 5 });
            Assert.Equal(2, copper.QueryFutureListItems.Count);
            Assert.All(copper.QueryFutureListItems, f => Assert.True(f.BuyInvertory > f.BuyLastInvertory));
        }

        [Fact]
        public void DefaultWatchListKeepsGroupsPerUserOnTheServer()
        {
            var w = Dal.StockOptional;
            // The default watch-list service keeps groups on the server side, so state persists
            // across tests and each user id is unique to one test.
            Assert.IsType<StockOptionalService>(w);
            var created = w.CreateUserStockOptionalGroup("dal-ann", "科技", "qs");
            Assert.Equal(0, created.errCode);
            // Creating a second group with the same name for the same user is refused with errCode
            // 1.
            Assert.Equal(1, w.CreateUserStockOptionalGroup("dal-ann", "科技", "qs").errCode);
            long id = long.Parse(created.grpID);
            w.AddStockOptionalStks("dal-ann", new List<long> { id }, new List<string> { "SH688981", "SZ300750" }, "qs");
            // Pinning moves the stock to the head of the group, ahead of the one added first.
            w.SetTopStockOptional("dal-ann", id, new List<string> { "SZ300750" }, 1, "qs");
            Assert.Equal(new[] { "SZ300750", "SH688981" }, w.QueryStockOptionalStks("dal-ann", id, "qs").grpStksInfo.Select(s => s.code));
            Assert.Equal(new[] { "SZ300750" }, w.RemoveStockOptionalStks("dal-ann", new List<long> { id }, new List<string> { "SH688981" }, "qs").grpsInfo.Single().Stocks);
            // The user holds one group beyond the created one, while a user who created none holds
            // exactly one.
            Assert.Equal(2, w.QueryUserStockOptionalGroups("dal-ann", "qs").grpsInfo.Count);
            Assert.Single(w.QueryUserStockOptionalGroups("dal-bob", "qs").grpsInfo);
            Assert.Equal(0, w.DeleteUserStockOptionalGroup("dal-ann", id, "qs").errCode);
            // The first delete succeeds. The second finds nothing and names the reason in errMsg.
            Assert.Equal("no such group", w.DeleteUserStockOptionalGroup("dal-ann", id, "qs").errMsg);
        }

        [Fact]
        public void TraderWatchListSyncsGroupsAndSendsTheSortListWhenItChanges()
        {
            // Built directly, not taken from the context, so it starts with its own local state.
            var w = new StockOptTraderService();
            int maxGroups = 0, maxStocks = 0;
            w.InitUserStockOptionalGroups("dal-cat", UserTypeEnum.UnActivate, "", ref maxGroups, ref maxStocks, "qs");
            // Signing in again starts from the local system group alone, listed once.
            w.InitUserStockOptionalGroups("dal-cat", UserTypeEnum.UnActivate, "", ref maxGroups, ref maxStocks, "qs");
            Assert.Equal(new long[] { 0 }, w.QueryUserStockOptionalGroups("dal-cat", "qs").grpsInfo.Select(g => g.id));
            // Download fills both limits from the server settings, the same 20 that the settings
            // file checked below contains.
            Assert.True(w.DownloadOptGrpStocks("dal-cat", UserTypeEnum.UnActivate, ref maxGroups, ref maxStocks, "qs"));
            Assert.Equal((20, 200), (maxGroups, maxStocks));
            Assert.Equal(new[] { "SH600000", "SH600519", "SZ000001" }, w.QuerySysOptGrpStocks());
            long id = long.Parse(w.CreateUserStockOptionalGroup("dal-cat", "新组", "qs").grpID);
            Assert.Equal(0, w.AddStockOptionalStks("dal-cat", new List<long> { id }, new List<string> { "SH688981", "SZ300750" }, "qs").errCode);
            Assert.Equal(new[] { "SH688981", "SZ300750" }, w.QueryStockOptionalStks("dal-cat", id, "qs").grpStksInfo.Select(s => s.code));
            Assert.Equal(0, w.CreateUserStockOptionalGroupWithStocks("dal-cat", "带股", new List<string> { "SH600519" }, "qs").errCode);
            // Only the sum is asserted, so the check holds however the stock's memberships split
            // across the system group and the user's groups.
            Assert.Equal(3, w.QueryStockOptionalGroupsByStockLabel("SH600519").Count + w.QueryStockOptionalGroupsByStockLabel("SZ300750").Count);
            // An unknown group id yields errCode 1.
            Assert.Equal(1, w.DeleteUserStockOptionalGroup("dal-cat", 424242, "qs").errCode);

            // Clears the remembered checksum so that the first sort-list upload is sent, whatever
            // earlier tests uploaded.
            w.ClearStkOptLstUploadedCrc();
            var first = w.QueryStockOptionalSortValue(new QueryStockOptionalSortValueRequest { SortFieldId = 3, StockCodeLst = new[] { "SH600000", "SZ000001" } });
            var second = w.QueryStockOptionalSortValue(new QueryStockOptionalSortValueRequest { SortFieldId = 3, StockCodeLst = new[] { "SH600519", "SH999999" } });
            var again = w.QueryStockOptionalSortValue(new QueryStockOptionalSortValueRequest { SortFieldId = 3, StockCodeLst = new[] { "SH600519", "SH999999" } });
            Assert.Equal(new[] { "SH600000", "SZ000001" }, first.Values.Select(v => v.StockLabel));
            Assert.Equal(new[] { "SH600519", "SH999999" }, second.Values.Select(v => v.StockLabel));
            // An unknown stock keeps its place in the reply with a null value.
            Assert.Null(second.Values[1].Value);
            // A changed list produces a new Crc. Asking again with the same list gives the same
            // values.
            Assert.NotEqual(first.Crc, second.Crc);
            Assert.Equal(second.Values.Select(v => v.Value), again.Values.Select(v => v.Value));
        }

        [Fact]
        public void BaseAnswersTimeFilesAndTheEncryptedLoginLog()
        {
            var b = Dal.BaseService;
            Assert.Equal(Afternoon, b.GetServiceBusinessDateTime());
            var file = b.DownloadMarketDataFile(new DownloadMarketDataFileRequest { filename = "settings.json" });
            Assert.Contains("\"maxGroups\":20", file.FileContent);
            // FileLength counts UTF-8 bytes, not characters, so the check holds for multibyte
            // content too.
            Assert.Equal(file.FileLength, System.Text.Encoding.UTF8.GetByteCount(file.FileContent));
            Assert.Null(b.DownloadMarketDataFile(new DownloadMarketDataFileRequest { filename = "nope.json" }));

            string url = "http://127.0.0.1:" + start.Stub.HttpPort + "/log/login";
            var log = new UploadUserEveryDayFirstLoginLogBRIVIFENRequest { accountNo = "dal-13800000000", deviceNo = "d1", merchantNo = "m1", platform = "PC", product = "p", requestTime = "2026-12-11 09:00:00", versionNo = "1.0" };
            // An empty string is what a successful upload returns.
            Assert.Equal("", b.UploadUserEveryDayFirstLoginLogBRIVIFEN(url, log, 5000));
            // A record missing most fields is sent, but the endpoint does not store it, as the
            // check below shows.
            b.UploadUserEveryDayFirstLoginLogBRIVIFEN(url, new UploadUserEveryDayFirstLoginLogBRIVIFENRequest { accountNo = "dal-incomplete" }, 5000);
            // The HTTP handler adds to this list on its own thread, so it is read under the same
            // lock.
            lock (InfoEndpoints.LoginLogs)
            {
                Assert.Equal("d1", InfoEndpoints.LoginLogs.Single(l => (string)l["accountNo"] == "dal-13800000000")["deviceNo"]);
                Assert.DoesNotContain(InfoEndpoints.LoginLogs, l => (string)l["accountNo"] == "dal-incomplete");
            }
        }

        [Fact]
        public void InformationServesNewsListsDetailAndWatchListNews()
        {
            var info = Dal.Information;
            int total = 0;
            // Cursor "0" starts at the newest item, and total reports all 5 items. Passing an id
            // as the cursor returns only the items older than it.
            var firstPage = info.GetMarketInformationDALLst(ref total, 1, "0");
            Assert.Equal(5, total);
            Assert.Equal(new[] { "1008", "1006", "1003", "1002", "1001" }, firstPage.Select(n => n.Id));
            Assert.Equal(new[] { "1003", "1002", "1001" }, info.GetMarketInformationDALLst(ref total, 1, "1006").Select(n => n.Id));
            bool more = true;
            // Stock news for one code fits on this page, so more comes back false.
            Assert.Equal(new[] { "1008", "1001" }, info.GetStockInformationDALLst(ref more, 1, "SH600000", StockTypeEnum.All, "SH", 1).Select(n => n.Id));
            Assert.False(more);
            Assert.Equal(new[] { "1005" }, info.GetStockInformationDALLst(ref more, 2, "SZ000001", StockTypeEnum.All, "SZ", 1).Select(n => n.Id));
            Assert.Contains("现金管理类", info.GetInformationJsonDALDetail(firstPage[0].Url).Content);
            // Changing the id in the detail URL to one that does not exist gives null.
            Assert.Null(info.GetInformationJsonDALDetail(firstPage[0].Url.Replace("id=1008", "id=9")));
            int count = 0;
            // Two matching items across the watch list, but only one per page, so count is 2 and
            // more is true.
            var news = info.QueryOptionalInformations("1", "SH600000,SZ000001", ref more, ref count, 1, 1);
            Assert.Equal((2, true, "1008"), (count, more, news.Single().Id));
        }

        /// <summary>发出一个分包请求，收齐到最后一包，逐包解码（解码须在回调中做：各包共用一个消息对象）。</summary>
        private static List<Tuple<RequestStatusEnum, T>> Collect<T>(Action<Action<object>> send, Func<TcpSocketMsg, T> decode)
        {
            // The callback is the only writer, and it stops adding once the wait is over.
            var parts = new List<Tuple<RequestStatusEnum, T>>();
            var done = new ManualResetEventSlim();
            send(o =>
            {
                var m = (TcpSocketMsg)o;
                parts.Add(Tuple.Create(m.RequestStatus, decode(m)));
                // Any status other than a partial reply ends collection, including a timeout,
                // whose part is still recorded.
                if (m.RequestStatus != RequestStatusEnum.RequestPartResponsed)
                    done.Set();
            });
            // Five seconds bounds a lost final part, so the test fails instead of hanging.
            Assert.True(done.Wait(5000));
            return parts;
        }
    }
}
