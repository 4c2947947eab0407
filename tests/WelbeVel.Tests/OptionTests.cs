using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using Caliburn.Micro;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Core.Business;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Option;
using WelbeVel.Model;
using WelbeVel.Plugin.Option.Business;
using WelbeVel.Plugin.Option.ViewModels;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 期权插件：经程序的启动接入的期权服务（3203、3334、3335、3336）、按名称打开的期权列表与T型报价（对替身行情服务），
    /// 以及它们依据的掩码、价格小数位、未成交合约涨跌与排序规则（数据访问层的期权接口换成给定应答）。
    /// </summary>
    [Collection("Start")]
    public class OptionTests
    {
        private const string Under = "SH510050";

        private readonly StartFixture start;

        public OptionTests(StartFixture start)
        {
            this.start = start;
        }

        /// <summary>
        /// All 32 mask bits set, so every field of a response is read.
        /// </summary>
        private const long AllFields = uint.MaxValue;

        private IOptionService Service => start.Context.OptionService;

        [Fact]
        public void StartHandsTheExportedOptionServiceToTheContext()
        {
            Assert.IsType<OptionService>(Service);
            // The context holds the very instance that IoC resolves under the export name.
            Assert.Same(IoC.Get<IOptionService>("OptionService"), Service);
        }

        [Fact]
        public void StandInServesTwoExpiriesOfTheUnderlyingAndNoneOfAnUnknownOne()
        {
            var dates = Service.OptionExpirationDate(Under).Select(d => d.ExerciseDate).ToList();
            Assert.Equal(2, dates.Count);
            // Expiries come back in ascending order, which later tests rely on when they pick
            // index 0 or 1.
            Assert.True(dates[0] < dates[1]);
            Assert.Empty(Service.OptionExpirationDate("SH999999"));
        }

        [Fact]
        public void StandInListsTheUnderlyingsContractsInTheAskedOrderAndTheSingleOptionIsTheCachedOne()
        {
            int total = 0;
            // Sort field 3 is what the T-board sends for NewPrice in the sort test below, and the
            // result is checked against NewPrice order; page size 50 exceeds the 16 contracts, so
            // one page holds them all.
            var down = Service.QueryOptionList(1, AllFields, null, Under, 0, 0, 3, ListSortDirection.Descending, 0, 0, 0, 50, ref total);
            Assert.Equal((16, 16), (total, down.Count));
            Assert.Equal(down.Select(p => p.NewPrice).OrderByDescending(p => p), down.Select(p => p.NewPrice));
            Assert.All(down, p => Assert.Equal(p.StockLabel.Substring(2), p.StockDisplayCode));
            // A 1 in the tenth argument keeps only calls (RightType 1), halving 16 contracts to 8,
            // and the order follows the ascending direction.
            var calls = Service.QueryOptionList(1, AllFields, null, Under, 0, 0, 3, ListSortDirection.Ascending, 0, 1, 0, 50, ref total);
            Assert.Equal(8, calls.Count);
            Assert.Equal(calls.Select(p => p.NewPrice).OrderBy(p => p), calls.Select(p => p.NewPrice));
            Assert.All(calls, p => Assert.Equal((byte)1, p.RightType));
            // QueryOptionInformation returns the same object built for the list row, so prices are
            // cached by label.
            Assert.Same(down[0], Service.QueryOptionInformation(AllFields, down[0].StockLabel));

            // An unknown underlying gives an empty list and sets total back to 0, although it held
            // 16 from the previous call.
            Assert.Empty(Service.QueryOptionList(1, AllFields, null, "SH999999", 0, 0, 0, ListSortDirection.Ascending, 0, 0, 0, 50, ref total));
            Assert.Equal(0, total);
        }

        [Fact]
        public void StandInBoardPairsTheCallAndPutOfEachStrikeOfOneExpiry()
        {
            // Index 1 is the later expiry.
            int date = Service.OptionExpirationDate(Under)[1].ExerciseDate, total = 0;
            var up = Service.QuertOptionMergeList(Under, date, AllFields, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total);
            Assert.Equal(new[] { 2.6m, 2.7m, 2.8m, 2.9m }, up.OptionExercises.Select(e => e.ExercisePrice));
            for (int i = 0; i < 4; i++)
            {
                // The date is yyyymmdd, so date / 100 % 100 gives the month and names read like
                // 50ETF购<month>月2600 and 50ETF沽<month>月2600.
                string contract = date / 100 % 100 + "月" + (2600 + i * 100);
                Assert.Equal(("50ETF购" + contract, "50ETF沽" + contract), (up.BuyOptionStockPrices[i].StockName, up.SellOptionStockPrices[i].StockName));
                // Board strikes are scaled to decimals on both the call and the put of each row.
                Assert.Equal((2.6m + i / 10m, 2.6m + i / 10m), (up.BuyOptionStockPrices[i].ExercisePrice, up.SellOptionStockPrices[i].ExercisePrice));
            }
            var down = Service.QuertOptionMergeList(Under, date, AllFields, 0, 0, ListSortDirection.Descending, 0, 0, 50, ref total);
            Assert.Equal(new[] { 2.9m, 2.8m, 2.7m, 2.6m }, down.OptionExercises.Select(e => e.ExercisePrice));
            // total counts strike rows, four, not the eight contracts.
            Assert.Equal(4, total);
            // An unknown underlying gives a result whose put list is empty, not null.
            Assert.Empty(Service.QuertOptionMergeList("SH999999", 0, AllFields, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total).SellOptionStockPrices);
        }

        [Fact]
        public void StandInGivesPerStrikeInformationWithTheUnderlyingPriceScaledAndTheFiguresRaw()
        {
            int date = Service.OptionExpirationDate(Under)[0].ExerciseDate;
            var info = Service.QuertOptionMergeInformation(Under, date);
            // The underlying keeps its own price digit 3, unlike the 4 of the contracts.
            Assert.Equal((Under, "上证50ETF", (byte)3), (info.StockLabel, info.StockName, info.PriceDigit));
            Assert.InRange(info.NewPrice, 1m, 10m);
            // Strikes in the information items stay raw (2600), while the merge list scales the
            // same strikes to 2.6.
            Assert.Equal(new[] { 2600, 2700, 2800, 2900 }, info.OptionInfoItems.Select(i => i.ExercisePrice));
            Assert.All(info.OptionInfoItems, i => Assert.True(i.BuyVolume > 0 && i.SellPosition > 0));
            // An unknown underlying gives null here, where the list queries give empty results.
            Assert.Null(Service.QuertOptionMergeInformation("SH999999", date));
        }

        [Fact]
        public void ShellOpensTheOptionListByNameAndItRequeriesForTheChosenContractType()
        {
            var screen = Open<OptionListViewModel>();
            Assert.Equal((16, 16), (screen.ItemsCount, screen.Items.Count));
            // Rows are numbered from 1.
            Assert.Equal(Enumerable.Range(1, 16), screen.Items.Select(r => r.Row));
            // Setting ContractType to 2 starts a requery in the background, so the test polls
            // until only the 8 puts remain.
            screen.ContractType = 2;
            Assert.True(SpinWait.SpinUntil(() => screen.Items.Count == 8 && screen.Items.ToList().All(r => r.StockName.Contains("沽")), 5000));
            // Contract prices show four decimals, the contracts' price digit.
            Assert.Equal(4, screen.Items[0].BuyPrice.Text.Split('.')[1].Length);
            screen.ViewClose(null);
        }

        [Fact]
        public void ShellOpensTheTBoardOnTheNearestExpiryAndChangesExpiry()
        {
            var screen = Open<TtypeQuotationSetViewModel>();
            Assert.Equal(screen.ExpirationDates[0], screen.Date);
            Assert.StartsWith("上证50ETF（SH510050）  最新 ", screen.Heading);
            // Strikes are shown with four decimals on the board.
            Assert.Equal(new[] { "2.6000", "2.7000", "2.8000", "2.9000" }, screen.ExerciseItems.Select(r => r.ExercisePrice.Text));
            Assert.All(screen.BuyItems, r => Assert.Contains("购", r.StockName));
            Assert.All(screen.SellItems, r => Assert.Contains("沽", r.StockName));
            string first = screen.BuyItems[0].StockLabel;
            // Changing Date requeries in the background; a changed first call label shows that the
            // new expiry's rows arrived.
            screen.Date = screen.ExpirationDates[1];
            Assert.True(SpinWait.SpinUntil(() => screen.BuyItems[0].StockLabel != first, 5000));
            Assert.Equal(4, screen.SellItems.Count);

            var row = screen.BuyItems[0];
            Func<StockPrice> quote = () => start.Context.DataContext.Stock.StockPrices[row.StockLabel];
            // The row's volume ratio and amplitude must come to equal the quote in the data
            // context, formatted with two decimals and a percent sign for amplitude, and the inner
            // and outer volumes must leave their -- placeholder.
            Assert.True(SpinWait.SpinUntil(() => row.VolPercentage.Text == quote().VolPercentage.ToString("0.00") && row.Amplitude.Text == quote().Amplitude.ToString("0.00") + "%"
                && row.InnerVol.Text != "--" && row.TheOuter.Text != "--", 8000));
            screen.ViewClose(null);
        }

        [Fact]
        public void TBoardSortsTheSideWhoseColumnWasClickedAndHeadsWithTheUnderlying()
        {
            // One expiry and two strike rows at raw 25000 and 26000 with digit 4; Information
            // gives the underlying a newest price 2750 and a last close 2500 at digit 3.
            var fake = new FakeOption(new QueryExpirationDateResponse { ExpirationDateItems = new List<ExpirationDateItem> { new ExpirationDateItem { ExerciseDate = 20261223 } } },
                MergeResponse(Row(25000, "SH10000301", "SH10000302"), Row(26000, "SH10000303", "SH10000304")), Information());
            var screen = fake.Run(start, () =>
            {
                var vm = Open<TtypeQuotationSetViewModel>();
                // Sort's third argument becomes SortOptionType; each Sort sends a new merge-list
                // request, so the test waits for the count to reach 2, the first being the opening
                // load.
                vm.Sort("NewPrice", ListSortDirection.Descending, 1);
                Assert.True(SpinWait.SpinUntil(() => fake.Requests.OfType<QueryOptionMergeListRequest>().Count() == 2, 5000));
                // Sorting RoseToday ascending with 0 is expected to send field 0, ascending, type
                // 0, the same as the opening load.
                vm.Sort("RoseToday", ListSortDirection.Ascending, 0);
                Assert.True(SpinWait.SpinUntil(() => fake.Requests.OfType<QueryOptionMergeListRequest>().Count() == 3, 5000));
                return vm;
            });

            // Requests is read after Run has restored the real DAL; the fake still holds what it
            // recorded.
            var requests = fake.Requests.OfType<QueryOptionMergeListRequest>().Select(r => (r.Date, r.SortFieldId, r.SortType, r.SortOptionType)).ToList();
            Assert.Equal((20261223, (byte)0, ListSortDirection.Ascending, (byte)0), requests[0]);
            Assert.Equal((20261223, (byte)3, ListSortDirection.Descending, (byte)1), requests[1]);
            Assert.Equal((20261223, (byte)0, ListSortDirection.Ascending, (byte)0), requests[2]);
            Assert.True(SpinWait.SpinUntil(() => screen.Heading.StartsWith("上证50ETF"), 5000));
            // 2750 at digit 3 shows as 2.750, and (2750 - 2500) / 2500 is 10%, shown with a sign
            // and two decimals.
            Assert.Equal("上证50ETF（SH510050）  最新 2.750  涨幅 +10.00%", screen.Heading);
            // SellNewPrice 450 at digit 4 shows as 0.0450 for both put rows.
            Assert.Equal(new[] { "0.0450", "0.0450" }, screen.SellItems.Select(r => r.NewPrice.Text));
            screen.ViewClose(null);
        }

        [Fact]
        public void OnlyFieldsWhoseMaskBitIsSetAreReadAndPricesUseTheDefaultDigitsWithoutTheirBit()
        {
            // ToOptionStockPrice takes the mask as the 32-character binary string from Mask; with
            // all bits set it reads every field of the Call item.
            var price = Service.ToOptionStockPrice(Mask(AllFields), Call("SH10000401"));
            // The update changes the new price, volatility and settlement, but the next call sets
            // only bit 1.
            var update = Call("SH10000401", 2500);
            update.Volatility = 999;
            update.LastSettlementPrice = 1;

            // The same label gives back the same object, updated in place.
            Assert.Same(price, Service.ToOptionStockPrice(Mask(1L << 1), update));
            // Only the new price 2500 is read, and without the digit bit it is scaled by the
            // default two digits to 25, although PriceDigit still holds 4 from the first call.
            Assert.Equal(25m, price.NewPrice);
            // Volatility 2150 at two digits and settlement 2000 at four digits keep their first
            // values, because their bits were not set.
            Assert.Equal((21.5m, 0.2m, 4), (price.Volatility, price.LastSettlementPrice, (int)price.PriceDigit));
            // RoseToday is the new price minus the last settlement: 25 - 0.2 = 24.8.
            Assert.Equal(24.8m, price.RoseToday);

            // With bits 0, 1, 6 and 31 the four price digits apply again: 2500 gives 0.25,
            // settlement 1 gives 0.0001 and volatility 999 at two digits gives 9.99.
            Service.ToOptionStockPrice(Mask(1L | 1L << 1 | 1L << 6 | 1L << 31), update);
            Assert.Equal((0.25m, 0.0001m, 9.99m), (price.NewPrice, price.LastSettlementPrice, price.Volatility));
        }

        [Fact]
        public void AnUntradedContractHasNoRiseRateInTheListAsOnTheBoard()
        {
            int total = 0;
            // The put has newest price 0 and settlement 500; only a list response is preset, so
            // other queries would get null.
            var listed = new FakeOption(ListResponse(AllFields, Put("SH10000502", 0))).Run(start, () => Service.QueryOptionList(1, AllFields, null, Under, 0, 0, 0, ListSortDirection.Ascending, 0, 0, 0, 50, ref total)).Single();
            var row = Row(25000, "SH10000601", "SH10000602");
            // A zero SellNewPrice makes the board's put untraded too.
            row.SellNewPrice = 0;
            var boarded = new FakeOption(MergeResponse(row)).Run(start, () => Service.QuertOptionMergeList(Under, 0, AllFields, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total)).SellOptionStockPrices.Single();

            // The last close comes from settlement 500 at digit 4, 0.05; an untraded contract's
            // rise rate is 0 instead of (0 - 0.05) / 0.05, a fall of 100%.
            Assert.Equal((0m, 0.05m), (listed.NewPrice, listed.LastClosePrice));
            Assert.Equal(0m, listed.RoseRateToday);
            Assert.Equal(0m, boarded.RoseRateToday);
        }

        private static T Open<T>() where T : DGListSingleViewModelBase
        {
            // The view model is created by plugin and class name with the underlying label as its
            // one argument.
            var screen = (T)ViewModelManager.CreateViewModelInstance("Option", typeof(T).Name, "Test", new object[] { Under });
            // Moving the view to its initial status starts its first query; the helper then waits
            // up to 5 s for rows or the no-data state.
            screen.ViewStatusChanged(ViewStatusEnum.初始);
            Assert.True(SpinWait.SpinUntil(() => screen.ItemsCount > 0 || screen.IsShowNoData, 5000));
            return screen;
        }

        /// <summary>
        /// Bit 0 is the last character: Mask(2) is 30 zeros followed by 10.
        /// </summary>
        private static string Mask(long mask) => Convert.ToString(mask, 2).PadLeft(32, '0');

        /// <summary>
        /// TotalRowCount is 9 whenever items are given, so it need not match the item count.
        /// </summary>
        private static QueryOptionListResponse ListResponse(long mask, params QueryOptionListItem[] items)
            => new QueryOptionListResponse { ResponseMask = mask, TotalRowCount = items.Length == 0 ? 0 : 9, QueryOptionListItems = items.ToList() };

        /// <summary>
        /// Raw integers at four price digits: new 2100, settlement 2000, strike 25000, and
        /// volatility 2150 at two digits.
        /// </summary>
        private static QueryOptionListItem Call(string label, int newPrice = 2100)
            => new QueryOptionListItem { StockLabel = label, StockName = "50ETF购12月2500", PriceDigit = 4, StockType = 8, LastClosePrice = 1900, NewPrice = newPrice, LastSettlementPrice = 2000,
                Volume = 150, Inventory = 300, ExercisePrice = 25000, ExerciseDigit = 4, Volatility = 2150, VolatilityDigit = 2, BugPrice = 2090, SellPrice = 2110 };

        private static QueryOptionListItem Put(string label, int newPrice)
            => new QueryOptionListItem { StockLabel = label, StockName = "50ETF沽12月2500", PriceDigit = 4, StockType = 8, NewPrice = newPrice, LastSettlementPrice = 500, ExercisePrice = 25000, ExerciseDigit = 4 };

        private static QueryOptionMergeListResponse MergeResponse(params OptionMergeListItem[] rows)
            => new QueryOptionMergeListResponse { ResponseMask = AllFields, TotalRowCount = rows.Length, OptionMergeListItems = rows.ToList() };

        private static OptionMergeListItem Row(int strike, string call, string put)
            => new OptionMergeListItem { BuyStockLabel = call, BuyStockName = "购", SellStockLabel = put, SellStockName = "沽", StockType = 8, BuyPriceDigit = 4, SellPriceDigit = 4,
                BuyNewPrice = 2200, BuyLastSettlementPrice = 2000, SellNewPrice = 450, SellLastSettlementPrice = 500, ExercisePrice = strike, ExerciseDigit = 4 };

        private static QuertOptionInformationResponse Information()
            => new QuertOptionInformationResponse { StockLabel = Under, StockName = "上证50ETF", PriceDigit = 3, NewPrice = 2750, LastClosePrice = 2500,
                OptionInformationItems = new List<OptionInformationItem> { new OptionInformationItem { ExercisePrice = 25000 }, new OptionInformationItem { ExercisePrice = 26000, BuyPosition = 1200, SellVolume = 800 } } };

        /// <summary>
        /// 数据访问层的期权接口：按类型给出预设应答并记下请求。Run期间程序的数据访问层只有期权接口换成它。
        /// </summary>
        private class FakeOption : IOption
        {
            /// <summary>
            /// Recording is locked because tests poll Requests while the screen's queries may still
            /// be running.
            /// </summary>
            private readonly List<object> requests = new List<object>();

            public FakeOption(params object[] responses)
            {
                Responses = responses;
            }

            public object[] Responses { get; }

            public List<object> Requests
            {
                // Returns a copy taken under the lock, so callers can enumerate while recording
                // goes on.
                get { lock (requests) return requests.ToList(); }
            }

            public T Run<T>(StartFixture start, Func<T> call) => start.WithDal(call, option: this);

            /// <summary>
            /// Records each argument as a separate entry and returns the first preset response of
            /// type T, or null when none was given.
            /// </summary>
            private T Answer<T>(params object[] request) where T : class
            {
                lock (requests)
                    requests.AddRange(request);
                return Responses.OfType<T>().FirstOrDefault();
            }

            public QueryExpirationDateResponse OptionExpirationDate(string stockLabel, string serviceKey = "") => Answer<QueryExpirationDateResponse>(stockLabel);
            public QueryOptionListResponse QueryOptionListDate(QueryOptionListResquest resquest, string serviceKey = "") => Answer<QueryOptionListResponse>(resquest);
            public QueryOptionMergeListResponse QuertOptionMergeList(QueryOptionMergeListRequest request, string serviceKey = "") => Answer<QueryOptionMergeListResponse>(request);
            public QuertOptionInformationResponse QuertOptionMergeInformation(string stockLabel, int date, string serviceKey = "") => Answer<QuertOptionInformationResponse>(stockLabel, date);
        }
    }
}
