/*
 * Shows a paged, sortable grid of convertible bonds and keeps it current. UpdateSubscription
 * starts one background fetch, OnTaskUpdateSubscription, which queries the current page and
 * subscribes to those labels. It then fills the rows on the UI thread through UpdateItemValues.
 * Pushed quotes arrive in OnMsg and patch the matching rows in place. curStockLabel,
 * selectionRowIndex and SelectedItem carry the selection across refreshes, and
 * StockSelectionChanged broadcasts it to the detail panel. ViewStatusChanged starts the refresh
 * timer when the view is shown or activated. When the view goes inactive, it stops the timer and
 * drops the push subscription.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Utils;
using WelbeVel.Core.ViewModels;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;


namespace WelbeVel.Plugin.Bond.ViewModels
{
    public class ConvBondComprehensiveViewModel : DGListSingleViewModelBase, WelbeVel.Core.Interface.IPluginViewModel
    {
        /// <summary>
        /// Rows bound to the grid, one per bond on the visible page; UpdateItemValues grows or
        /// trims it to the page size and reuses existing row objects.
        /// </summary>
        private ObservableCollection<ConvBondComprehensiveItemViewModel> _items;
        public ObservableCollection<ConvBondComprehensiveItemViewModel> Items
        {
            get { return _items; }
            set { this.Set(ref _items, value, nameof(Items)); }
        }

        private ConvBondComprehensiveItemViewModel selecteditem;
        /// <summary>
        /// Before the value is stored, a non-null row passes its label to ContextMenuParamChanged,
        /// so the context menu follows the new row; assigning null skips that step.
        /// </summary>
        public ConvBondComprehensiveItemViewModel SelectedItem
        {
            get { return selecteditem; }
            set
            {
                if (value != null)
                {
                    this.ContextMenuParamChanged(value.StockLabel);
                }
                this.Set(ref selecteditem, value, nameof(SelectedItem));
            }
        }

        /// <summary>
        /// The column layout is loaded from the "CONVBONDCOMPRE" configuration key before any rows
        /// exist, so the grid has its columns when the first page arrives.
        /// </summary>
        public ConvBondComprehensiveViewModel(object param) : base(param)
        {
            dataGridExColumnCfgKey = "CONVBONDCOMPRE";
            this.Columns = StockConvertService.GetDGVCols(dataGridExColumnCfgKey);
            Items = new ObservableCollection<ConvBondComprehensiveItemViewModel>();
        }


        /// <summary>
        /// Latest page returned by QueryConvBondList; it stays null until the first query succeeds,
        /// and UpdateItemValues does nothing while it is null.
        /// </summary>
        private List<ConvBondStockPrice> _stockPrices;

        /// <summary>
        /// Showing and Actice take the same branch: the timer starts only when
        /// StockConvertService.NeedStartTimer approves the market.
        /// </summary>
        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);
            if (viewStatus==ViewStatusEnum.Showing)
            {
                if (StockConvertService.NeedStartTimer(this.marketCode))
                {
                    _secondtimer.Start();
                }
            }
            else if (viewStatus == ViewStatusEnum.Actice)
            {
                if (StockConvertService.NeedStartTimer(this.marketCode))
                {
                    _secondtimer.Start();
                }
            }
            else if (viewStatus == ViewStatusEnum.Inactive)
            {
                // Going inactive closes popups, stops the timer and cancels the push subscription
                // for this VMGuid. Clearing _preSubscribeStockList makes the next fetch compare
                // its labels with an empty list instead of labels whose subscription was just
                // dropped.
                this.CloseChartPopup();
                delayPupop.Cancel();
                _secondtimer.Stop();
                _preSubscribeStockList.Clear();
                this.clientAppContext.UniversalService.UnSubscribe5978(this.VMGuid);
            }
        }

        /// <summary>
        /// A double-clicked row replaces curStockLabel, so the returned info and later refreshes
        /// both point at that bond; without an argument, the current selection is reported.
        /// </summary>
        public override StockInfo GetStockInfo(DGListItemViewModelBase doubleClickItem = null)
        {
            if (doubleClickItem != null)
            {
                curStockLabel = doubleClickItem.StockLabel;
            }
            return new StockInfo
            {
                StockLabel = curStockLabel,
                MarketScope = _marketScope,
                SortFieldId = sortId,
                SortField = _sortingProperty,
                SortType = this.sorttype,
                StockType = StockTypeEnum.ConvBondList,
                SourceMenuCode=clientAppContext.CurShowMenuCode
            };
        }

        /// <summary>
        /// curStockLabel is cleared first, so the next UpdateItemValues restores the selection by
        /// row number rather than by the label of the old row.
        /// </summary>
        public void OnDataGridExSelectionIndexChanged(DataGridExSelectionIndexChangedRoutedEventArgs eventArgs)
        {
            selectionRowIndex = eventArgs.SelectionRowIndex;
            curStockLabel = "";
            if (Items != null && Items.Count > 0)
            {
                // Row is the absolute position in the whole list (start index plus one), so a row
                // is found only if it is on the loaded page.
                SelectedItem = Items.FirstOrDefault(n => n.Row == eventArgs.SelectionRowIndex);
                if (SelectedItem != null)
                {
                    StockSelectionChanged();
                }
            }
        }
        /// <summary>
        /// Publishes the selected bond only when its label differs from clientAppContext.CurStock,
        /// so refreshes that reselect the same bond send no repeated DetailCurrentStockChanged
        /// message.
        /// </summary>
        public void StockSelectionChanged()
        {
            if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.StockLabel))
            {
                if (clientAppContext.CurStock == null || (clientAppContext.CurStock.StockLabel != SelectedItem.StockLabel))
                {
                    curStockLabel = SelectedItem.StockLabel;
                    var stockInfo = new StockInfo
                    {
                        StockLabel = SelectedItem.StockLabel,
                        MarketScope = _marketScope,
                        SortFieldId = sortId,
                        SortField = _sortingProperty,
                        SortType = this.sorttype,
                        StockName = SelectedItem.StockName,
                        StockType = StockTypeEnum.CnStockList
                    };
                    if (stockInfo != null && !string.IsNullOrEmpty(stockInfo.StockLabel))
                    {
                        // CurStock is set before the message is pushed, so the next comparison
                        // above sees this bond as current.
                        clientAppContext.CurStock = stockInfo;
                        clientAppContext.SignalTools.PushMsg("DetailCurrentStockChanged", stockInfo, "SHELLRightChild", "", "");
                    }
                }
            }
        }

        protected override void UpdateSubscription()
        {
            try
            {
                // Only one subscription task runs at a time. If it is already running, the flag
                // set by BeginFetchTask makes it query again, so this call needs no task of its own.
                if (BeginFetchTask())
                {
                    StartFetchTask(OnTaskUpdateSubscription);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed, so a failed refresh leaves the grid as it
                // was.
                WelbeVel.Base.Log.Logger.Error("沪深A股获取股票列表订阅数据异常", ex);
            }
        }

        /// <summary>
        /// Receives pushed quotes as a list of StockPrice; any other payload, or an empty list, is
        /// ignored.
        /// </summary>
        protected override void OnMsg(object obj)
        {
            List<StockPrice> StockPriceChangeds = obj as List<StockPrice>;
            if (StockPriceChangeds != null && StockPriceChangeds.Count > 0)
            {
                try
                {
                    // Items is bound to the grid, so rows are updated on the UI thread. Each quote
                    // touches only a row whose label matches; quotes for bonds off the page are
                    // dropped.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        foreach (StockPrice item in StockPriceChangeds)
                        {
                            var firstStock = Items.FirstOrDefault(n => n.StockLabel == item.StockLabel);
                            if (firstStock != null)
                            {
                                firstStock.StockName = item.StockName;

                                firstStock.DecimalDigit = (int)item.PriceDigit;
                                firstStock.SetStockBaseValue(item.LastClosePrice);
                                firstStock.VolPercentage.SetCellValue(item.StockLabel, item.VolPercentage);
                                firstStock.Amount.SetCellValue(item.StockLabel, (decimal)item.Amount);
                                // A zero new price is read as no trade yet: SetNullValues blanks
                                // the price cells instead of showing zero.
                                if (item.NewPrice != decimal.Zero)
                                {
                                    firstStock.NewPrice.SetCellValue(item.StockLabel, item.NewPrice);
                                }
                                else
                                {
                                    firstStock.SetNullValues();
                                }
                            }
                        }
                    }));
                }
                catch (Exception)
                {

                }
            }

        }

        /// <summary>
        /// Runs on the UI thread from OnTaskUpdateSubscription and is serialised by _updateLock.
        /// </summary>
        protected override void UpdateItemValues()
        {
            lock (_updateLock)
            {
                if (_stockPrices == null)
                {
                    return;
                }
                // The row count is the smaller of the page size and the rows returned. For
                // example, _pageSize 30 with 12 results gives 12 rows, so 18 trailing rows are
                // removed and none added.
                int PageSize = _pageSize > _stockPrices.Count ? _stockPrices.Count : _pageSize;
                if (PageSize < 0)
                {
                    return;
                }
                for (int i = Items.Count - 1; i >= PageSize; i--)
                {
                    Items.RemoveAt(i);
                }
                for (int i = Items.Count; i < PageSize; i++)
                {
                    var convbondItem = new ConvBondComprehensiveItemViewModel();
                    convbondItem.NewValues();
                    Items.Add(convbondItem);
                }
                ConvBondStockPrice convbondStockPrice = null;
                ConvBondComprehensiveItemViewModel conbondItem = null;
                // Items now has exactly PageSize entries, no more than _stockPrices holds, so
                // _stockPrices[i] is always in range.
                for (int i = 0; i < Items.Count; i++)
                {
                    conbondItem = Items[i];
                    convbondStockPrice = _stockPrices[i];

                    // Row numbers are absolute: with _startIndex 40, the first item becomes row
                    // 41. Selection code matches on this value.
                    conbondItem.Row = _startIndex + i + 1;
                    conbondItem.StockName = convbondStockPrice.StockName;

                    // Label, codes, underlying-stock fields and precision are rewritten only when
                    // the row now holds a different bond or its last close changed.
                    // SetStockBaseValue is called last, after DecimalDigit is set.
                    if (conbondItem.StockLabel != convbondStockPrice.StockLabel || conbondItem.BaseValue != convbondStockPrice.LastClosePrice)//发送过来的Label不同时更新(可能上项数据有变化)
                    {
                        conbondItem.StockLabel = convbondStockPrice.StockLabel;
                        conbondItem.StockDisplayCode = convbondStockPrice.StockDisplayCode;


                        conbondItem.ZGStockLabel = convbondStockPrice.ZGStockLabel;
                        conbondItem.ZGStockDisplayCode = convbondStockPrice.ZGStockDisplayCode;
                        conbondItem.ZGStockName = convbondStockPrice.ZGStockName;
                        conbondItem.DecimalDigit = (int)convbondStockPrice.PriceDigit;
                        conbondItem.IncreasePrecision = convbondStockPrice.IncreasePrecision;
                        conbondItem.ZGLastClosePrice = convbondStockPrice.ZGLastClosePrice;
                        
                        conbondItem.SetStockBaseValue(convbondStockPrice.LastClosePrice);
                    }
                    
                    // These cells are refreshed on every pass, whether or not the bond in the row
                    // changed.
                    conbondItem.VolPercentage.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.VolPercentage);
                    conbondItem.Amount.SetCellValue(convbondStockPrice.StockLabel, (decimal)convbondStockPrice.Amount);
                    conbondItem.ExpiryYield.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.ExpiryYield);
                    conbondItem.Worth.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.Worth);
                    conbondItem.ConvBondNewPrice.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.ConvBondNewPrice);
                    conbondItem.BondPremium.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.BondPremium);
                    // Empty ratings are shown as "--".
                    conbondItem.DebtGrade = string.IsNullOrEmpty(convbondStockPrice.DebtGrade) ? "--" : convbondStockPrice.DebtGrade;
                    conbondItem.MainGrade = string.IsNullOrEmpty(convbondStockPrice.MainGrade) ? "--" : convbondStockPrice.MainGrade;
                    conbondItem.CirculateBalance.SetCellValue(convbondStockPrice.StockLabel, (decimal)convbondStockPrice.CirculateBalance);


                    
                    // Each date is turned into a string and parsed back. A value that fails to
                    // parse is shown as "--"; otherwise it is formatted as yyyy/MM/dd.
                    DateTime? dt = convbondStockPrice.ExpiryDate.ToString().ParseDateTime();
                    conbondItem.ExpiryDate = (dt.HasValue && dt.HasValue) ? (dt.HasValue ? dt.Value.ToString("yyyy/MM/dd") : null) : "--";
                    dt = convbondStockPrice.NextInterestPaymentDate.ToString().ParseDateTime();
                    conbondItem.NextInterestPaymentDate = (dt.HasValue && dt.HasValue) ? (dt.HasValue ? dt.Value.ToString("yyyy/MM/dd") : null) : "--";
                    dt = convbondStockPrice.NextRedeemDate.ToString().ParseDateTime();
                    conbondItem.NextRedeemDate = (dt.HasValue && dt.HasValue) ? (dt.HasValue ? dt.Value.ToString("yyyy/MM/dd") : null) : "--";
                    dt = convbondStockPrice.NextResaleDate.ToString().ParseDateTime();
                    conbondItem.NextResaleDate = (dt.HasValue && dt.HasValue) ? (dt.HasValue ? dt.Value.ToString("yyyy/MM/dd") : null) : "--";
                    dt = convbondStockPrice.StartDate.ToString().ParseDateTime();
                    conbondItem.StartDate = (dt.HasValue && dt.HasValue) ? (dt.HasValue ? dt.Value.ToString("yyyy/MM/dd") : null) : "--";

                    // As in OnMsg, a zero new price blanks the price-dependent cells through
                    // SetNullValues rather than writing zeros.
                    if (convbondStockPrice.NewPrice != decimal.Zero)
                    {
                        conbondItem.NewPrice.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.NewPrice);
                        conbondItem.ZGNewPrice.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.ZGNewPrice);
                        conbondItem.RoseRateToday.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.RoseRateToday);
                        conbondItem.ZGIncrease.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.ZGIncrease);
                        conbondItem.PremiumRate.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.PremiumRate);
                        conbondItem.ArbitrageInterestRate.SetCellValue(convbondStockPrice.StockLabel, convbondStockPrice.ArbitrageInterestRate);
                    }
                    else
                    {
                        conbondItem.SetNullValues();
                    }
                }
                if (Items != null && Items.Count > 0)
                {
                    // With nothing selected yet, the first row of the page is chosen.
                    if (SelectedItemIndex < 0)
                    {
                        SelectedItemIndex = 0;
                        selectionRowIndex = 1;
                    }
                    // No remembered label: the selection goes by row number and is broadcast only
                    // if that row holds a bond.
                    if (string.IsNullOrEmpty(curStockLabel))
                    {
                        SelectedItem = Items.FirstOrDefault(n => n.Row == selectionRowIndex);
                        if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.StockLabel))
                        {
                            StockSelectionChanged();
                        }
                    }
                    else
                    {
                        // Remembered label: the bond is found again even if sorting moved it.
                        // SelectedItemIndex becomes Row - 1, or -1 if the bond left the page.
                        SelectedItem = Items.FirstOrDefault(n => n.StockLabel == curStockLabel);
                        if (SelectedItem != null)
                        {
                            SelectedItemIndex = SelectedItem.Row - 1;
                        }
                        else
                        {
                            SelectedItemIndex = -1;
                        }
                        StockSelectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Background body started by UpdateSubscription. rowcount receives the total number of
        /// matching bonds through the ref parameter of QueryConvBondList.
        /// </summary>
        private void OnTaskUpdateSubscription()
        {
            short rowcount = 0;
            // Each pass clears isHaveNewParam before querying. If the flag is set again while a
            // query runs, the loop queries once more with the newest sort and paging.
            while (isHaveNewParam)
            {
                isHaveNewParam = false;
                // A sort property missing from ConvBondHandler.SortFieldIdDictionary falls back to
                // field id 0, and a missing direction falls back to ascending.
                if (!string.IsNullOrEmpty(_sortingProperty)&& ConvBondHandler.SortFieldIdDictionary.ContainsKey(this._sortingProperty))
                {
                   this.sortId = ConvBondHandler.SortFieldIdDictionary[this._sortingProperty];
                }
                else
                {
                    sortId = 0;
                }
                this.sorttype = this._sortingDirection.HasValue ? this._sortingDirection.Value : ListSortDirection.Ascending;
                // Spaces are removed from the binary pattern and it is left-padded with zeros to
                // 64 digits, so Convert.ToInt64 can parse it in base 2; the value goes to the
                // query unchanged.
                long varbit = Convert.ToInt64("0111 1111 1111 1111 1111 1111 1111 1111 1111 1111 1111".Replace(" ", "").PadLeft(64, '0'), 2);
                _stockPrices = clientAppContext.BondService.QueryConvBondList((short)_startIndex, (short)_pageSize, this.sortId, this.sorttype == ListSortDirection.Descending ? SortTypeEnum.Descending : SortTypeEnum.Ascending, varbit, ref rowcount);
            }
            // A null result leaves _stockPrices, the subscription and the row values unchanged,
            // except for the clearing below.
            if (_stockPrices != null)
            {
                List<string> stockLabels = new List<string>();
                // Rows with an empty label are left out of the subscription.
                _stockPrices.ForEach(n => 
                {
                    if (!string.IsNullOrEmpty(n.StockLabel))
                    {
                        stockLabels.Add(n.StockLabel);
                    }
                });
                // Resubscribes only when ScrambledEquals reports that the page's labels differ
                // from those last subscribed. The saved copy is what later calls compare against.
                if (!stockLabels.ScrambledEquals(_preSubscribeStockList))
                {
                    _preSubscribeStockList = stockLabels.ToList();
                    clientAppContext.UniversalService.SubscribeStockList(stockLabels,this.VMGuid,
                        this.OnMsg, null);
                }

                // Rows, item count and the no-data flag are updated together on the UI thread.
                // ItemsCount comes from the total rowcount, not the page size, so the grid can
                // size its scroll range.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    UpdateItemValues();
                    this.ItemsCount = (int)rowcount;
                    _dataGrid.ItemCount = (int)rowcount;
                    this.IsShowNoData = this.ItemsCount == 0;
                });
            }
            else
            {
                // When the query for a new page returns nothing, the old page's values are cleared
                // so they are not shown at the new position.
                if (_prevStartIndex != _startIndex)
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        for (int i = 0; i < Items.Count; i++)
                        {
                            Items[i].ClearValues();
                        }
                    });
                }
            }
            // Saved for every pass, so the clearing above runs only when the page start has moved
            // since the last fetch.
            _prevStartIndex = _startIndex;
        }

        /// <summary>
        /// Opens the multi-stock chart page with the current market, sort and selected bond;
        /// StartStockLabel is empty when nothing is selected.
        /// </summary>
        public override void ShowMultiStockChart()
        {
            Dictionary<string, object> param = new Dictionary<string, object>();
            param.Add("MenuCode", "MULTISTOCKCHART");
            param.Add("MarketScope", _marketScope);
            param.Add("SourceModuleName", _marketScope.GetDescription());
            param.Add("SourceMenuCode", VMGroup);
            param.Add("sortId", this.sortId);
            param.Add("sorttype", this.sorttype);
            param.Add("StartStockLabel", SelectedItem == null ? "" : SelectedItem.StockLabel);//可转债
            clientAppContext.SignalTools.PushMsg("SetMenuPage", param, "", "", "");
        }
        /// <summary>
        /// The explicit IPluginViewModel members pass straight through to the base view model, so
        /// the plugin host and the base class use the same state.
        /// </summary>
        object WelbeVel.Core.Interface.IPluginViewModel.View
        {
            get => base.View;
            set => base.View = value;
        }
        string WelbeVel.Core.Interface.IPluginViewModel.VMGroup
        {
            get => base.VMGroup;
            set => base.VMGroup = value;
        }
        string WelbeVel.Core.Interface.IPluginViewModel.VMGuid
        {
            get => base.VMGuid;
            set => base.VMGuid = value;
        }
        object[] WelbeVel.Core.Interface.IPluginViewModel.args
        {
            get => base.args;
            set => base.args = value;
        }
        bool WelbeVel.Core.Interface.IPluginViewModel.IsKeepView
        {
            get => base.IsKeepView;
            set => base.IsKeepView = value;
        }
        bool WelbeVel.Core.Interface.IPluginViewModel.IsShowClassicBottomBar
        {
            get => base.IsShowClassicBottomBar;
            set => base.IsShowClassicBottomBar = value;
        }
        bool WelbeVel.Core.Interface.IPluginViewModel.IsShowBottomScrollBar
        {
            get => base.IsShowBottomScrollBar;
            set => base.IsShowBottomScrollBar = value;
        }
        ViewStatusEnum WelbeVel.Core.Interface.IPluginViewModel.CurViewStatus
        {
            get => base.CurViewStatus;
            set => base.CurViewStatus = value;
        }

        void WelbeVel.Core.Interface.IPluginViewModel.KeepViewClose(object obj) => base.KeepViewClose(obj);
    }
}
