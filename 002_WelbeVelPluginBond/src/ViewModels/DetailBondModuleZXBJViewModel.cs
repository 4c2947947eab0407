/*
 * Shows a grid of bond declarations for the current stock and refreshes it every five seconds
 * while the market scope calls for it. The host calls CurStockChanged with a new stock, which
 * clears the rows, reads the stock price and starts a refresh. A refresh queries the bond service
 * on a worker task and rewrites StockBlocks on the UI thread. The info type given to the
 * constructor decides which query runs and whether the history button shows. Market status
 * signals, view status changes and ViewClose start or stop the shared timer, and double-click and
 * the history button open dialogs built from the loaded data.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Base.Utils;
using WelbeVel.Core;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Model;
using WelbeVel.Plugin.Bond.Views;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    public class DetailBondModuleZXBJViewModel : ScreenModelBase, IDetailInformationModuleViewModel, IPluginViewModel
    {
        #region 定义
        private StockInfo curStock;
        private StockPrice curStockPrice;
        /// <summary>
        /// Fixed in the constructor; ZXBJZX selects the latest-declaration query and hides the
        /// history button, and any other type selects the declaration-forms query.
        /// </summary>
        private InformationTypeEnum curInfoType;
        /// <summary>
        /// Five-second refresh timer, stopped at the start of each refresh and restarted only after
        /// the query finishes, when market state still calls for it.
        /// </summary>
        private DispatcherTimer secondtimer;
        /// <summary>
        /// Last loaded declarations, in the same order as StockBlocks, so a selected row's
        /// DeclarationKey can be looked up here on double-click.
        /// </summary>
        private List<BondLatestDeclarationiItem> declarationList;
        private int _decimalDigit;
        private BindableCollection<DetailBondItemViewModel> stockBlocks;
        /// <summary>
        /// Market scope codes passed to StockConvertService.NeedStartTimer to decide whether timed
        /// refresh runs.
        /// </summary>
        private List<string> _marketScope = new List<string>() { "BZ", "JZ" };
        private DetailBondItemViewModel selectedBlock;
        private Visibility historyVisibility;
        public BindableCollection<DetailBondItemViewModel> StockBlocks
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
        public DetailBondItemViewModel SelectedBlock
        {
            get => selectedBlock; set
            {
                if (selectedBlock != value)
                {
                    selectedBlock = value;
                    NotifyOfPropertyChange(() => SelectedBlock);
                }
            }
        }

        public Visibility HistoryVisibility
        {
            get => historyVisibility; set
            {
                if (historyVisibility != value)
                {
                    historyVisibility = value;
                    NotifyOfPropertyChange(() => HistoryVisibility);
                }
            }
        }
        #endregion 定义

        #region 构造函数

        public DetailBondModuleZXBJViewModel(object param)
        {
            // A null param falls back to ZXBJZX; any other param must be an InformationType or the
            // cast throws.
            curInfoType = param == null ? InformationTypeEnum.ZXBJZX : ((InformationType)param).InfoType;
            HistoryVisibility = curInfoType == InformationTypeEnum.ZXBJZX ? Visibility.Collapsed : Visibility.Visible;

            secondtimer = new DispatcherTimer();
            // The timer is created stopped; MarketStatusChanged or the end of a refresh starts it.
            secondtimer.Interval = new TimeSpan(0, 0, 5);
            secondtimer.Tick += OnSecondTimerTicked;
            StockBlocks = new BindableCollection<DetailBondItemViewModel>();
        }

        #endregion 构造函数

        #region 方法

        public override void Init(object param = null)
        {
            base.Init(param);
            // Subscribes under this view model's group and guid; ViewClose removes the
            // subscription with the same pair.
            clientAppContext.SignalTools.Subscribe("MarketStatusChanged", MarketStatusChanged, VMGroup, VMGuid);
        }

        public void CurStockChanged(StockInfo newStock)
        {
            if (newStock != null)
            {
                // Passing the same StockInfo instance again does nothing, so no extra query is
                // made.
                if (curStock != newStock)
                {
                    curStock = newStock;

                    // Read once per stock change, this price supplies LastClosePrice to every row
                    // on each later refresh.
                    curStockPrice = clientAppContext.DataContext.Stock.GetStockPriceByStockLabel<StockPrice>(curStock.StockLabel);
                    // Rows are cleared first so the previous stock's declarations are not shown
                    // while the new query runs.
                    this.StockBlocks.Clear();
                    UpdataStockBlocks(curStock.StockLabel);

                    // Decides from the current market state whether the timer should run for the
                    // new stock.
                    MarketStatusChanged(null);
                }
            }
        }

        private void MarketStatusChanged(object obj)//开收盘
        {
            // Once the view is kept closed, market signals no longer restart the timer.
            if (CurViewStatus == ViewStatusEnum.KeepViewClose) return;
            if (StockConvertService.NeedStartTimer(_marketScope))
                secondtimer.Start();
            else
                secondtimer.Stop();
        }

        #region 独立视图

        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);
            switch (viewStatus)
            {
                case ViewStatusEnum.Foreground:
                    break;
                case ViewStatusEnum.Background:
                    break;
                case ViewStatusEnum.KeepViewClose:
                    // MarketStatusChanged and the end of a refresh both check for KeepViewClose,
                    // so the timer stays stopped after this.
                    secondtimer.Stop();
                    break;
                default:
                    break;
            }
        }

        public override void ViewClose(object obj)
        {
            secondtimer.Stop();
            clientAppContext.SignalTools.UnSubscribe("MarketStatusChanged", VMGroup, VMGuid);
            base.ViewClose(obj);
        }

        #endregion 独立视图

        public void DGMouseDoubleClick()
        {
            // Nothing opens before a query has filled declarationList or while no row is selected.
            if (SelectedBlock != null && declarationList != null)
            {
                // Matches by DeclarationKey rather than by row index, because row contents are
                // rewritten on every refresh.
                BondLatestDeclarationiItem DeclarInfo =
               declarationList.Where(x => x.DeclarationKey == SelectedBlock.DeclarationKey).FirstOrDefault();

                ViewModelManager.ShowDialog("Bond", "DeclarationInfoViewModel", new object[] { DeclarInfo, curStockPrice }, "", null);
            }
        }

        public void OnHistoryClick()
        {
            ViewModelManager.ShowDialog("Bond", "DeclareHistoryViewModel", new object[] { curStock.StockLabel }, "", null);
        }

        private void OnSecondTimerTicked(object sender, EventArgs e)
        {
            // Ticks before any stock has been chosen do nothing.
            if (curStock != null)
                UpdataStockBlocks(curStock.StockLabel);
        }

        private void UpdataStockBlocks(string stockLabel)
        {
            secondtimer.Stop();
            Task task = new Task(() =>
            {
                try
                {
                    // The query results are kept in locals here and copied to declarationList and
                    // _decimalDigit on the UI thread, where the double-click handler reads them.
                    List<BondLatestDeclarationiItem> items = new List<BondLatestDeclarationiItem>();
                    int digit;
                    if (curInfoType == InformationTypeEnum.ZXBJZX)
                    {
                        BondLatestDeclaration response = clientAppContext.BondService.QueryBondLatestDeclaration((byte)BondDeclareView.Merge, 7, stockLabel);
                        digit = response.PriceDigit;
                        items = response.BondLatestDeclarationiItems;
                    }
                    else
                    {
                        BondDeclarationForms historyResponse = clientAppContext.BondService.QueryBondDeclarationForms((byte)BondDeclareView.Merge, 7, -1, -10, stockLabel);
                        digit = historyResponse.PriceDigit;
                        items = historyResponse.BondLatestDeclarationiItems;
                        // Newest first: a declaration with DeclareTime 200 is placed before one
                        // with 100.
                        items?.Sort((a, b) =>
                        {
                            return a.DeclareTime > b.DeclareTime ? -1 : 1;
                        });
                    }

                    // A null item list skips the UI update and leaves the previous rows in place.
                    if (StockBlocks != null && items != null)
                    {
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Drops a response that arrives after the user switched to another
                            // stock, so stale rows do not overwrite the new stock's grid.
                            if (curStock == null || curStock.StockLabel != stockLabel) return;
                            declarationList = items;
                            _decimalDigit = digit;
                            // Resizes StockBlocks to the new list length and then rewrites rows in
                            // place, reusing existing row objects; with 5 rows and 3 items,
                            // indexes 4 and 3 are removed and rows 0 to 2 are overwritten.
                            if (StockBlocks.Count > declarationList.Count)
                            {
                                for (int i = StockBlocks.Count; i > declarationList.Count; i--)
                                    StockBlocks.RemoveAt(i - 1);
                            }
                            else
                            {
                                for (int i = StockBlocks.Count; i < declarationList.Count; i++)
                                    StockBlocks.Add(new DetailBondItemViewModel() { });
                            }
                            for (int i = 0; i < declarationList.Count; i++)
                            {
                                StockBlocks[i].DeclarationKey = declarationList[i].DeclarationKey;
                                StockBlocks[i].DecimalDigit = _decimalDigit;
                                StockBlocks[i].TradingManner = EnumUtil.GetEnumDescription(declarationList[i].DeclareMeans);
                                StockBlocks[i].BidPrice = declarationList[i].BidPrice;
                                StockBlocks[i].BuyPriceYield = declarationList[i].BuyPriceYield;
                                StockBlocks[i].SellPrice = declarationList[i].SellPrice;
                                StockBlocks[i].SellPriceYield = declarationList[i].SellPriceYield;
                                StockBlocks[i].BidVolume = declarationList[i].BidVolume;
                                StockBlocks[i].SellVolume = declarationList[i].SellVolume;
                                // A DeclareTime of 0 shows as "--"; any other value goes through
                                // DataConvert.TimeStamp10ToDateTime and is shown as HH:mm:ss.
                                StockBlocks[i].TheTime = declarationList[i].DeclareTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(declarationList[i].DeclareTime).ToString("HH:mm:ss");
                                StockBlocks[i].LastClosePrice = curStockPrice.LastClosePrice;
                            }
                        });
                    }
                }
                catch (Exception ex)
                {
                    WelbeVel.Base.Log.Logger.Error("债券申报数据查询异常", ex);
                }

                // Reached whether or not the query threw, so a failed refresh is retried on the
                // next tick.
                if (CurViewStatus != ViewStatusEnum.KeepViewClose && StockConvertService.NeedStartTimer(_marketScope))
                {
                    //开市时间定时刷新买入卖出队列
                    secondtimer.Start();
                }
            });
            // Returns without waiting, so CurStockChanged goes on to MarketStatusChanged before
            // the rows are filled.
            task.Start();
        }

        #endregion 方法
    }
}
