/*
 * Shows one page of option contracts for the underlying passed as the screen parameter. Query runs
 * on the base class's fetch task. It builds a 3334 request from the sort column, the sort
 * direction, the contract type and the page window, and stores the reply in optionPrices. It then
 * rebuilds the rows under _updateLock and returns the labels for the base class to subscribe. The
 * push callback OnMsg calls UpdateItemValues again, so optionPrices is read by both the fetch path
 * and the push path and is only replaced inside the lock.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using WelbeVel.Model;
using WelbeVel.Plugin.Option.Helper;

namespace WelbeVel.Plugin.Option.ViewModels
{
    /// <summary>
    /// 期权列表：一个标的（参数为标的代码）的期权合约一页，取自3334（按标的查询）。打开或重新显示时查询，
    /// 交易时段内定时重查，按列排序或在右键菜单（GrpMenuStock）中改合约类型时重查；页内合约订阅推送。
    /// </summary>
    public class OptionListViewModel : OptionScreenViewModelBase
    {
        /// <summary>
        /// The underlying code from the constructor parameter. It is null when the parameter is not
        /// a string, and it is passed to QueryOptionList as it is.
        /// </summary>
        private readonly string stockLabel;
        /// <summary>
        /// Starts at 0, so the first query asks for all contracts.
        /// </summary>
        private byte contractType;
        /// <summary>
        /// The last page returned by Query. It is null until the first query, and UpdateItemValues
        /// does nothing while it is null.
        /// </summary>
        private List<OptionStockPrice> optionPrices;

        public OptionListViewModel(object param) : base(param)
        {
            stockLabel = param as string;
            // Created once and then resized in place, so a bound grid keeps the same collection
            // across queries.
            Items = new ObservableCollection<OptionListItemViewModel>();
        }

        public ObservableCollection<OptionListItemViewModel> Items { get; }

        public List<KeyValuePair<string, byte>> ContractTypes => OptionHelper.ContractTypes;

        /// <summary>
        /// 合约类型：0全部，1认购，2认沽；改变时重查。
        /// </summary>
        public byte ContractType
        {
            get { return contractType; }
            set
            {
                // UpdateSubscription runs only when Set reports a change, so choosing the type
                // that is already selected does not start another query.
                if (Set(ref contractType, value))
                    UpdateSubscription();
            }
        }

        /// <summary>
        /// Null before any query or when the page is empty; the base class then sends an empty
        /// string as the start label.
        /// </summary>
        protected override string FirstStockLabel => optionPrices?.FirstOrDefault()?.StockLabel;

        protected override string QueryErrorText => "期权列表查询异常";

        /// <summary>
        /// 行数与查得的合约数一致；未成交（现价为0）的合约不显示现价、最高、最低与涨跌。
        /// </summary>
        protected override void UpdateItemValues()
        {
            if (optionPrices == null)
                return;
            // Rows match prices by index, so there is exactly one row per returned contract. For
            // example, 20 rows and 15 prices drops the last 5 rows.
            Resize(Items, optionPrices.Count, () => new OptionListItemViewModel());
            for (int i = 0; i < Items.Count; i++)
            {
                OptionListItemViewModel row = Items[i];
                OptionStockPrice price = optionPrices[i];
                string label = price.StockLabel;
                // Row numbers continue across pages: with _startIndex 40, the first row shows 41.
                row.Row = _startIndex + i + 1;
                // Rows are reused by position across pages and sorts. Identity, name, digits and
                // base value are rewritten only when the row now holds another contract or its
                // previous close changed.
                if (row.StockLabel != label || row.BaseValue != price.LastClosePrice)
                {
                    row.StockLabel = label;
                    row.StockDisplayCode = price.StockDisplayCode;
                    row.StockName = price.StockName;
                    row.DecimalDigit = price.PriceDigit;
                    row.SetStockBaseValue(price.LastClosePrice);
                }
                // A NewPrice of 0 means the contract has not traded yet. Its price and change
                // cells are cleared instead of showing zeros, while the cells below are still
                // filled.
                if (price.NewPrice != 0)
                {
                    row.NewPrice.SetCellValue(label, price.NewPrice);
                    row.HighPrice.SetCellValue(label, price.HighPrice);
                    row.LowPrice.SetCellValue(label, price.LowPrice);
                    row.RoseToday.SetCellValue(label, price.RoseToday);
                    row.RoseRateToday.SetCellValue(label, price.RoseRateToday);
                }
                else
                {
                    row.SetNullValues();
                }
                row.BuyPrice.SetCellValue(label, price.BuyPrice1);
                row.SellPrice.SetCellValue(label, price.SellPrice1);
                row.LastClosePrice.SetCellValue(label, price.LastClosePrice);
                row.SettlePrice.SetCellValue(label, price.SettlePrice);
                row.LastSettlementPrice.SetCellValue(label, price.LastSettlementPrice);
                row.Volume.SetCellValue(label, price.Volume);
                // The Inventory column shows Position; this is also the column that SortFieldIds
                // maps to code 11.
                row.Inventory.SetCellValue(label, price.Position);
                row.IntrinsicValue.SetCellValue(label, price.IntrinsicValue);
                row.TimeValue.SetCellValue(label, price.TimeValue);
                row.PremiumRate.SetCellValue(label, price.PremiumRate);
                row.Lever.SetCellValue(label, price.Lever);
                row.ValidLever.SetCellValue(label, price.ValidLever);
                row.VirtualValue.SetCellValue(label, price.VirtualValue);
                row.HistoricalVolatility.SetCellValue(label, price.HistoricalVolatility);
                row.SensibilityPrice.SetCellValue(label, price.SensibilityPrice);
                row.TwiceSensibilityPrice.SetCellValue(label, price.TwiceSensibilityPrice);
                row.VolatilitySensibility.SetCellValue(label, price.VolatilitySensibility);
                row.TimeLoss.SetCellValue(label, price.TimeLoss);
                row.FreeInterest.SetCellValue(label, price.FreeInterest);
                row.Volatility.SetCellValue(label, price.Volatility);
            }
        }

        protected override List<string> Query()
        {
            // Filled by the service with the number of matches across all pages.
            int total = 0;
            // sortId and sorttype are kept on the base class so ShowMultiStockChart passes on the
            // same order. With no sort column, the query is unsorted and ascending.
            sortId = OptionHelper.GetSortFieldId(_sortingProperty);
            sorttype = _sortingDirection ?? ListSortDirection.Ascending;
            List<OptionStockPrice> prices = clientAppContext.OptionService.QueryOptionList(1, OptionHelper.AllFields, null, stockLabel, 0, 0, sortId, sorttype, 0, contractType,
                (short)_startIndex, (short)_pageSize, ref total);
            // The lock stops a push arriving through OnMsg from reading optionPrices or Items
            // while they are being replaced.
            lock (_updateLock)
            {
                // A null reply becomes an empty list, which removes every row and turns on the
                // no-data hint.
                optionPrices = prices ?? new List<OptionStockPrice>();
                UpdateItemValues();
                // The server total is used only when a reply arrived, so the grid can count rows
                // beyond the current page.
                ItemsCount = prices == null ? 0 : total;
                // _dataGrid can be null when no grid is attached.
                if (_dataGrid != null)
                    _dataGrid.ItemCount = ItemsCount;
                IsShowNoData = Items.Count == 0;
            }
            // The labels of the page just loaded, for the base class to compare with the current
            // subscription.
            return optionPrices.Select(p => p.StockLabel).ToList();
        }
    }
}
