/*
 * Shows the latest bond declarations for one security in a dialog, filtered by a declaration-mode
 * combo box, and refreshes them every five seconds while the markets in _marketScope call for a
 * timer. Init subscribes to the "MarketStatusChanged" signal, and OnViewLoaded reads the security
 * label from args, caches its last close price, runs a first query and then applies the current
 * market status. Each refresh stops the timer, queries on a background task, sorts the results
 * newest first and resizes and overwrites the reused StockBlocks rows on the UI dispatcher. A
 * final dispatcher step restarts the timer unless the dialog has closed or been hidden.
 * HistoryViewClose sets _viewClosed, stops the timer and drops the subscription.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Caliburn.Micro;
using WelbeVel.Base.Utils;
using WelbeVel.Base;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using WelbeVel.Core.Business.Common;
using System.Windows.Threading;
using System.Windows;
using WelbeVel.Frameworks;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// NonShared makes MEF create a new instance for each import, so every opened dialog has its
    /// own timer, subscription and rows.
    /// </summary>
    [Export("DeclareHistoryViewModel", typeof(IPluginViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class DeclareHistoryViewModel : ScreenModelBase, IPluginViewModel
    {
        /// <summary>
        /// Ticks every five seconds to trigger a refresh. A refresh stops it and restarts it only
        /// when the refresh is done, so ticks never overlap a running query.
        /// </summary>
        private DispatcherTimer secondtimer;

        /// <summary>
        /// Taken from args[0] when the view loads, then used both for the price lookup and for
        /// every query.
        /// </summary>
        private string _stocklabel;

        /// <summary>
        /// Read once at load and copied into every row on each refresh. It stays at its old value,
        /// or 0 on first load, when the label has no price entry.
        /// </summary>
        private decimal _lastClosePrice;

        /// <summary>
        /// Lets the restart step of a refresh that finishes after the dialog closed leave the timer
        /// stopped. OnViewLoaded clears it again.
        /// </summary>
        private bool _viewClosed;

        /// <summary>
        /// Market codes handed to StockConvertService.NeedStartTimer to decide whether periodic
        /// refresh should run.
        /// </summary>
        private List<string> _marketScope = new List<string>()
        {
            "BZ", // 上海债券市场
            "JZ", // 深圳债券市场
        };
        private BindableCollection<DetailBondItemViewModel> stockBlocks;
        /// <summary>
        /// Bound rows, reused across refreshes: only the count changes and existing items are
        /// overwritten.
        /// </summary>
        public BindableCollection<DetailBondItemViewModel> StockBlocks
        {
            get
            {
                return this.stockBlocks;
            }
            set
            {
                if (this.stockBlocks != value)
                {
                    stockBlocks = value;
                    NotifyOfPropertyChange(() => StockBlocks);
                }
            }
        }
        private Dictionary<byte, string> comboxItemsSource;
        /// <summary>
        /// Combo-box items. The byte key becomes the first argument of the declaration query, and
        /// the text is the displayed label.
        /// </summary>
        public Dictionary<byte, string> ComboxItemsSource
        {
            get { return comboxItemsSource; }
            set
            {
                comboxItemsSource = value;
                NotifyOfPropertyChange(() => ComboxItemsSource);
            }
        }

        private byte selectedValue;
        /// <summary>
        /// Starts at 0, the first combo entry. Setting it does not refresh by itself; the view must
        /// call OnSelectionChanged.
        /// </summary>
        public byte SelectedValue
        {
            get { return selectedValue; }
            set
            {
                if (selectedValue != value)
                {
                    selectedValue = value;
                    NotifyOfPropertyChange(() => SelectedValue);
                }
            }
        }

        /// <summary>
        /// The timer is created stopped and starts only through MarketStatusChanged or the restart
        /// step after a refresh.
        /// </summary>
        public DeclareHistoryViewModel()
        {
            Dictionary<byte, string> dic = new Dictionary<byte, string>();
            dic.Add((byte)0, "全部");
            dic.Add((byte)1, "匹配");
            dic.Add((byte)3, "点击");
            dic.Add((byte)4, "询价");
            dic.Add((byte)2, "协商");
            dic.Add((byte)5, "竞买");
            ComboxItemsSource = dic;

            secondtimer = new DispatcherTimer();
            secondtimer.Interval = new TimeSpan(0, 0, 5);
            secondtimer.Tick += OnSecondTimerTicked;
            secondtimer.Stop();

            StockBlocks = new BindableCollection<DetailBondItemViewModel>();

        }

        public override void Init(object param = null)
        {
            base.Init(param);

            // Registered under VMGroup and VMGuid, the same keys HistoryViewClose passes to
            // UnSubscribe.
            clientAppContext.SignalTools.Subscribe("MarketStatusChanged", MarketStatusChanged, VMGroup, VMGuid);
        }

        /// <summary>
        /// Runs as the signal handler and also directly with null from OnViewLoaded. While the view
        /// is hidden it returns at once and leaves the timer as it was.
        /// </summary>
        private void MarketStatusChanged(object obj)
        {
            if (CurViewStatus == ViewStatusEnum.Hide)
                return;

            if (StockConvertService.NeedStartTimer(_marketScope))// 市场状态
            {
                secondtimer.Start();
            }
            else
            {
                secondtimer.Stop();
            }
        }

        public void OnViewLoaded()
        {
            _viewClosed = false;
            if (this.args != null)
            {
                _stocklabel = this.args[0].ToString();
            }
            // Must run after _stocklabel is set, since the lookup is keyed by it.
            if (clientAppContext.DataContext.Stock.StockPrices.ContainsKey(_stocklabel))
            {
                var stockprice = (StockPrice)clientAppContext.DataContext.Stock.StockPrices[_stocklabel];
                _lastClosePrice = stockprice.LastClosePrice;
            }
            // Fills the rows at once instead of waiting five seconds for the first tick.
            UpdataStockBlocks();

            // Starts or stops the timer for the current market status right after the first query
            // has been scheduled.
            MarketStatusChanged(null);
        }

        public void HistoryViewClose()
        {
            // Set before the timer stops, so a refresh still in flight sees it in its restart step
            // and does not start the timer again.
            _viewClosed = true;
            secondtimer.Stop();
            clientAppContext.SignalTools.UnSubscribe("MarketStatusChanged", VMGroup, VMGuid);
        }

        /// <summary>
        /// Re-queries at once so the rows match the new SelectedValue.
        /// </summary>
        public void OnSelectionChanged()
        {
            UpdataStockBlocks();
        }


        private void OnSecondTimerTicked(object sender, EventArgs e)
        {
            UpdataStockBlocks();
        }

        private void UpdataStockBlocks()
        {
            // Stopped first so that no tick starts a second query while this one runs.
            secondtimer.Stop();

            var task = new Task(() =>
            {
                try
                {
                    // Runs on a thread-pool thread. SelectedValue filters by mode and _stocklabel
                    // picks the security, while the numeric arguments are passed through
                    // unchanged.
                    var response = clientAppContext.BondService.QueryBondDeclarationForms(SelectedValue, 7, -1, -100, _stocklabel);
                    // When the item list is null, the rows keep their old contents, but the timer
                    // is still restarted below.
                    if (StockBlocks != null && response.BondLatestDeclarationiItems != null)
                    {
                        var declarationList = response.BondLatestDeclarationiItems;

                        // Sorts newest first: declare times 100, 300, 200 become 300, 200, 100.
                        declarationList?.Sort((a, b) => { return a.DeclareTime > b.DeclareTime ? -1 : 1; });

                        // Invoke blocks this background thread until the bound collection has been
                        // changed on the UI thread, which must own those changes.
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Trims or pads the rows to the result count. For example, 5 rows and
                            // 3 items remove indexes 4 and 3, while 2 rows and 4 items add 2 blank
                            // rows.
                            if (StockBlocks.Count > declarationList.Count)
                            {
                                for (var i = StockBlocks.Count; i > declarationList.Count; i--)
                                {
                                    StockBlocks.RemoveAt(i - 1);
                                }
                            }
                            else
                            {
                                for (var i = StockBlocks.Count; i < declarationList.Count; i++)
                                {
                                    StockBlocks.Add(new DetailBondItemViewModel());
                                }
                            }

                            // Overwrites every row in place, so each change surfaces through the
                            // row's own property notifications.
                            for (var i = 0; i < declarationList.Count; i++)
                            {
                                StockBlocks[i].DecimalDigit = response.PriceDigit;
                                StockBlocks[i].TradingManner = EnumUtil.GetEnumDescription(declarationList[i].DeclareMeans);
                                StockBlocks[i].BidPrice = declarationList[i].BidPrice;
                                StockBlocks[i].BuyPriceYield = declarationList[i].BuyPriceYield;
                                StockBlocks[i].SellPrice = declarationList[i].SellPrice;
                                StockBlocks[i].SellPriceYield = declarationList[i].SellPriceYield;
                                StockBlocks[i].BidVolume = declarationList[i].BidVolume;
                                StockBlocks[i].SellVolume = declarationList[i].SellVolume;
                                // A DeclareTime of 0 shows as "--". Any other value is converted
                                // with TimeStamp10ToDateTime and shown as HH:mm:ss.
                                StockBlocks[i].TheTime = declarationList[i].DeclareTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(declarationList[i].DeclareTime).ToString("HH:mm:ss"); ;
                                StockBlocks[i].LastClosePrice = _lastClosePrice;
                            }
                        });


                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged and swallowed, so the rows keep their previous
                    // contents and the restart step below still runs.
                    WelbeVel.Base.Log.Logger.Error("债券申报数据查询异常", ex);
                }

                // Restarts the timer on the UI thread, after the dispatcher update has
                // finished, also after a failed query, unless the dialog was closed or hidden
                // meanwhile.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    if (!_viewClosed && CurViewStatus != ViewStatusEnum.Hide && StockConvertService.NeedStartTimer(_marketScope))
                    {
                        secondtimer.Start();
                    }
                });
            });
            task.Start();
        }
    }

    /// <summary>
    /// One declaration row. Each setter goes through Set, so overwriting a value during a refresh
    /// updates the bound cell.
    /// </summary>
    public class DetailBondItemViewModel : NotifyPropertyChanged
    {
        /// <summary>
        /// 序号，取属性显示
        /// </summary>
        [ColumnIgnore]
        public int Row { get; set; }

        /// <summary>
        /// Starts at 4 until the first refresh copies the response's PriceDigit.
        /// </summary>
        private int _decimalDigit = 4;

        /// <summary>
        /// 小数点后有效位数
        /// </summary>
        [ColumnIgnore]
        public int DecimalDigit
        {
            get => _decimalDigit;
            set => Set(ref _decimalDigit, value);
        }

        private uint _declarationKey;
        public uint DeclarationKey
        {
            get => _declarationKey;
            set => Set(ref _declarationKey, value);
        }

        private string _tradingManner;
        public string TradingManner
        {
            get => _tradingManner;
            set => Set(ref _tradingManner, value);
        }

        private long? _bidVolume;
        public long? BidVolume
        {
            get => _bidVolume;
            set => Set(ref _bidVolume, value);
        }

        private decimal _bidPrice;
        public decimal BidPrice
        {
            get => _bidPrice;
            set => Set(ref _bidPrice, value);
        }

        private decimal _buyPriceYield;
        public decimal BuyPriceYield
        {
            get => _buyPriceYield;
            set => Set(ref _buyPriceYield, value);
        }

        private decimal _sellPrice;
        public decimal SellPrice
        {
            get => _sellPrice;
            set => Set(ref _sellPrice, value);
        }

        private decimal _sellPriceYield;
        public decimal SellPriceYield
        {
            get => _sellPriceYield;
            set => Set(ref _sellPriceYield, value);
        }

        private long? _sellVolume;
        /// <summary>
        /// A null SellVolume is given the NullText "- -" through ColumnBinding.
        /// </summary>
        [ColumnBinding(NullText = "- -")]
        public long? SellVolume
        {
            get => _sellVolume;
            set => Set(ref _sellVolume, value);
        }

        private string _thetime;
        public string TheTime
        {
            get => _thetime;
            set => Set(ref _thetime, value);
        }


        private decimal _lastClosePrice;
        /// <summary>
        /// Filled from the dialog's cached last close price on every refresh.
        /// </summary>
        [ColumnIgnore]
        public decimal LastClosePrice
        {
            get { return _lastClosePrice; }
            set { Set(ref _lastClosePrice, value); }
        }


    }
}
