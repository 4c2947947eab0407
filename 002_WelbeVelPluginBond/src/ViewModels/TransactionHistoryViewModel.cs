/*
 * Declares row view models for bond transaction grids, plus a dialog view model that lists one
 * stock's bond transactions filtered by trade type. TransactionHistoryViewModel is exported
 * through MEF as a non-shared IPluginViewModel. OnViewLoaded takes the stock label from args,
 * caches the stock's last close price and runs the first refresh. Each refresh calls
 * QueryHistoryBondVolume with the combo's SelectedValue on a worker task, sorts the result newest
 * first and rewrites StockBlocks on the UI thread. A five-second timer repeats the refresh while
 * the market scope needs it, and HistoryViewClose sets a flag, stops the timer and unsubscribes,
 * after which no refresh restarts the timer.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Base.Utils;
using WelbeVel.Core;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// One grid row for TransactionHistoryViewModel; the refresh overwrites its fields in place, so
    /// instances are reused across refreshes rather than recreated.
    /// </summary>
    public class DetailBondTranHistoryItemViewModel : NotifyPropertyChanged
    {
        #region 定义
        private int _row;
        /// <summary>
        /// Stays 4 until a refresh copies the response's PriceDigit in.
        /// </summary>
        private int _decimalDigit = 4;

        private string _tradingManner;
        private decimal _transactionPrice;
        private decimal _yieldRate;
        private long _denomination;
        private string _thetime;
        /// <summary>
        /// Filled from the dialog's cached last close price, the same value for every row.
        /// </summary>
        private decimal _lastClosePrice;

        [ColumnIgnore]
        public int Row
        {
            get { return _row; }
            set { Set(ref _row, value); }
        }

        [ColumnIgnore]
        public int DecimalDigit
        {
            get { return _decimalDigit; }
            set { Set(ref _decimalDigit, value); }
        }

        public string TradingManner
        {
            get { return _tradingManner; }
            set { Set(ref _tradingManner, value); }
        }

        public decimal TransactionPrice
        {
            get { return _transactionPrice; }
            set { Set(ref _transactionPrice, value); }
        }

        public decimal YieldRate
        {
            get { return _yieldRate; }
            set { Set(ref _yieldRate, value); }
        }

        public long Denomination
        {
            get { return _denomination; }
            set { Set(ref _denomination, value); }
        }

        public string TheTime
        {
            get { return _thetime; }
            set { Set(ref _thetime, value); }
        }

        [ColumnIgnore]
        public decimal LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }
        #endregion 定义
    }


    /// <summary>
    /// Row model whose attributes describe its grid columns: header text, width, alignment, brush
    /// and disabled user sorting.
    /// </summary>
    public class DetailBondTransactionItemViewModel : NotifyPropertyChanged
    {
        #region 定义
        private int _row;
        /// <summary>
        /// Read by the price and yield columns through DecimalDigitMemberPath, so the default of 4
        /// applies until it is set.
        /// </summary>
        private int _decimalDigit = 4;

        private string _tradingManner;
        private long _denomination;
        private decimal _transactionPrice;
        private decimal _yieldRate;
        private string _thetime;
        private decimal _lastClosePrice;
        private string _settlementWay;
        private string _settlementInterval;

        [ColumnIgnore]
        public int Row
        {
            get { return _row; }
            set { Set(ref _row, value); }
        }

        [ColumnIgnore]
        public int DecimalDigit
        {
            get { return _decimalDigit; }
            set { Set(ref _decimalDigit, value); }
        }

        [DisplayName("交易方式")]
        [ColumnCell("ForegroundBrush_70", System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center)]
        [ColumnHeader(System.Windows.HorizontalAlignment.Center)]
        [ColumnCanUserSort(false)]
        [ColumnWidth("140")]
        public string TradingManner
        {
            get { return _tradingManner; }
            set { Set(ref _tradingManner, value); }
        }

        [DisplayName("面额（百）")]
        [ColumnCell(System.Windows.HorizontalAlignment.Center)]
        [ColumnHeader(System.Windows.HorizontalAlignment.Center)]
        [ColumnCanUserSort(false)]
        [ColumnBinding(NullText = "- -")]
        [ColumnWidth("115")]
        public long Denomination
        {
            get { return _denomination; }
            set { Set(ref _denomination, value); }
        }

        /// <summary>
        /// BaseValueMemberPath and DecimalDigitMemberPath name properties as strings, so renaming
        /// LastClosePrice or DecimalDigit needs these strings changed too, and the compiler will
        /// not flag a mismatch.
        /// </summary>
        [DisplayName("成交价")]
        [ColumnWidth("150")]
        [ColumnCell("ForegroundBrush_70", System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center)]
        [ColumnHeader(System.Windows.HorizontalAlignment.Center)]
        [ColumnCanUserSort(false)]
        [ColumnNumberRiseFall(Frameworks.DataGridCellNumberRiseFallHighlights.Text, BaseValueMemberPath = "LastClosePrice")]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        public decimal TransactionPrice
        {
            get { return _transactionPrice; }
            set { Set(ref _transactionPrice, value); }
        }

        /// <summary>
        /// Unlike TransactionPrice, this column gives no BaseValueMemberPath.
        /// </summary>
        [DisplayName("收益率")]
        [ColumnCell("ForegroundBrush_70", System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center)]
        [ColumnHeader(System.Windows.HorizontalAlignment.Center)]
        [ColumnCanUserSort(false)]
        [ColumnNumberRiseFall(Frameworks.DataGridCellNumberRiseFallHighlights.Text)]
        [ColumnBinding(DecimalDigitMemberPath = "DecimalDigit", NullText = "- -")]
        [ColumnWidth("120")]
        public decimal YieldRate
        {
            get { return _yieldRate; }
            set { Set(ref _yieldRate, value); }
        }

        [DisplayName("时间")]
        [ColumnCell("ForegroundBrush_70", System.Windows.VerticalAlignment.Center, System.Windows.HorizontalAlignment.Center)]
        [ColumnHeader(System.Windows.HorizontalAlignment.Center)]
        [ColumnCanUserSort(false)]
        [ColumnWidth("120")]
        public string TheTime
        {
            get { return _thetime; }
            set { Set(ref _thetime, value); }
        }

        /// <summary>
        /// Kept out of the columns but named as the base value member in the TransactionPrice
        /// rise/fall attribute, so it must be filled for that setting.
        /// </summary>
        [ColumnIgnore]
        public decimal LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }

        [ColumnIgnore]
        public string SettlementWay
        {
            get { return _settlementWay; }
            set { Set(ref _settlementWay, value); }
        }

        [ColumnIgnore]
        public string SettlementInterval
        {
            get { return _settlementInterval; }
            set { Set(ref _settlementInterval, value); }
        }
        #endregion 定义
    }

    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so the timer, the stock label and
    /// _historyClosed belong to one dialog.
    /// </summary>
    [Export("TransactionHistoryViewModel", typeof(IPluginViewModel)), PartCreationPolicy(CreationPolicy.NonShared)]
    public class TransactionHistoryViewModel : ScreenModelBase, IPluginViewModel
    {
        #region 定义
        private DispatcherTimer secondtimer;
        /// <summary>
        /// Taken from args[0] in OnViewLoaded; every query uses it.
        /// </summary>
        private string _stocklabel;
        /// <summary>
        /// Cached in OnViewLoaded; when the price table lacks the label it keeps its previous
        /// value, which is 0 for a new instance.
        /// </summary>
        private decimal _lastClosePrice;
        private List<string> _marketScope = new List<string>() { "BZ", "JZ" };
        /// <summary>
        /// Set by HistoryViewClose and cleared by OnViewLoaded; the end of each refresh reads it on
        /// the UI thread before restarting the timer.
        /// </summary>
        private bool _historyClosed;
        private BindableCollection<DetailBondTranHistoryItemViewModel> stockBlocks;
        /// <summary>
        /// Maps trade-type codes, which are sent to the query, to the labels shown in the combo.
        /// </summary>
        private Dictionary<byte, string> comboxItemsSource;
        /// <summary>
        /// Starts at 0, the key of the first combo entry, so the first load queries with 0.
        /// </summary>
        private byte selectedValue;

        public BindableCollection<DetailBondTranHistoryItemViewModel> StockBlocks
        {
            get => stockBlocks;
            set
            {
                if (stockBlocks != value)
                {
                    stockBlocks = value;
                    NotifyOfPropertyChange(() => StockBlocks);
                }
            }
        }

        public Dictionary<byte, string> ComboxItemsSource
        {
            get
            {
                return comboxItemsSource;
            }
            set
            {
                comboxItemsSource = value;
                NotifyOfPropertyChange(() => ComboxItemsSource);
            }
        }

        public byte SelectedValue
        {
            get => selectedValue;
            set
            {
                if (selectedValue != value)
                {
                    selectedValue = value;
                    NotifyOfPropertyChange(() => SelectedValue);
                }
            }
        }
        #endregion 定义

        #region 构造函数
        public TransactionHistoryViewModel()
        {
            // Each key is a value that can be passed as the first argument of
            // QueryHistoryBondVolume; each key can be added only once, because Dictionary.Add
            // throws on a duplicate key.
            Dictionary<byte, string> comboxItems = new Dictionary<byte, string>();
            comboxItems.Add(0, "全部");
            comboxItems.Add(1, "匹配");
            comboxItems.Add(3, "点击");
            comboxItems.Add(4, "询价");
            comboxItems.Add(2, "协商");
            comboxItems.Add(5, "竞买");

            this.ComboxItemsSource = comboxItems;

            secondtimer = new DispatcherTimer();
            secondtimer.Interval = new TimeSpan(0, 0, 5);
            secondtimer.Tick += OnSecondTimerTicked;
            // Timed refresh begins only when MarketStatusChanged or the end of a refresh starts
            // the timer.
            secondtimer.Stop();

            StockBlocks = new BindableCollection<DetailBondTranHistoryItemViewModel>();
        }
        #endregion 构造函数

        #region 方法
        public override void Init(object param = null)
        {
            base.Init(param);
            // HistoryViewClose removes this subscription using the same group and guid pair.
            clientAppContext.SignalTools.Subscribe("MarketStatusChanged", MarketStatusChanged, VMGroup, VMGuid);
        }

        public void OnViewLoaded()
        {
            // Reset so that a view loaded again after HistoryViewClose resumes timed refresh.
            _historyClosed = false;
            // With null args, _stocklabel keeps whatever value it had before.
            if (args != null)
                _stocklabel = args[0].ToString();

            // The last close price is read from the price table only here, so later price changes
            // reach the rows only when the view loads again.
            if (clientAppContext.DataContext.Stock.StockPrices.ContainsKey(_stocklabel))
            {
                StockPrice stockPrice = (StockPrice)clientAppContext.DataContext.Stock.StockPrices[_stocklabel];
                _lastClosePrice = stockPrice.LastClosePrice;
            }
            // Runs the first load, after which MarketStatusChanged decides whether timed refresh
            // follows.
            UpdataStockBlocks();
            MarketStatusChanged(null);
        }

        private void MarketStatusChanged(object obj)//开收盘
        {
            // KeepViewClose stops the signal from restarting the timer; the end of a refresh
            // checks _historyClosed instead.
            if (CurViewStatus == ViewStatusEnum.KeepViewClose) return;
            if (StockConvertService.NeedStartTimer(_marketScope))
                secondtimer.Start();
            else
                secondtimer.Stop();
        }

        public void HistoryViewClose()
        {
            // Set before the timer stops so that a refresh already running does not restart the
            // timer in its final Dispatcher.Invoke.
            _historyClosed = true;
            secondtimer.Stop();
            clientAppContext.SignalTools.UnSubscribe("MarketStatusChanged", VMGroup, VMGuid);
        }

        public void OnSelectionChanged()
        {
            // Refreshes at once with the new SelectedValue instead of waiting for the next tick.
            UpdataStockBlocks();
        }

        private void OnSecondTimerTicked(object sender, EventArgs e)
        {
            UpdataStockBlocks();
        }

        private void UpdataStockBlocks()
        {
            // The timer stays stopped while the query runs and restarts at the end, so the next
            // tick comes five seconds after this refresh finishes.
            secondtimer.Stop();
            Task task = new Task(() =>
            {
                try
                {
                    // Filters by SelectedValue; the other arguments are the same on every call.
                    HistoryBondVolume response = clientAppContext.BondService.QueryHistoryBondVolume(SelectedValue, 7, -1, -100, _stocklabel);
                    List<HistoryBondVolumeItem> transactionList;
                    // When the response has no item list, the grid keeps its previous rows.
                    if (StockBlocks != null && response.QueryHistoryBondVolumeItems != null)
                    {
                        transactionList = response.QueryHistoryBondVolumeItems;
                        // Newest first by SoldTime: a trade at 200 is placed before one at 100.
                        transactionList?.Sort((a, b) =>
                        {
                            return a.SoldTime > b.SoldTime ? -1 : 1;
                        });
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Trims or pads StockBlocks to the list length and then rewrites every
                            // row in place; with 2 rows and 4 items, rows 2 and 3 are added and
                            // rows 0 to 3 are overwritten.
                            if (StockBlocks.Count > transactionList.Count)
                            {
                                for (int i = StockBlocks.Count; i > transactionList.Count; i--)
                                    StockBlocks.RemoveAt(i - 1);
                            }
                            else
                            {
                                for (int i = StockBlocks.Count; i < transactionList.Count; i++)
                                    StockBlocks.Add(new DetailBondTranHistoryItemViewModel() { });
                            }
                            for (int i = 0; i < transactionList.Count; i++)
                            {
                                // SoldWay is shown through its enum description, PriceEarning
                                // fills the yield column and SoldVolume fills the denomination.
                                StockBlocks[i].TradingManner = EnumUtil.GetEnumDescription(transactionList[i].SoldWay);
                                StockBlocks[i].TransactionPrice = transactionList[i].SoldPrice;
                                StockBlocks[i].YieldRate = transactionList[i].PriceEarning;
                                StockBlocks[i].Denomination = transactionList[i].SoldVolume;
                                // A SoldTime of 0 shows as "--"; any other value is converted by
                                // DataConvert.TimeStamp10ToDateTime and shown as HH:mm:ss.
                                StockBlocks[i].TheTime = transactionList[i].SoldTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(transactionList[i].SoldTime).ToString("HH:mm:ss");
                                // Every row gets the same digit count, taken from this response.
                                StockBlocks[i].DecimalDigit = response.PriceDigit;
                                StockBlocks[i].LastClosePrice = _lastClosePrice;
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    WelbeVel.Base.Log.Logger.Error("债券成交数据查询异常", ex);
                }

                // Restarts only when the market scope still needs refreshing and the dialog is
                // still open, also after an exception in the query.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    // Runs on the UI thread, where HistoryViewClose also sets _historyClosed, so
                    // the flag and the timer are handled from one thread.
                    if (!_historyClosed && StockConvertService.NeedStartTimer(_marketScope))
                    {
                        secondtimer.Start();
                    }
                });
            });
            // Returns at once, so OnViewLoaded calls MarketStatusChanged before this query has
            // finished.
            task.Start();
        }
        #endregion 方法
    }
}
