/*
 * Keeps a data-grid page of convertible-bond quotes (stock type Cb) in sync with the quote service
 * and shares the selected bond with the rest of the client. UpdateSubscription asks the service
 * for one page into _stockPrices. UpdateItemValues then resizes Items to that page, copies the
 * values across and restores the selection by curStockLabel or row. OnMsg applies pushed price
 * lists to matching rows on the UI thread, and both paths hold _updateLock while they touch Items.
 * Changes of selection end in StockSelectionChanged, which sets clientAppContext.CurStock and
 * signals the detail pane; view status decides when the timer runs and when the push subscription
 * is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using WelbeVel.Base;
using WelbeVel.Core.ViewModels;
using WelbeVel.Core.Interface;
using System.Threading.Tasks;
using WelbeVel.Core.Business.Common;
using WelbeVel.Model;
using WelbeVel.Frameworks;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// 可转债列表
    /// </summary>
    public class ConvBondListViewModel : DGListSingleViewModelBase, IPluginViewModel
    {
        /// <summary>
        /// Row view models for the current page only; UpdateItemValues keeps its count equal to the
        /// number of quotes shown.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<ConvBondListItemViewModel> _items;
        public System.Collections.ObjectModel.ObservableCollection<ConvBondListItemViewModel> Items
        {
            get { return _items; }
            set { Set(nameof(Items), ref _items, value); }
        }

        /// <summary>
        /// Backing field for SelectedItem; UpdateItemValues and OnDataGridExSelectionIndexChanged
        /// assign the property, not this field, so the context menu is kept current.
        /// </summary>
        private ConvBondListItemViewModel selecteditem;
        public ConvBondListItemViewModel SelectedItem
        {
            get { return selecteditem; }
            set
            {
                //将选中项设置到菜单参数上
                if (value != null)
                {
                    // Runs before Set, so the menu parameter already holds the new label when the
                    // change notification fires; a null value leaves the previous label in place.
                    this.ContextMenuParamChanged(value.StockLabel);
                }
                Set(nameof(SelectedItem), ref selecteditem, value);
            }
        }

        public ConvBondListViewModel(object param):base(param)
        {
            // The same key is stored and used to load the grid columns, so both must name the same
            // configuration.
            this.dataGridExColumnCfgKey = "CONVBOND";
            this.Columns = StockConvertService.GetDGVCols(this.dataGridExColumnCfgKey);
            Items = new System.Collections.ObjectModel.ObservableCollection<ConvBondListItemViewModel>();
        }

        //视图状态改变时的操作
        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);
            if (viewStatus == ViewStatusEnum.Actived)
            {
                //启动定时器
                if (StockConvertService.NeedStartTimer(marketCode))
                {
                    // The timer is started only when the service reports it is needed for the
                    // current marketCode.
                    _secondtimer.Start();
                }
            }
            else if(viewStatus == ViewStatusEnum.Inactived)
            {
                //启动定时器
                if (StockConvertService.NeedStartTimer(marketCode))
                {
                    _secondtimer.Start();
                }
            }
            else if (viewStatus == ViewStatusEnum.Closed)
            {
                //关闭k线浮动窗口
                this.CloseChartPopup();
                // Teardown on close: cancel the pending popup, stop refreshing, forget the
                // pre-subscribed list, and cancel pushed quotes registered under this view's
                // VMGuid.
                delayPupop.Cancel();
                //暂停定时器
                _secondtimer.Stop();
                //将预订阅股票列表清空
                _preSubscribeStockList.Clear();
                //取消5978主动推送行情
                clientAppContext.UniversalService.UnSubscribe5978(this.VMGuid);
            }
        }

        /// <summary>
        /// 获取股票
        /// </summary>
        /// <returns></returns>
        public override StockInfo GetStockInfo(DGListItemViewModelBase doubleClickItem = null)
        {
            // A double-clicked row overrides the current label; without one, the last label chosen
            // through selection is returned.
            if (doubleClickItem != null)
            {
                this.curStockLabel = doubleClickItem.StockLabel;
            }
            // Carries the market scope and sort state, so the receiver can rebuild the same
            // ordered list.
            return new StockInfo()
            {
                StockLabel = curStockLabel,
                MarketScope = this._marketScope,
                SortFieldId = sortId,
                SortField = _sortingProperty,
                SortType = sorttype,
                StockType = StockTypeEnum.Cb,
                SourceMenuCode = clientAppContext.CurShowMenuCode
            };
        }

        /// <summary>
        /// Handles a row change in the grid; SelectionRowIndex is matched against each item's
        /// one-based absolute Row, not its position in Items.
        /// </summary>
        public void OnDataGridExSelectionIndexChanged(DataGridExSelectionIndexChangedRoutedEventArgs eventArgs)
        {
            this.selectionRowIndex = eventArgs.SelectionRowIndex;
            // Clearing the label first means that if no item has that Row, the next refresh falls
            // back to selecting by selectionRowIndex.
            this.curStockLabel = "";
            if (Items != null && Items.Count > 0)
            {
                this.SelectedItem = Items.FirstOrDefault(n => n.Row == eventArgs.SelectionRowIndex);
                if (this.SelectedItem != null)
                {
                    StockSelectionChanged();
                }
            }
        }
        /// <summary>
        /// Publishes the selected bond, but only when its label differs from
        /// clientAppContext.CurStock, so reselecting the same bond sends no signal and leaves
        /// curStockLabel as it was.
        /// </summary>
        public void StockSelectionChanged()
        {
            if (this.SelectedItem != null && !string.IsNullOrEmpty(this.SelectedItem.StockLabel))
            {
                if (clientAppContext.CurStock == null || clientAppContext.CurStock.StockLabel != this.SelectedItem.StockLabel)
                {
                    this.curStockLabel = this.SelectedItem.StockLabel;
                    //信号联动
                    StockInfo stockInfo = new StockInfo()
                    {
                        StockLabel = this.SelectedItem.StockLabel,
                        MarketScope = this._marketScope,
                        SortFieldId = sortId,
                        SortField = _sortingProperty,
                        SortType = sorttype,
                        StockName = this.SelectedItem.StockName,
                        StockType = StockTypeEnum.Cb
                    };
                    // The label has already been checked above, so this condition holds for every
                    // stockInfo built here.
                    if (stockInfo != null && !string.IsNullOrEmpty(stockInfo.StockLabel))
                    {
                        clientAppContext.CurStock = stockInfo;
                        // Sets the shared current stock before the signal goes out, so listeners
                        // that read CurStock see the new bond.
                        clientAppContext.SignalTools.PushMsg("DetailCurrentStockChanged", stockInfo, "SHELLRightChild");
                    }
                }
            }
        }

        /// <summary>
        /// Refreshes the page of quotes from the service; any exception is logged and the list
        /// keeps its previous contents.
        /// </summary>
        protected override void UpdateSubscription()
        {
            try
            {
                // A new fill task starts only when no earlier one is running. A call made while it
                // runs makes it fill again with the new values.
                if (BeginFetchTask())
                {
                    //先更新行情值
                    short rowcount = 0;
                    // Reset before subscribing, so parameters that change during this fetch are
                    // seen as new afterwards.
                    Action fetch = () =>
                    {
                        this.isHaveNewParam = false;
                        // Fills _stockPrices by reference for the page given by _pageSize and
                        // _startIndex, hands UpdateItemValues over as the callback, and returns
                        // the total row count narrowed to short.
                        rowcount = (short)clientAppContext.UniversalService.SubscribeBondStockViewList(_pageSize, _startIndex, GetOptimizationCriteria(), VMGuid, UpdateItemValues, ref _stockPrices);
                        // Called directly as well, so the rows reflect _stockPrices as soon as the
                        // subscribe call returns.
                        this.UpdateItemValues();
                        this.ItemsCount = rowcount;
                        // The grid's item count is set to the returned total, not to Items.Count,
                        // so it can page through rows that are not loaded.
                        _dataGrid.ItemCount = rowcount;
                        this.IsShowNoData = this.ItemsCount == 0;
                    };
                    StartFetchTask(fetch);
                }
            }
            catch (Exception ex)
            {
                WelbeVel.Base.Log.Logger.Error("沪深A股获取股票列表订阅数据异常", ex);
            }
        }
        /// <summary>
        /// Applies a pushed list of changed quotes; anything that is not a non-empty
        /// List&lt;StockPrice&gt; is ignored.
        /// </summary>
        protected override void OnMsg(object obj)
        {
            var StockPriceChangeds = obj as List<StockPrice>;
            if (StockPriceChangeds != null)
            {
                if (StockPriceChangeds.Count > 0)
                {
                    try
                    {
                        //在UI线程上调用
                        Application.Current.Dispatcher.Invoke(delegate
                        {
                            // The same lock as UpdateItemValues, so pushed values are not written
                            // while the page is being resized or refilled.
                            lock (_updateLock)
                            foreach (StockPrice item in StockPriceChangeds)
                            {
                                // Matched by label, so pushed quotes for bonds not on the current
                                // page are dropped.
                                var dgItem = Items.FirstOrDefault(n => { return n.StockLabel == item.StockLabel; });
                                if (dgItem != null)
                                {
                                    dgItem.StockName = item.StockName;
                                    dgItem.DecimalDigit = item.PriceDigit;
                                    // Name, digits and base are refreshed for every match, even
                                    // when the price fields below are cleared.
                                    dgItem.SetStockBaseValue(item.LastClosePrice);
                                    //防止偶尔推送的数据不对，造成数据较大偏差
                                    if(item.NewPrice!= decimal.Zero)
                                    {
                                        dgItem.NewPrice.SetCellValue(item.StockLabel, item.NewPrice);
                                        dgItem.RoseToday.SetCellValue(item.StockLabel, item.RoseToday);
                                        dgItem.RoseRateToday.SetCellValue(item.StockLabel, item.RoseRateToday);
                                        dgItem.Volume.SetCellValue(item.StockLabel, item.Volume);
                                        dgItem.Amount.SetCellValue(item.StockLabel, item.Amount);
                                        dgItem.HighPrice.SetCellValue(item.StockLabel, item.HighPrice);
                                        dgItem.LowPrice.SetCellValue(item.StockLabel, item.LowPrice);
                                        dgItem.Amplitude.SetCellValue(item.StockLabel, item.Amplitude);
                                        dgItem.TurnoverRate.SetCellValue(item.StockLabel, item.TurnoverRate);
                                        dgItem.VolPercentage.SetCellValue(item.StockLabel, item.VolPercentage);
                                    }
                                    else
                                    {
                                        // A zero NewPrice blanks the row's price cells instead of
                                        // showing a zero-based change.
                                        dgItem.SetNullValues();
                                    }
                                }
                            }
                        });
                    }
                    catch (Exception)
                    { }
                }
            }
        }

        /// <summary>
        /// 更新行情列表
        /// </summary>
        protected override void UpdateItemValues()
        {
            // Runs from UpdateSubscription and is also passed to the service as a callback, so it
            // holds the lock shared with OnMsg.
            lock (_updateLock)
            {
                if (_stockPrices == null)
                {
                    return;
                }
                //行情列表包含股票数量
                int stockCount = _pageSize > _stockPrices.Count ? _stockPrices.Count : _pageSize;
                if (stockCount < 0)
                {
                    return;
                }
                #region 调整ViewModel对象列表的容量，保证和行情数据的数量一致
                //计数对象高于行情数，删除
                for (int i = Items.Count - 1; i >= stockCount; i--)
                {
                    Items.RemoveAt(i);
                }
                //对象低于行情数量，新增
                for (int i = Items.Count; i < stockCount; i++)
                {
                    ConvBondListItemViewModel viewModel = new ConvBondListItemViewModel();
                    // New rows begin with fresh value cells before the loop below fills them.
                    viewModel.NewValues();
                    Items.Add(viewModel);
                }
                #endregion
                // Items.Count now equals stockCount, so every index here is within _stockPrices.
                for (int i = 0; i < Items.Count; i++)
                {
                    var viewModel = Items[i];
                    //设置行号
                    viewModel.Row = this._startIndex + i + 1;
                    //将股票行情信息渲染到ViewModel对象上
                    viewModel.StockName = _stockPrices[i].StockName;
                    //更新行情信息
                    if (viewModel.StockLabel != _stockPrices[i].StockLabel || viewModel.BaseValue != _stockPrices[i].LastClosePrice)
                    {
                        viewModel.StockLabel = _stockPrices[i].StockLabel;
                        viewModel.StockDisplayCode = _stockPrices[i].StockDisplayCode;
                        viewModel.DecimalDigit = _stockPrices[i].PriceDigit;
                        viewModel.SetStockBaseValue(_stockPrices[i].LastClosePrice);
                    }
                    // Previous close and the valuation cells are set even when NewPrice is zero;
                    // only the price-driven cells below depend on it.
                    viewModel.LastClosePrice.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].LastClosePrice);
                    viewModel.PE.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].PE);
                    viewModel.PB.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].PB);
                    viewModel.TotalValue.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].TotalValue); 
                    viewModel.CirculationValue.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].CirculationValue);
                    //防止偶尔推送的数据不对，造成数据较大偏差
                    if(_stockPrices[i].NewPrice!= decimal.Zero)
                    {
                        viewModel.NewPrice.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].NewPrice);
                        viewModel.RoseToday.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].RoseToday);
                        viewModel.RoseRateToday.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].RoseRateToday);
                        viewModel.Volume.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].Volume);
                        viewModel.Amount.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].Amount);
                        viewModel.HighPrice.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].HighPrice);
                        viewModel.LowPrice.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].LowPrice);
                        viewModel.Amplitude.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].Amplitude);
                        viewModel.TurnoverRate.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].TurnoverRate);
                        viewModel.VolPercentage.SetCellValue(_stockPrices[i].StockLabel, _stockPrices[i].VolPercentage);
                    }
                    else
                    {
                        viewModel.SetNullValues();
                    }
                }
                if (this.Items != null && this.Items.Count > 0)
                {
                    // With no selection yet, the first grid row is chosen: index 0 and row number
                    // 1.
                    if (this.SelectedItemIndex < 0)
                    {
                        this.SelectedItemIndex = 0;
                        this.selectionRowIndex = 1;
                    }
                    //判断当前股票是否存在，如果不存在则默认选择第一行
                    if (string.IsNullOrEmpty(this.curStockLabel))
                    {
                        // On a later page no item has the requested row, and SelectedItem becomes
                        // null with no signal sent.
                        this.SelectedItem = this.Items.FirstOrDefault(n => n.Row == this.selectionRowIndex);
                        if (this.SelectedItem != null && !string.IsNullOrEmpty(this.SelectedItem.StockLabel))
                        {
                            this.StockSelectionChanged();
                        }
                    }
                    else
                    {
                        // A remembered label follows the bond to its new row after a re-sort or
                        // refresh.
                        this.SelectedItem = this.Items.FirstOrDefault(n => n.StockLabel == this.curStockLabel);
                        if (this.SelectedItem != null)
                        {
                            // The index comes from the absolute row, e.g. Row 21 gives
                            // SelectedItemIndex 20.
                            this.SelectedItemIndex = this.SelectedItem.Row - 1;
                        }
                        else
                        {
                            // The remembered bond is not on this page, so the index is set to -1.
                            this.SelectedItemIndex = -1;
                        }
                        // Called in both cases; with SelectedItem null it sends nothing.
                        this.StockSelectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// 显示多股同列
        /// </summary>
        public override void ShowMultiStockChart()
        {
            // Opens the multi-stock chart page with the same market and sort settings, starting
            // from the selected bond.
            System.Collections.Generic.Dictionary<string, object> param = new System.Collections.Generic.Dictionary<string, object>();
            param.Add("MenuCode", "MULTISTOCKCHART");
            param.Add("MarketScope", _marketScope);
            param.Add("SourceModuleName", _marketScope.GetDescription());
            // The source menu code sent is this view's VMGroup, not
            // clientAppContext.CurShowMenuCode as in GetStockInfo.
            param.Add("SourceMenuCode", this.VMGroup);
            param.Add("sortId", this.sortId);
            param.Add("sorttype", this.sorttype);
            // An empty label is sent when nothing is selected.
            param.Add("StartStockLabel", this.SelectedItem == null ? "": this.SelectedItem.StockLabel);
            clientAppContext.SignalTools.PushMsg("SetMenuPage", param, "");
        }

        #region IPluginViewModel实现
        /// <summary>
        /// Explicit interface members forward to the inherited properties, so the plugin host and
        /// the base class share one state.
        /// </summary>
        object IPluginViewModel.View { get => View; set => View = value; }
        string IPluginViewModel.VMGroup { get => VMGroup; set => VMGroup = value; }
        string IPluginViewModel.VMGuid { get => VMGuid; set => VMGuid = value; }
        object[] IPluginViewModel.args { get => args; set => args = value; }

        bool IPluginViewModel.IsKeepView { get => IsKeepView; set => IsKeepView = value; }

        bool IPluginViewModel.IsShowClassicBottomBar { get => IsShowClassicBottomBar; set => IsShowClassicBottomBar = value; }
        bool IPluginViewModel.IsShowBottomScrollBar { get => IsShowBottomScrollBar; set => IsShowBottomScrollBar = value; }
        ViewStatusEnum IPluginViewModel.CurViewStatus { get => CurViewStatus; set => CurViewStatus = value; }

        /// <summary>
        /// Forwards to the base implementation with the same argument.
        /// </summary>
        void IPluginViewModel.KeepViewClose(object obj)
        {
            base.KeepViewClose(obj);
        }
        #endregion

        /// <summary>
        /// Clears the values of every item in place; the number of items and their order are left
        /// unchanged.
        /// </summary>
        private void ClearItemValues()
        {
            for (int i = 0; i < Items.Count; i++)
            {
                Items[i].ClearValues();
            }
        }
    }
}
