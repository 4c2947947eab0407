/*
 * Fills a detail-panel module with the latest trades of the currently selected bond and refreshes
 * them every five seconds while the markets in _marketScope call for a timer. CurStockChanged
 * switches the security: it looks up the security's price, clears the rows, runs a query and
 * applies the current market status. Each refresh stops the timer, queries on a background task,
 * and then on the UI dispatcher sorts the trades newest first and resizes and overwrites the rows.
 * That UI step drops the result if the security changed in the meantime. Hiding the panel stops
 * the timer, and closing it also drops the "MarketStatusChanged" subscription that Init made.
 */
using WelbeVel.Base;
using WelbeVel.Base.Utils;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;


namespace WelbeVel.Plugin.Bond.ViewModels
{
    public class DetailBondModuleTransactionViewModel : ScreenModelBase, IDetailInformationModuleViewModel
    {
        /// <summary>
        /// 当前展示标的
        /// </summary>
        private StockInfo curStock;

        /// <summary>
        /// 当前标的价格
        /// </summary>
        private StockPrice curStockPrice;

        /// <summary>
        /// 二级计时器
        /// </summary>
        private DispatcherTimer secondtimer;

        /// <summary>
        /// Market codes passed to StockConvertService.NeedStartTimer to decide whether periodic
        /// refresh should run.
        /// </summary>
        private List<string> _marketScope = new List<string>()
        {
            "BZ", // 上海债券市场
            "JZ", // 深圳债券市场
        };

        /// <summary>
        /// Creates the timer stopped and the row collection empty, so CurStockChanged can clear it
        /// on first use.
        /// </summary>
        public DetailBondModuleTransactionViewModel(object param)
        {
            secondtimer = new DispatcherTimer();
            secondtimer.Interval = new TimeSpan(0, 0, 5);
            secondtimer.Tick += OnSecondTimerTicked;
            secondtimer.Stop();

            StockBlocks = new BindableCollection<DetailBondTransactionItemViewModel>();
        }

        public override void Init(object param = null)
        {
            base.Init(param);
            clientAppContext.SignalTools.Subscribe("MarketStatusChanged", MarketStatusChanged, VMGroup, VMGuid);

        }

        /// <summary>
        /// Ignores null and an unchanged security, so re-selecting the same one neither clears nor
        /// re-queries.
        /// </summary>
        public void CurStockChanged(StockInfo newStock)
        {
            if (newStock != null && curStock != newStock)
            {
                curStock = newStock;

                curStockPrice = clientAppContext.DataContext.Stock.GetStockPriceByStockLabel<StockPrice>(curStock.StockLabel);

                // Cleared before querying so that rows of the previous security do not stay
                // visible while the new query runs.
                StockBlocks.Clear();

                UpdataStockBlocks(curStock.StockLabel);
                // Applies the market status so the timer runs for the new security when the
                // markets call for it.
                MarketStatusChanged(null);
            }

        }

        private BindableCollection<DetailBondTransactionItemViewModel> stockBlocks;
        public BindableCollection<DetailBondTransactionItemViewModel> StockBlocks
        {
            get
            {
                return this.stockBlocks;
            }
            set
            {
                if (this.stockBlocks != value)
                {
                    this.stockBlocks = value;
                    NotifyOfPropertyChange(() => StockBlocks);
                }
            }
        }

        private DetailBondTransactionItemViewModel selectedBlock;
        public DetailBondTransactionItemViewModel SelectedBlock
        {
            get { return selectedBlock; }
            set
            {
                if (selectedBlock != value)
                {
                    selectedBlock = value;
                    NotifyOfPropertyChange(() => SelectedBlock);
                }
            }
        }

        /// <summary>
        /// Also called directly with null from CurStockChanged. While the panel is hidden it
        /// returns and leaves the timer untouched.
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

        /// <summary>
        /// Hide stops the timer, but Active does not restart it. It resumes on the next
        /// market-status signal or security change.
        /// </summary>
        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);

            switch (viewStatus)
            {
                case ViewStatusEnum.Active:
                case ViewStatusEnum.DeActive:
                    break;
                case ViewStatusEnum.Hide:
                    secondtimer.Stop();
                    break;
                default:
                    break;
            }
        }

        public override void ViewClose(object obj)
        {
            // The timer stops and the subscription is removed before the base close runs.
            secondtimer.Stop();
            clientAppContext.SignalTools.UnSubscribe("MarketStatusChanged", VMGroup, VMGuid);
            base.ViewClose(obj);
        }

        /// <summary>
        /// Opens the trade detail dialog with the selected row object itself as its argument.
        /// </summary>
        public void DGMouseDoubleClick()
        {
            if (SelectedBlock != null)
            {
                ViewModelManager.ShowDialog("Bond", "ClinchADealInfoViewModel", new object[] { SelectedBlock });
            }
        }

        public void OnHistoryClick()
        {
            // Requires curStock to have been set by CurStockChanged, because its label is passed
            // to the history dialog.
            ViewModelManager.ShowDialog("Bond", "TransactionHistoryViewModel", new object[] { curStock.StockLabel });
        }


        private void OnSecondTimerTicked(object sender, EventArgs e)
        {
            // Ticks before any security has been chosen do nothing.
            if (curStock != null)
            {
                UpdataStockBlocks(curStock.StockLabel);
            }
        }

        /// <summary>
        /// The label is passed in and captured, so the UI step can tell whether the result still
        /// belongs to the current security.
        /// </summary>
        private void UpdataStockBlocks(string stockLabel)
        {
            secondtimer.Stop();

            Task task;
            task = new Task(() =>
            {
                try
                {
                    // The numeric arguments go to the trade query unchanged, and only the label
                    // varies.
                    var response = clientAppContext.BondService.QueryHistoryBondVolume(0, 7, -1, -10, stockLabel);
                    if (StockBlocks != null && response.QueryHistoryBondVolumeItems != null)
                    {
                        var transactionList = response.QueryHistoryBondVolumeItems;

                        // Newest SoldTime first: 10, 30, 20 become 30, 20, 10.
                        transactionList?.Sort((a, b) => { return a.SoldTime > b.SoldTime ? -1 : 1; });

                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            // Drops a stale result. For example, if a query for A finishes after
                            // the user switched to B, A's trades are not written into B's rows.
                            if (curStock == null || curStock.StockLabel != stockLabel) return;
                            // Trims rows from the end or appends blank ones until the count equals
                            // the trade count.
                            if (StockBlocks.Count > transactionList.Count)
                            {
                                for (var i = StockBlocks.Count; i > transactionList.Count; i--)
                                {
                                    StockBlocks.RemoveAt(i - 1);
                                }
                            }
                            else
                            {
                                for (var i = StockBlocks.Count; i < transactionList.Count; i++)
                                {
                                    StockBlocks.Add(new DetailBondTransactionItemViewModel());
                                }

                            }

                            for (var i = 0; i < transactionList.Count; i++)
                            {
                   
                                StockBlocks[i].TradingManner = EnumUtil.GetEnumDescription(transactionList[i].SoldWay);
                                StockBlocks[i].TransactionPrice = transactionList[i].SoldPrice;
                                StockBlocks[i].YieldRate = transactionList[i].PriceEarning;
                                StockBlocks[i].Denomination = transactionList[i].SoldVolume;
                                // A SoldTime of 0 shows as "--". Any other value is converted and
                                // shown as HH:mm:ss.
                                StockBlocks[i].TheTime = transactionList[i].SoldTime == 0 ? "--" : DataConvert.TimeStamp10ToDateTime(transactionList[i].SoldTime).ToString("HH:mm:ss");
                                StockBlocks[i].DecimalDigit = response.PriceDigit;
                                StockBlocks[i].LastClosePrice = curStockPrice.LastClosePrice;
                                // Prefixes the settlement value, so a Settlement of 1 shows as
                                // "T+1".
                                StockBlocks[i].SettlementInterval = "T+" + response.QueryHistoryBondVolumeItems[i].Settlement;

                                // Codes 103 and 104 map to their two labels, and any other code
                                // shows "--".
                                switch (transactionList[i].SettlementWay)
                                {
                                    case 103:
                                        StockBlocks[i].SettlementWay = "多边净额";
                                        break;
                                    case 104:
                                        StockBlocks[i].SettlementWay = "逐笔全额";
                                        break;
                                    default:
                                        StockBlocks[i].SettlementWay = "--";
                                        break;
                                }

                            }
                        });


                    }
                }
                catch (Exception ex)
                {
                    // Logged and swallowed, so the rows keep their previous contents and the
                    // restart check below still runs.
                    WelbeVel.Base.Log.Logger.Error("债券成交数据查询异常", ex);
                }

                // Also after a failed query; not once the panel is hidden or closed.
                if (CurViewStatus != ViewStatusEnum.Hide && CurViewStatus != ViewStatusEnum.KeepViewClose && StockConvertService.NeedStartTimer(_marketScope))
                {
                    secondtimer.Start();
                }

            });
            task.Start(); ;
        }
    }
}
