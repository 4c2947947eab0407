/*
 * Builds the T-shaped board for one underlying and one expiration date: calls, strikes and puts
 * side by side. All three collections are sized to the call count, so index i is the same row in
 * each. The first Query loads the expiration dates and, when no date is set, takes the first one
 * returned. Each query then loads the board (3335) and the underlying's heading (3336). Sort
 * records which side was clicked in sortOptionType. board is the data that pushes redraw from
 * under _updateLock.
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
    /// T型报价：一个标的（参数为标的代码）一个到期日的认购（datgridBuyList）、行权价与认沽（datgridSellList），
    /// 三列按下标对齐，取自3335。到期日取自3203（菜单StockOptionMenuGrp，默认最近的一个），合约类型在菜单
    /// BuyStockOptionMenuGrp中选；标题（txt）为标的行情（3336）。刷新、排序、推送同期权列表。
    /// </summary>
    public class TtypeQuotationSetViewModel : OptionScreenViewModelBase
    {
        /// <summary>
        /// The underlying code from the parameter; it is also the heading until data arrives.
        /// </summary>
        private readonly string stockLabel;
        /// <summary>
        /// 0 means no date has been chosen yet; the first query replaces it with the first date
        /// returned.
        /// </summary>
        private int date;
        /// <summary>
        /// Sent with each 3335 query; 0 at start, so all contracts are asked for.
        /// </summary>
        private byte contractType;
        /// <summary>
        /// Sent with each 3335 query. It keeps the last value set through Sort until Sort is called
        /// again.
        /// </summary>
        private byte sortOptionType;
        /// <summary>
        /// An empty list means the dates have not been fetched, and that is what makes Query fetch
        /// them.
        /// </summary>
        private List<int> expirationDates = new List<int>();
        private string heading;
        /// <summary>
        /// The last board from Query, replaced only inside _updateLock.
        /// </summary>
        private TTypeOptionStockPrices board;

        public TtypeQuotationSetViewModel(object param) : base(param)
        {
            stockLabel = param as string;
            heading = stockLabel;
        }

        /// <summary>
        /// 认购期权各行。
        /// </summary>
        public ObservableCollection<TtypeQuotationSetItemViewModel> BuyItems { get; } = new ObservableCollection<TtypeQuotationSetItemViewModel>();

        /// <summary>
        /// 认沽期权各行。
        /// </summary>
        public ObservableCollection<TtypeQuotationSetItemViewModel> SellItems { get; } = new ObservableCollection<TtypeQuotationSetItemViewModel>();

        /// <summary>
        /// 行权价各行。
        /// </summary>
        public ObservableCollection<ExerciseListItemViewModel> ExerciseItems { get; } = new ObservableCollection<ExerciseListItemViewModel>();

        /// <summary>
        /// The same menu list as the option list screen.
        /// </summary>
        public List<KeyValuePair<string, byte>> ContractTypes => OptionHelper.ContractTypes;

        /// <summary>
        /// 标的的到期日（yyyyMMdd），首次查询时取得。
        /// </summary>
        public List<int> ExpirationDates
        {
            get { return expirationDates; }
            // Only Query fills the list.
            private set { Set(ref expirationDates, value); }
        }

        /// <summary>
        /// 所示的到期日（yyyyMMdd）；改变时重查。
        /// </summary>
        public int Date
        {
            get { return date; }
            set
            {
                // Changing the date re-queries the board for that date through the shared fetch
                // gate.
                if (Set(ref date, value))
                    UpdateSubscription();
            }
        }

        /// <summary>
        /// 合约类型：0全部，1认购，2认沽；改变时重查。
        /// </summary>
        public byte ContractType
        {
            get { return contractType; }
            set
            {
                if (Set(ref contractType, value))
                    UpdateSubscription();
            }
        }

        /// <summary>
        /// 标的名称、代码、最新价与涨幅；查不到标的时为标的代码。
        /// </summary>
        public string Heading
        {
            get { return heading; }
            private set { Set(ref heading, value); }
        }

        /// <summary>
        /// 按某一边（0认购，1认沽）表格的列排序后重查。
        /// </summary>
        public void Sort(string sortingProperty, ListSortDirection direction, byte optionType)
        {
            // Stored before the base Sort runs, so any query started from the base Sort already
            // uses the chosen side.
            sortOptionType = optionType;
            Sort(sortingProperty, direction);
        }

        /// <summary>
        /// The first call on the page decides where the multi-stock chart starts.
        /// </summary>
        protected override string FirstStockLabel => board?.BuyOptionStockPrices.FirstOrDefault()?.StockLabel;

        protected override string QueryErrorText => "期权T型报价查询异常";

        /// <summary>
        /// 三列行数相同：认购、认沽各一行，行权价缺少时该行留空。
        /// </summary>
        protected override void UpdateItemValues()
        {
            // Nothing to draw before the first query.
            if (board == null)
                return;
            // The call list sets the row count for all three columns.
            int count = board.BuyOptionStockPrices.Count;
            Resize(BuyItems, count, () => new TtypeQuotationSetItemViewModel());
            Resize(SellItems, count, () => new TtypeQuotationSetItemViewModel());
            Resize(ExerciseItems, count, () => new ExerciseListItemViewModel());
            for (int i = 0; i < count; i++)
            {
                SetRow(BuyItems[i], board.BuyOptionStockPrices[i], i);
                // The put list is read at the same indexes, so it must hold at least as many
                // entries as the call list.
                SetRow(SellItems[i], board.SellOptionStockPrices[i], i);
                ExerciseListItemViewModel exercise = ExerciseItems[i];
                exercise.Row = _startIndex + i + 1;
                // There may be fewer strikes than rows; a missing one gives null and leaves that
                // strike cell empty.
                OptionExercise strike = i < board.OptionExercises.Count ? board.OptionExercises[i] : null;
                // Without a strike, the row keeps its previous digit count.
                exercise.ExerciseDigit = strike?.ExerciseDigit ?? exercise.ExerciseDigit;
                exercise.SetStockBaseValue();
                // The strike cell is keyed by the call contract's label on the same row.
                exercise.ExercisePrice.SetCellValue(board.BuyOptionStockPrices[i].StockLabel, strike?.ExercisePrice);
            }
        }

        /// <summary>
        /// Fills one side's row. Both the call and put columns go through it, so they get the same
        /// fields.
        /// </summary>
        private void SetRow(TtypeQuotationSetItemViewModel row, OptionStockPrice price, int index)
        {
            string label = price.StockLabel;
            // For example, with _startIndex 20, index 0 shows row 21 on both sides.
            row.Row = _startIndex + index + 1;
            // Rows are reused by position. Identity, digits and base value are rewritten only when
            // the contract or its previous close changed.
            if (row.StockLabel != label || row.BaseValue != price.LastClosePrice)
            {
                row.StockLabel = label;
                row.StockDisplayCode = price.StockDisplayCode;
                row.StockName = price.StockName;
                row.DecimalDigit = price.PriceDigit;
                row.SetStockBaseValue(price.LastClosePrice);
            }
            // The previous close is written before the traded check, so it shows even for untraded
            // contracts.
            row.LastClosePrice.SetCellValue(label, price.LastClosePrice);
            if (price.NewPrice != 0)
            {
                row.NewPrice.SetCellValue(label, price.NewPrice);
                row.OpenPrice.SetCellValue(label, price.OpenPrice);
                row.HighPrice.SetCellValue(label, price.HighPrice);
                row.LowPrice.SetCellValue(label, price.LowPrice);
                row.RoseToday.SetCellValue(label, price.RoseToday);
                row.RoseRateToday.SetCellValue(label, price.RoseRateToday);
                row.VolPercentage.SetCellValue(label, price.VolPercentage);
                row.TurnoverRate.SetCellValue(label, price.TurnoverRate);
                row.Amplitude.SetCellValue(label, price.Amplitude);
                row.RaisingSpeed.SetCellValue(label, price.RaisingSpeed);
                row.InnerVol.SetCellValue(label, price.InnerVol);
                // Outer volume is Volume minus InnerVol. For example, 1200 total with 700 inner
                // shows 500.
                row.TheOuter.SetCellValue(label, price.Volume - price.InnerVol);
            }
            else
            {
                // Untraded rows clear their price cells but keep the previous close written above.
                row.SetNullValues();
            }
        }

        protected override List<string> Query()
        {
            // Dates are fetched only while the list is empty, so an empty reply is fetched again
            // on the next query.
            if (ExpirationDates.Count == 0)
            {
                // A null reply becomes an empty list.
                ExpirationDates = clientAppContext.OptionService.OptionExpirationDate(stockLabel)?.Select(d => d.ExerciseDate).ToList() ?? new List<int>();
                if (date == 0)
                    date = ExpirationDates.FirstOrDefault();
                // Raised by hand because the field was written without going through the setter.
                NotifyOfPropertyChange(nameof(Date));
            }
            int total = 0;
            sortId = OptionHelper.GetSortFieldId(_sortingProperty);
            sorttype = _sortingDirection ?? ListSortDirection.Ascending;
            // The date is still 0 here when no expiration dates were returned.
            TTypeOptionStockPrices prices = clientAppContext.OptionService.QuertOptionMergeList(stockLabel, date, OptionHelper.AllFields, contractType, sortId, sorttype, sortOptionType,
                (short)_startIndex, (short)_pageSize, ref total);
            OptionInformation underlying = clientAppContext.OptionService.QuertOptionMergeInformation(stockLabel, date);
            // The change is (NewPrice − LastClosePrice) / LastClosePrice × 100, shown with a sign
            // and two decimals, and the price uses PriceDigit decimals. For example, 2.50 against
            // a close of 2.40 gives +4.17%. A close of 0 shows 0.00% instead of dividing by zero.
            Heading = underlying == null ? stockLabel : string.Format("{0}（{1}）  最新 {2}  涨幅 {3:+0.00;-0.00;0.00}%", underlying.StockName, underlying.StockLabel,
                underlying.NewPrice.ToString("F" + underlying.PriceDigit), underlying.LastClosePrice == 0 ? 0 : (underlying.NewPrice - underlying.LastClosePrice) / underlying.LastClosePrice * 100);
            lock (_updateLock)
            {
                // A null reply becomes an empty board, so UpdateItemValues resizes all three
                // columns to zero.
                board = prices ?? new TTypeOptionStockPrices { BuyOptionStockPrices = new List<OptionStockPrice>(), SellOptionStockPrices = new List<OptionStockPrice>(), OptionExercises = new List<OptionExercise>() };
                UpdateItemValues();
                ItemsCount = prices == null ? 0 : total;
                // The no-data hint follows the call column, because that column sets the row
                // count.
                IsShowNoData = BuyItems.Count == 0;
            }
            // Calls and puts are both subscribed, so pushes update both sides.
            return board.BuyOptionStockPrices.Concat(board.SellOptionStockPrices).Select(p => p.StockLabel).ToList();
        }
    }
}
