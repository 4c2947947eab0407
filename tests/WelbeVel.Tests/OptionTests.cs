using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Threading;
using Caliburn.Micro;
using WelbeVel.Core;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.DAL.BRIVIFEN;
using WelbeVel.DAL.Entity;
using WelbeVel.DAL.Option;
using WelbeVel.Model;
using WelbeVel.Plugin.Option.Business;
using WelbeVel.Plugin.Option.ViewModels;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 期权插件：经程序的启动接入的期权服务（3203、3334、3335、3336）、按名称打开的期权列表与T型报价，
    /// 以及它们依据的掩码、价格小数位、未成交合约涨跌与排序规则。数据访问层的期权接口换成给定应答。
    /// </summary>
    public class OptionTests
    {
        private const string Under = "SH510050";

        /// <summary>
        /// 程序在测试进程中只启动一次：共用债券测试的启动。
        /// </summary>
        private static readonly Lazy<Bootstrapper> start = (Lazy<Bootstrapper>)typeof(BondTests).GetField("start", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private static IOptionService Service
        {
            get
            {
                Assert.NotNull(start.Value);
                return IoC.Get<IOptionService>("OptionService");
            }
        }

        [Fact]
        public void StartHandsTheExportedOptionServiceToTheContext()
        {
            Assert.IsType<OptionService>(Service);
            Assert.Same(Service, start.Value.ClientAppContext.OptionService);
        }

        [Fact]
        public void ExpiryDatesKeepTheServerOrderAndAFailedQueryIsNull()
        {
            var fake = new FakeOption(new QueryExpirationDateResponse { ExpirationDateItems = new List<ExpirationDateItem> { new ExpirationDateItem { ExerciseDate = 20261223 }, new ExpirationDateItem { ExerciseDate = 20270127 } } });
            Assert.Equal(new[] { 20261223, 20270127 }, fake.Run(() => Service.OptionExpirationDate(Under)).Select(d => d.ExerciseDate));
            Assert.Equal(Under, fake.Requests.Single());
            Assert.Empty(new FakeOption(new QueryExpirationDateResponse { ExpirationDateItems = new List<ExpirationDateItem>() }).Run(() => Service.OptionExpirationDate("SH999999")));
            Assert.Null(new FakeOption().Run(() => Service.OptionExpirationDate("SH999999")));
        }

        [Fact]
        public void OptionListAndSingleOptionScaleByTheirDigitsAndShareTheCachedPrice()
        {
            var fake = new FakeOption(ListResponse(uint.MaxValue, Call("SH10000101"), Put("SH10000102", 0)));
            int total = 0;
            var list = fake.Run(() => Service.QueryOptionList(1, uint.MaxValue, null, Under, 0, 0, 3, ListSortDirection.Descending, 0, 2, 0, 50, ref total));

            var request = (QueryOptionListResquest)fake.Requests.Single();
            Assert.Equal((1, Under, 3, ListSortDirection.Descending, 2), (request.RequestType, request.StockLabel, request.SortFieldId, request.SortType, request.ContractType));
            Assert.Equal(9, total);
            Assert.Equal(new[] { "10000101", "10000102" }, list.Select(p => p.StockDisplayCode));
            var call = list[0];
            Assert.Equal((0.2100m, 0.1900m, 0.2m, 0.2m, 0.01m), (call.NewPrice, call.LastRealClosePrice, call.LastSettlementPrice, call.LastClosePrice, call.RoseToday));
            Assert.Equal(5m, call.RoseRateToday);
            Assert.Equal((2.5m, (byte)4, 21.5m, 0.2090m, 0.2110m, 300L, 150L), (call.ExercisePrice, call.ExerciseDigit, call.Volatility, call.BuyPrice1, call.SellPrice1, call.Position, call.Volume));

            fake = new FakeOption(ListResponse(uint.MaxValue, Call("SH10000101", 2300)));
            var single = fake.Run(() => Service.QueryOptionInformation(uint.MaxValue, "SH10000101"));
            Assert.Same(call, single);
            Assert.Equal(0.23m, call.NewPrice);
            Assert.Equal(new[] { "SH10000101" }, ((QueryOptionListResquest)fake.Requests.Single()).OptionLabel);

            total = -1;
            Assert.Empty(new FakeOption(ListResponse(uint.MaxValue)).Run(() => Service.QueryOptionList(1, uint.MaxValue, null, "SH999999", 0, 0, 0, ListSortDirection.Ascending, 0, 0, 0, 50, ref total)));
            Assert.Equal(0, total);
            Assert.Null(new FakeOption().Run(() => Service.QueryOptionList(1, uint.MaxValue, null, "SH999999", 0, 0, 0, ListSortDirection.Ascending, 0, 0, 0, 50, ref total)));
            Assert.Equal(0, total);
        }

        [Fact]
        public void TBoardAlignsCallsStrikesAndPutsRowByRow()
        {
            var fake = new FakeOption(MergeResponse(Row(25000, "SH10000101", "SH10000102"), Row(26000, "SH10000103", "SH10000104")));
            int total = 0;
            var board = fake.Run(() => Service.QuertOptionMergeList(Under, 20261223, uint.MaxValue, 0, 3, ListSortDirection.Descending, 1, 0, 50, ref total));

            var request = (QueryOptionMergeListRequest)fake.Requests.Single();
            Assert.Equal((Under, 20261223, 3, ListSortDirection.Descending, 1), (request.StockLabel, request.Date, request.SortFieldId, request.SortType, request.SortOptionType));
            Assert.Equal(2, total);
            Assert.Equal(new[] { "10000101", "10000103" }, board.BuyOptionStockPrices.Select(p => p.StockDisplayCode));
            Assert.Equal(new[] { 2.5m, 2.6m }, board.OptionExercises.Select(e => e.ExercisePrice));
            Assert.Equal(new[] { "10000102", "10000104" }, board.SellOptionStockPrices.Select(p => p.StockDisplayCode));
            Assert.Equal((0.22m, 10m), (board.BuyOptionStockPrices[0].NewPrice, board.BuyOptionStockPrices[0].RoseRateToday));
            Assert.Equal((0.045m, -10m), (board.SellOptionStockPrices[0].NewPrice, board.SellOptionStockPrices[0].RoseRateToday));
            Assert.Equal(2.6m, board.SellOptionStockPrices[1].ExercisePrice);

            Assert.Empty(new FakeOption(MergeResponse()).Run(() => Service.QuertOptionMergeList("SH999999", 0, uint.MaxValue, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total)).BuyOptionStockPrices);
            Assert.Null(new FakeOption().Run(() => Service.QuertOptionMergeList("SH999999", 0, uint.MaxValue, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total)));
        }

        [Fact]
        public void PerStrikeInformationScalesOnlyTheUnderlyingPrices()
        {
            var fake = new FakeOption(Information());
            var info = fake.Run(() => Service.QuertOptionMergeInformation(Under, 20261223));

            Assert.Equal(new object[] { Under, 20261223 }, fake.Requests);
            Assert.Equal(("上证50ETF", 2.75m, 2.5m), (info.StockName, info.NewPrice, info.LastClosePrice));
            Assert.Equal(new[] { 25000, 26000 }, info.OptionInfoItems.Select(i => i.ExercisePrice));
            Assert.Equal((1200, 800), (info.OptionInfoItems[1].BuyPosition, info.OptionInfoItems[1].SellVolume));
            Assert.Null(new FakeOption().Run(() => Service.QuertOptionMergeInformation("SH999999", 0)));
        }

        [Fact]
        public void ShellOpensTheOptionListByNameAndItRequeriesForTheChosenContractType()
        {
            var fake = new FakeOption(ListResponse(uint.MaxValue, Call("SH10000201"), Put("SH10000202", 0)));
            var screen = fake.Run(() =>
            {
                var vm = Open<OptionListViewModel>(fake);
                Assert.Equal((9, 2), (vm.ItemsCount, vm.Items.Count));
                fake.Responses[0] = ListResponse(uint.MaxValue, Put("SH10000202", 0));
                vm.ContractType = 2;
                Assert.True(SpinWait.SpinUntil(() => vm.Items.Count == 1, 5000));
                return vm;
            });

            var requests = fake.Requests.Cast<QueryOptionListResquest>().ToList();
            Assert.Equal(new[] { (Under, (byte)0), (Under, (byte)2) }, requests.Select(r => (r.StockLabel, r.ContractType)));
            var put = screen.Items.Single();
            Assert.Equal((1, "10000202", "--", "0.0500"), (put.Row, put.StockDisplayCode, put.NewPrice.Text, put.LastSettlementPrice.Text));
            Assert.Equal("", put.RoseRateToday.Text);
        }

        [Fact]
        public void ShellOpensTheTBoardOnTheNearestExpiryAndSortsBySide()
        {
            var fake = new FakeOption(new QueryExpirationDateResponse { ExpirationDateItems = new List<ExpirationDateItem> { new ExpirationDateItem { ExerciseDate = 20261223 }, new ExpirationDateItem { ExerciseDate = 20270127 } } },
                MergeResponse(Row(25000, "SH10000301", "SH10000302"), Row(26000, "SH10000303", "SH10000304")), Information());
            var board = fake.Run(() =>
            {
                var vm = Open<TtypeQuotationSetViewModel>(fake);
                int queries = fake.Requests.Count;
                vm.Sort("NewPrice", ListSortDirection.Descending, 1);
                Assert.True(SpinWait.SpinUntil(() => fake.Requests.Count >= queries + 2, 5000));
                return vm;
            });

            Assert.Equal(20261223, board.Date);
            Assert.Equal(new[] { 20261223, 20270127 }, board.ExpirationDates);
            Assert.Equal("上证50ETF（SH510050）  最新 2.750  涨幅 +10.00%", board.Heading);
            Assert.Equal(new[] { "10000301", "10000303" }, board.BuyItems.Select(r => r.StockDisplayCode));
            Assert.Equal(new[] { "2.5000", "2.6000" }, board.ExerciseItems.Select(r => r.ExercisePrice.Text));
            Assert.Equal(new[] { "0.0450", "0.0450" }, board.SellItems.Select(r => r.NewPrice.Text));
            var requests = fake.Requests.OfType<QueryOptionMergeListRequest>().ToList();
            Assert.Equal((20261223, (byte)0, ListSortDirection.Ascending, (byte)0), (requests[0].Date, requests[0].SortFieldId, requests[0].SortType, requests[0].SortOptionType));
            Assert.Equal(((byte)3, ListSortDirection.Descending, (byte)1), (requests[1].SortFieldId, requests[1].SortType, requests[1].SortOptionType));
        }

        [Fact]
        public void OnlyFieldsWhoseMaskBitIsSetAreReadAndPricesUseTheDefaultDigitsWithoutTheirBit()
        {
            var price = Service.ToOptionStockPrice(Mask(Plugin.Option.Helper.OptionHelper.AllFields), Call("SH10000401"));
            var update = Call("SH10000401", 2500);
            update.Volatility = 999;
            update.LastSettlementPrice = 1;

            Assert.Same(price, Service.ToOptionStockPrice(Mask(1L << 1), update));
            Assert.Equal(25m, price.NewPrice);
            Assert.Equal((21.5m, 0.2m, 4), (price.Volatility, price.LastSettlementPrice, (int)price.PriceDigit));
            Assert.Equal(24.8m, price.RoseToday);

            Service.ToOptionStockPrice(Mask(1L | 1L << 1 | 1L << 6 | 1L << 31), update);
            Assert.Equal((0.25m, 0.0001m, 9.99m), (price.NewPrice, price.LastSettlementPrice, price.Volatility));
        }

        [Fact]
        public void AnUntradedContractHasNoRiseRateInTheListAsOnTheBoard()
        {
            int total = 0;
            var listed = new FakeOption(ListResponse(uint.MaxValue, Put("SH10000502", 0))).Run(() => Service.QueryOptionList(1, uint.MaxValue, null, Under, 0, 0, 0, ListSortDirection.Ascending, 0, 0, 0, 50, ref total)).Single();
            var row = Row(25000, "SH10000601", "SH10000602");
            row.SellNewPrice = 0;
            var boarded = new FakeOption(MergeResponse(row)).Run(() => Service.QuertOptionMergeList(Under, 0, uint.MaxValue, 0, 0, ListSortDirection.Ascending, 0, 0, 50, ref total)).SellOptionStockPrices.Single();

            Assert.Equal((0m, 0.05m), (listed.NewPrice, listed.LastClosePrice));
            Assert.Equal(0m, listed.RoseRateToday);
            Assert.Equal(0m, boarded.RoseRateToday);
        }

        private static T Open<T>(FakeOption fake) where T : DGListSingleViewModelBase
        {
            var screen = (T)ViewModelManager.CreateViewModelInstance("Option", typeof(T).Name, "Test", new object[] { Under });
            screen.ViewStatusChanged(ViewStatusEnum.初始);
            Assert.True(SpinWait.SpinUntil(() => screen.ItemsCount > 0 || screen.IsShowNoData, 5000));
            return screen;
        }

        private static string Mask(long mask) => Convert.ToString(mask, 2).PadLeft(32, '0');

        private static QueryOptionListResponse ListResponse(long mask, params QueryOptionListItem[] items)
            => new QueryOptionListResponse { ResponseMask = mask, TotalRowCount = items.Length == 0 ? 0 : 9, QueryOptionListItems = items.ToList() };

        private static QueryOptionListItem Call(string label, int newPrice = 2100)
            => new QueryOptionListItem { StockLabel = label, StockName = "50ETF购12月2500", PriceDigit = 4, StockType = 8, LastClosePrice = 1900, NewPrice = newPrice, LastSettlementPrice = 2000,
                Volume = 150, Inventory = 300, ExercisePrice = 25000, ExerciseDigit = 4, Volatility = 2150, VolatilityDigit = 2, BugPrice = 2090, SellPrice = 2110 };

        private static QueryOptionListItem Put(string label, int newPrice)
            => new QueryOptionListItem { StockLabel = label, StockName = "50ETF沽12月2500", PriceDigit = 4, StockType = 8, NewPrice = newPrice, LastSettlementPrice = 500, ExercisePrice = 25000, ExerciseDigit = 4 };

        private static QueryOptionMergeListResponse MergeResponse(params OptionMergeListItem[] rows)
            => new QueryOptionMergeListResponse { ResponseMask = uint.MaxValue, TotalRowCount = rows.Length, OptionMergeListItems = rows.ToList() };

        private static OptionMergeListItem Row(int strike, string call, string put)
            => new OptionMergeListItem { BuyStockLabel = call, BuyStockName = "购", SellStockLabel = put, SellStockName = "沽", StockType = 8, BuyPriceDigit = 4, SellPriceDigit = 4,
                BuyNewPrice = 2200, BuyLastSettlementPrice = 2000, SellNewPrice = 450, SellLastSettlementPrice = 500, ExercisePrice = strike, ExerciseDigit = 4 };

        private static QuertOptionInformationResponse Information()
            => new QuertOptionInformationResponse { StockLabel = Under, StockName = "上证50ETF", PriceDigit = 3, NewPrice = 2750, LastClosePrice = 2500,
                OptionInformationItems = new List<OptionInformationItem> { new OptionInformationItem { ExercisePrice = 25000 }, new OptionInformationItem { ExercisePrice = 26000, BuyPosition = 1200, SellVolume = 800 } } };

        /// <summary>
        /// 数据访问层的期权接口：按类型给出预设应答并记下请求。运行期间装进数据访问层。
        /// </summary>
        private class FakeOption : IOption
        {
            private static readonly FieldInfo OptionField = typeof(DALServiceContext).GetField("option", BindingFlags.NonPublic | BindingFlags.Static);
            private static readonly object runLock = new object();
            private readonly List<object> requests = new List<object>();

            public FakeOption(params object[] responses)
            {
                Responses = responses;
            }

            public object[] Responses { get; }

            public List<object> Requests
            {
                get { lock (requests) return requests.ToList(); }
            }

            public T Run<T>(Func<T> call)
            {
                Assert.NotNull(start.Value);
                lock (runLock)
                {
                    object real = OptionField.GetValue(null);
                    OptionField.SetValue(null, this);
                    try
                    {
                        return call();
                    }
                    finally
                    {
                        OptionField.SetValue(null, real);
                    }
                }
            }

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
