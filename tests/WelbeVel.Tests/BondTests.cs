using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using WelbeVel.Core;
using WelbeVel.Core.Business;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DAL.Bond;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;
using WelbeVel.Plugin.Bond.Business;
using WelbeVel.Plugin.Bond.ViewModels;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 债券插件：经程序的启动接入后的服务、按名称创建的屏幕，以及它们依据的换算规则。
    /// </summary>
    [Collection("Start")]
    public class BondTests : IDisposable
    {
        /// <summary>
        /// Shared by every test in the collection, so a test that changes the stub's settings, such
        /// as PushEvery, puts them back afterwards.
        /// </summary>
        private readonly StartFixture start;
        /// <summary>
        /// xUnit builds a new instance for each test, so the clock is saved and restored once per
        /// test.
        /// </summary>
        private readonly Func<DateTime> realClock;

        public BondTests(StartFixture start)
        {
            this.start = start;
            // Before the session opens the stand-in has no trades today, so it answers as on a trading afternoon.
            realClock = start.Stub.Market.Clock;
            // The lambda returns one fixed moment, so every call within a test sees the same
            // market time.
            start.Stub.Market.Clock = () => DalTests.Afternoon;
        }

        /// <summary>
        /// Runs after each test, so later tests and collections see the real clock again.
        /// </summary>
        public void Dispose()
        {
            start.Stub.Market.Clock = realClock;
        }

        private ClientAppContext Context => start.Context;

        /// <summary>
        /// Assert.Same checks that the container and the context hand out one and the same instance
        /// under the key "BondService".
        /// </summary>
        [Fact]
        public void StartHandsTheExportedBondServiceToTheContext()
        {
            var service = IoC.Get<IBondService>("BondService");
            Assert.IsType<BondService>(service);
            Assert.Same(service, Context.BondService);
        }

        [Theory]
        [InlineData("BondListViewModel", MarketScopeEnum.Bond_UserOwn)]
        [InlineData("ConvBondListViewModel", MarketScopeEnum.All)]
        [InlineData("ConvBondComprehensiveViewModel", MarketScopeEnum.All)]
        [InlineData("RRPListViewModel", MarketScopeEnum.深圳现券)]
        public void FactoryCreatesEachListByNameWithItsMarketScope(string name, MarketScopeEnum scope)
        {
            // The scope goes in as the single constructor argument, and the test reads it back
            // through GetStockInfo().MarketScope.
            var screen = (DGListSingleViewModelBase)ViewModelManager.CreateViewModelInstance("Bond", name, "Test", new object[] { scope });
            Assert.Equal(name, screen.GetType().Name);
            Assert.Equal(scope, screen.GetStockInfo().MarketScope);
            Assert.NotEmpty(screen.Columns);
        }

        [Fact]
        public void FactoryAndContainerCreateTheDetailPanelAndDialogsByName()
        {
            // new object[] { null } passes one null argument, not an empty argument list.
            Assert.IsAssignableFrom<IDetailInformationModuleViewModel>(
                ViewModelManager.CreateViewModelInstance("Bond", "DetailBondModuleTransactionViewModel", SHELLSIGNAL.SHELLRightChild, new object[] { null }));
            foreach (string name in new[] { "TransactionHistoryViewModel", "DeclareHistoryViewModel", "DeclarationInfoViewModel", "ClinchADealInfoViewModel" })
            {
                // Each dialog keeps its arguments in args, so the bond label must come back as the
                // first one.
                var dialog = ViewModelManager.CreateViewModelInstance("Bond", name, null, new object[] { "SH019547" });
                Assert.Equal(name, dialog.GetType().Name);
                Assert.Equal("SH019547", dialog.args[0]);
            }
        }

        [Fact]
        public void BondServiceAnswersTheListsAndPanelsFromTheServer()
        {
            var service = IoC.Get<IBondService>("BondService");
            short convTotal = 0;
            // The total arrives through the ref argument. Because the sort is descending on
            // PremiumRate, the first row's rate must be at least the second's.
            var convertibles = service.QueryConvBondList(0, 20, service.GetConvBondSortFieldId("PremiumRate"), SortTypeEnum.Descending, -1, ref convTotal);
            Assert.Equal(2, convTotal);
            Assert.True(convertibles[0].PremiumRate >= convertibles[1].PremiumRate);
            Assert.All(convertibles, c => Assert.False(string.IsNullOrEmpty(c.ZGStockLabel)));

            int total = 0;
            var shanghai = service.QueryBondList(BondMarketScopeEnum.上海现券买卖, 0, 20, BondListTypeEnum.现券买卖合集, 0, ListSortDirection.Ascending, -1, ref total);
            Assert.Equal(new[] { "SH019742", "SH163001" }, shanghai.Select(b => b.StockLabel).OrderBy(l => l));
            Assert.All(shanghai, b => Assert.True(b.Yield > 0 && b.NewPrice > 90));

            var trades = service.QueryHistoryBondVolume(0, 7, -1, -10, "SZ149567").QueryHistoryBondVolumeItems;
            Assert.NotEmpty(trades);
            Assert.All(trades, t => Assert.InRange(t.SoldPrice, 90m, 110m));
            Assert.NotEmpty(service.QueryBondLatestDeclaration(0, 7, "SH019742").BondLatestDeclarationiItems);
            Assert.NotEmpty(service.QueryBondDeclarationForms(0, 7, -1, -10, "SH019742").BondLatestDeclarationiItems);
            Assert.Empty(service.QueryHistoryBondVolume(0, 7, -1, -10, "SH999999").QueryHistoryBondVolumeItems);
            Assert.Empty(service.QueryBondLatestDeclaration(0, 7, "SH999999").BondLatestDeclarationiItems);
        }

        [Fact]
        public void CoreQuoteSubscriptionFillsTheListByKindAndStopsPushingOnCancel()
        {
            var convertibles = new List<ConvBondStockPrice>();
            // The call returns the total and fills the list through ref. The key "BondTestCb" is
            // cancelled right away, so only the first fill is checked.
            Assert.Equal(2, Context.UniversalService.SubscribeBondStockViewList(10, 0, new StockViewListCriteria { StockType = StockTypeEnum.Cb }, "BondTestCb", () => { }, ref convertibles));
            Assert.Equal(new[] { "SH110059", "SZ127010" }, convertibles.Select(p => p.StockLabel).OrderBy(l => l));
            Context.UniversalService.UnSubscribe5978("BondTestCb");

            var bonds = new List<BondStockPrice>();
            var pushed = new ManualResetEventSlim();
            // The callback sets the event on each push; pushed.Wait(8000) needs at least one push
            // within eight seconds.
            int total = Context.UniversalService.SubscribeBondStockViewList(10, 0, new StockViewListCriteria { StockType = StockTypeEnum.Bond }, "BondTest", () => pushed.Set(), ref bonds);
            Assert.Equal(3, total);
            Assert.All(bonds, p => Assert.True(p.NewPrice > 90 && p.NewPrice < 110, p.StockLabel + " " + p.NewPrice));
            Assert.True(pushed.Wait(8000));

            Context.UniversalService.UnSubscribe5978("BondTest");
            // The pause lets a push already in flight land before Reset, so the four-second wait
            // only counts pushes made after cancelling.
            Thread.Sleep(500);
            pushed.Reset();
            Assert.False(pushed.Wait(4000));
        }

        [Fact]
        public void BondListScreenShowsTheBondFieldsFrom3359AndSortsByPriceAndYield()
        {
            // Shortens the stub's push interval to one second so the screen refreshes quickly; the
            // finally block sets it back to three seconds.
            start.Stub.PushEvery = TimeSpan.FromSeconds(1);
            var screen = (BondListViewModel)ViewModelManager.CreateViewModelInstance("Bond", "BondListViewModel", "Test", new object[] { MarketScopeEnum.Bond_RMB_Trade });
            try
            {
                // Starts the screen's query. Rows arrive asynchronously, so the test polls until
                // ItemsCount reaches 3.
                screen.ViewStatusChanged(ViewStatusEnum.初始);
                Assert.True(SpinWait.SpinUntil(() => screen.ItemsCount == 3, 8000));
                var row = screen.Items.Single(r => r.StockLabel == "SH163001");
                Assert.Equal(("3.20%", "AAA", "AAA", "国家电网", "公司债", "2020/04/01", "2030/04/01"),
                    (row.CouponRate.Text, row.MainGrade, row.DebtGrade, row.IssuerName, row.BondTypeName, row.ValueDate, row.ExpiryDate));

                foreach (string column in new[] { "NewPrice", "NewYield" })
                {
                    // Strips the trailing '%' before parsing, so a yield shown as "3.20%" compares
                    // as 3.20.
                    Func<BondListItemViewModel, decimal> value = r => decimal.Parse((column == "NewPrice" ? r.NewPrice : r.NewYield).Text.TrimEnd('%'));
                    foreach (var direction in new[] { ListSortDirection.Ascending, ListSortDirection.Descending })
                    {
                        // Holds only when the rows already stand in the order that sorting their
                        // values in the requested direction would give.
                        Func<bool> sorted = () => screen.Items.Select(value).SequenceEqual(direction == ListSortDirection.Ascending
                            ? screen.Items.Select(value).OrderBy(v => v) : screen.Items.Select(value).OrderByDescending(v => v));
                        screen.Sort(column, direction);
                        Assert.True(SpinWait.SpinUntil(sorted, 3000), column + " " + direction);
                    }
                }
            }
            finally
            {
                screen.ViewClose(null);
                start.Stub.PushEvery = TimeSpan.FromSeconds(3);
            }
        }

        [Fact]
        public void BondListQueriesAgainForASortMadeWhileItsQueryRuns()
        {
            // A gate with count zero blocks every FakeBond call until released, so the first query
            // is still running when the second sort arrives.
            var bond = new FakeBond { Response = new QueryBondListResponse { BondStockList = new List<QueryBondStockItem>() }, Gate = new SemaphoreSlim(0) };
            var screen = (BondListViewModel)ViewModelManager.CreateViewModelInstance("Bond", "BondListViewModel", "Test", new object[] { MarketScopeEnum.Bond_RMB_Trade });
            var sortTypes = WithBond(bond, () =>
            {
                screen.Sort("NewPrice", ListSortDirection.Ascending);
                Assert.True(SpinWait.SpinUntil(() => bond.Requests.Count == 1, 3000));
                // Sorts again while the first query is blocked. Release(2) then lets that call and
                // one more through.
                screen.Sort("NewPrice", ListSortDirection.Descending);
                bond.Gate.Release(2);
                SpinWait.SpinUntil(() => bond.Requests.Count == 2, 3000);
                return bond.Requests.Select(r => ((QueryBondListRequest)r).SortType).ToList();
            });
            screen.ViewClose(null);
            // SortType bytes 0 then 1 mean two queries, ascending then descending: the sort made
            // during the running query is queried again afterwards, not dropped.
            Assert.Equal(new byte[] { 0, 1 }, sortTypes);
        }

        [Fact]
        public void SortFieldTablesOfCoreMatchTheServiceAndFallBackToTheDefault()
        {
            var service = Context.BondService;
            Assert.All(BondHandler.SortFieldIdDictionary, p => Assert.Equal(p.Value, service.GetBondSortFieldId(p.Key)));
            Assert.All(ConvBondHandler.SortFieldIdDictionary, p => Assert.Equal(p.Value, service.GetConvBondSortFieldId(p.Key)));
            // An unknown column yields the given default of 9. With no default given, a null name
            // yields 0.
            Assert.Equal(9, service.GetBondSortFieldId("NoSuchColumn", 9));
            Assert.Equal(0, service.GetConvBondSortFieldId(null));
        }

        [Fact]
        public void ConvBondListScalesByTheResponseDigitsAndFillsOnlyMaskedFieldsInTheCache()
        {
            var bond = new FakeBond();
            var item = new QueryConvBondStockItem { StockLabel = "SH113001", StockName = "转债一", ZGStockLabel = "SH600001", NewPrice = 123456, LastClosePrice = 120000, PremiumRate = 1234, ExpiryYield = 350 };
            // ResponseMask 0b1001 sets bits 0 and 3 only. The list also holds a null entry, and
            // the result still counts two items.
            var response = new QueryConvBondListResponse { PriceDigit = 3, IncreasePrecision = 4, TotalRowCount = 7, ResponseMask = 0b1001, BondStockList = new List<QueryConvBondStockItem> { item, null } };
            bond.Response = response;
            short total = 0;
            var first = WithBond(bond, () => Context.BondService.QueryConvBondList(0, 20, 3, SortTypeEnum.Descending, -1, ref total));

            Assert.Equal(7, total);
            Assert.Equal(2, first.Count);
            Assert.Equal(SortTypeEnum.Descending, (SortTypeEnum)((QueryConvBondListRequest)bond.Request).SortType);
            var price = first[0];
            // The display code drops the market prefix: "SH600001" becomes "600001". StockName and
            // NewPrice stay null and 0 under this mask.
            Assert.Equal("600001", price.ZGStockDisplayCode);
            Assert.Equal("113001", price.StockDisplayCode);
            Assert.Null(price.StockName);
            Assert.Equal(0m, price.NewPrice);
            Assert.Equal(StockTypeEnum.ConvBond, price.StockType);

            // The second call sets bits 5, 7, 11 and 15. The cached object is reused, and
            // ZGStockDisplayCode stays "600001" even though the item now says SH600002.
            response.ResponseMask = (1L << 5) | (1L << 7) | (1L << 11) | (1L << 15);
            item.ZGStockLabel = "SH600002";
            item.CirculateBalance = 5000000;
            WithBond(bond, () => Context.BondService.QueryConvBondList(0, 20, 0, SortTypeEnum.Ascending, -1, ref total));
            Assert.Same(price, Context.DataContext.Stock.StockPrices["SH113001"]);
            Assert.Equal("600001", price.ZGStockDisplayCode);
            // With PriceDigit 3, 123456 becomes 123.456 and 120000 becomes 120. PremiumRate 1234
            // becomes 12.34, ExpiryYield 350 becomes 0.035, and CirculateBalance 5000000 becomes
            // 50000000000.
            Assert.Equal(123.456m, price.NewPrice);
            Assert.Equal(120m, price.LastClosePrice);
            Assert.Equal(12.34m, price.PremiumRate);
            Assert.Equal(0.035m, price.ExpiryYield);
            Assert.Equal(50000000000, price.CirculateBalance);
        }

        [Fact]
        public void BondListTurnsACachedPlainPriceIntoABondPriceWithItsOwnDigits()
        {
            var bond = new FakeBond();
            // Seeds the cache with a plain StockPrice. After the query the cache must hold the
            // returned list entry instead, with the bond's own name.
            Context.DataContext.Stock.StockPrices["SZ101480"] = new StockPrice { StockLabel = "SZ101480", StockName = "旧名" };
            // Each item carries its own PriceDigit: 10150 at 2 digits gives 101.5, and 1000000 at
            // 4 digits gives 100. The mask sets bits 0 and 4.
            bond.Response = new QueryBondListResponse
            {
                IncreasePrecision = 4, TotalRowCount = 2, ResponseMask = 1 | 1 << 4,
                BondStockList = new List<QueryBondStockItem>
                {
                    new QueryBondStockItem { StockLabel = "SZ101480", StockName = "债一", PriceDigit = 2, LastClosePrice = 10000, NewPrice = 10150, Yield = 325, CouponRate = 41000 },
                    new QueryBondStockItem { StockLabel = "SH019547", StockName = "债二", PriceDigit = 4, LastClosePrice = 0, NewPrice = 1000000 }
                }
            };
            int total = 0;
            var list = WithBond(bond, () => Context.BondService.QueryBondList(new QueryBondListRequest(), ref total));

            Assert.Equal(2, total);
            Assert.Same(list[0], Context.DataContext.Stock.StockPrices["SZ101480"]);
            Assert.Equal("债一", list[0].StockName);
            Assert.Equal(101.5m, list[0].NewPrice);
            // (101.5 − 100) / 100 gives 1.5 percent. The second bond's last close of 0 gives a
            // change of 0 rather than a failure.
            Assert.Equal(1.5m, list[0].RoseRateToday);
            Assert.Equal(100m, list[1].NewPrice);
            Assert.Equal(0m, list[1].RoseRateToday);
            Assert.Equal(3.25m, list[0].Yield);
            Assert.Equal(4.1m, list[0].CouponRate);
        }

        [Fact]
        public void TradeHistoryReadsYieldAndSettlementOnlyWhenTheirBitsAreSet()
        {
            var bond = new FakeBond();
            // With PriceDigit 3, 101234 becomes 101.234 and PriceEarning 31250 becomes 3.125.
            // SoldWay 3 maps to 点击.
            var tick = new QueryHistoryBondVolumeItem { SoldWay = 3, SoldPrice = 101234, SoldVolume = 50, PriceEarning = 31250, Settlement = 1, SettlementWay = 104 };
            bond.Response = new QueryHistoryBondVolumeResponse { PriceDigit = 3, Attribute = 1, QueryHistoryBondVolumeItems = new List<QueryHistoryBondVolumeItem> { tick } };
            var result = WithBond(bond, () => Context.BondService.QueryHistoryBondVolume(0, 7, -1, -10, "SH019547"));
            var request = (QueryHistoryBondVolumeRequest)bond.Request;

            Assert.Equal("SH019547", request.StockLabel);
            Assert.Equal(-10, request.Numb);
            var item = Assert.Single(result.QueryHistoryBondVolumeItems);
            Assert.Equal(BondTradeTypeEnum.点击, item.SoldWay);
            Assert.Equal(101.234m, item.SoldPrice);
            Assert.Equal(3.125m, item.PriceEarning);
            // Attribute 1 lets the yield be read but not the settlement fields, so SettlementWay
            // 104 is read as 0.
            Assert.Equal(0, item.SettlementWay);

            // A null response must give an empty item list, not null.
            bond.Response = null;
            Assert.Empty(WithBond(bond, () => Context.BondService.QueryHistoryBondVolume(0, 7, -1, -10, "SH000000")).QueryHistoryBondVolumeItems);
        }

        [Fact]
        public void RowCellsShowPricesWithTheRowDigitsAndChangesWithSign()
        {
            // DecimalDigit 3 formats prices with three decimals. The base value 100 decides
            // RiseFall: 100 gives 0, and 99.5 gives −1.
            var row = new BondListItemViewModel { StockLabel = "SZ101480", DecimalDigit = 3 };
            row.SetStockBaseValue(100m);
            // After this the price cells show "--" and the change cell shows an empty string until
            // a value is set.
            row.SetNullValues();
            row.LastClosePrice.SetCellValue(row.StockLabel, 100m);

            Assert.Equal("100.000", row.LastClosePrice.Text);
            Assert.Equal(0, row.LastClosePrice.RiseFall);
            Assert.Equal("--", row.NewPrice.Text);
            Assert.Equal("", row.RoseRateToday.Text);
            row.NewPrice.SetCellValue(row.StockLabel, 99.5m);
            row.RoseRateToday.SetCellValue(row.StockLabel, 1.5m);
            Assert.Equal("99.500", row.NewPrice.Text);
            Assert.Equal(-1, row.NewPrice.RiseFall);
            // A positive change is shown with its sign and two decimals as a percentage.
            Assert.Equal("+1.50%", row.RoseRateToday.Text);
            row.Amount.SetCellValue(row.StockLabel, 123456789m);
            // 123456789 is shown in units of 亿 (10^8) with two decimals.
            Assert.Equal("1.23亿", row.Amount.Text);
        }

        /// <summary>
        /// Runs call while start.WithDal supplies the given bond interface to the DAL in place of
        /// the server one.
        /// </summary>
        private T WithBond<T>(IBond bond, Func<T> call) => start.WithDal(call, bond: bond);

        /// <summary>
        /// 给出预设应答并记下请求的债券接口。
        /// </summary>
        private class FakeBond : IBond
        {
            /// <summary>
            /// Returned from every call and cast to that method's response type; a different or
            /// null value yields null.
            /// </summary>
            public object Response;
            /// <summary>
            /// Holds the requests in call order; Request returns the most recent one.
            /// </summary>
            public readonly List<object> Requests = new List<object>();
            /// <summary>
            /// When null, calls return at once; when set, each call waits on it.
            /// </summary>
            public SemaphoreSlim Gate;

            public object Request => Requests.Last();

            /// <summary>
            /// Records the request before waiting on the gate, so a test can see a call that is
            /// still blocked.
            /// </summary>
            private T Answer<T>(object request) where T : class
            {
                Requests.Add(request);
                Gate?.Wait();
                return Response as T;
            }

            public QueryConvBondListResponse QueryConvBondList(QueryConvBondListRequest request, string serviceKey = "") => Answer<QueryConvBondListResponse>(request);
            public QueryConvBondResponse QueryConvBond(QueryConvBondRequest request, string serviceKey = "") => Answer<QueryConvBondResponse>(request);
            public QueryHistoryBondVolumeResponse QueryHistoryBondVolume(QueryHistoryBondVolumeRequest request, string serviceKey = "") => Answer<QueryHistoryBondVolumeResponse>(request);
            public QueryBondLatestDeclarationResponse QueryBondLatestDeclaration(QueryBondLastesRequest request, string serviceKey = "") => Answer<QueryBondLatestDeclarationResponse>(request);
            public QueryBondDeclarationFormsResponse QueryBondDeclarationForms(QueryBondDeclarationFormsRequest request, string serviceKey = "") => Answer<QueryBondDeclarationFormsResponse>(request);
            public QueryBondBidTrendResponse QueryBondBidTrendData(QueryBondBidTrendRequest request, string serviceKey = "") => Answer<QueryBondBidTrendResponse>(request);
            public QueryBondTrendResponse QueryBondTrendData(QueryBondTrendRequest request, string serviceKey = "") => Answer<QueryBondTrendResponse>(request);
            public QueryBondListResponse QueryBondList(QueryBondListRequest request, string serviceKey = "") => Answer<QueryBondListResponse>(request);
            public QueryBondResponse QueryBond(QueryConvBondRequest request, string serviceKey = "") => Answer<QueryBondResponse>(request);
        }
    }
}
