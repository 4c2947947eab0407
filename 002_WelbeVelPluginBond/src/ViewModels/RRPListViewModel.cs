/*
 * Shows one page of bond trading rows in a sortable data grid, keeps them fresh from server
 * queries and pushed price updates, and keeps the app-wide current stock in step with the selected
 * row. AnalysisParam fixes the market scope and maps it to the bond market code that every query
 * uses. UpdateSubscription runs a background fetch that queries one page, subscribes to that
 * page's labels and then, on the UI thread, calls UpdateItemValues to copy the result into Items
 * and restore the selection. OnMsg later patches matching rows from pushed prices. _stockPrices is
 * shared between the fetch task and UpdateItemValues, and curStockLabel decides which row is
 * re-selected after each refresh.
 */
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.Utils;
using WelbeVel.Core.ViewModels;
using WelbeVel.DAL.Entity;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace WelbeVel.Plugin.Bond.ViewModels
{
    /// <summary>
    /// 现券买卖
    /// </summary>
    public class RRPListViewModel : DGListSingleViewModelBase, IPluginViewModel
    {
        /// <summary>
        /// Grid rows for the current page only; UpdateItemValues grows or trims this collection to
        /// the page result and reuses existing row objects.
        /// </summary>
        private ObservableCollection<BondListItemViewModel> _items;
        public ObservableCollection<BondListItemViewModel> Items
        {
            get { return _items; }
            set { Set(ref _items, value); }
        }
        #region 首屏列表选中发生变化时的处理
        /// <summary>
        /// The setter updates the context menu for any non-null value before storing it, even when
        /// the same item is set again.
        /// </summary>
        private BondListItemViewModel selecteditem;
        public BondListItemViewModel SelectedItem
        {
            get { return selecteditem; }
            set
            {
                if(value != null)
                {
                    ContextMenuParamChanged(value.StockLabel);
                }
                Set(ref selecteditem, value);
            }
        }
        #endregion
        /// <summary>
        /// Latest page returned by QueryBondList. The fetch task writes it and UpdateItemValues
        /// reads it under _updateLock; null means no page has been received or the last query
        /// returned null.
        /// </summary>
        List<BondStockPrice> _stockPrices = null;
        BondMarketScopeEnum _bondMarketScop = BondMarketScopeEnum.上海现券买卖;
        /// <summary>
        /// The "RRP" key selects the grid column layout, and Items starts empty so bindings and
        /// UpdateItemValues never see a null collection.
        /// </summary>
        public RRPListViewModel(object param)
              : base(param)

        {
            dataGridExColumnCfgKey = "RRP";
            Columns = StockConvertService.GetDGVCols(dataGridExColumnCfgKey);
            Items = new ObservableCollection<BondListItemViewModel>();
        }
        /// <summary>
        /// PrepareBranch runs after the base call, so it maps whatever _marketScope holds at that
        /// point, not necessarily the value set here.
        /// </summary>
        public override bool AnalysisParam()
        {
            _marketScope = MarketScopeEnum.上海现券;
            var result = base.AnalysisParam();
            PrepareBranch();
            return result;
        }
        /// <summary>
        /// The refresh timer restarts both after suspend and after startup, but only when
        /// NeedStartTimer allows it for marketCode.
        /// </summary>
        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);
            if (viewStatus == ViewStatusEnum.挂起完成)
            {
                if (StockConvertService.NeedStartTimer(marketCode))
                    _secondtimer.Start();
            }
            else if (viewStatus == ViewStatusEnum.启动完成)
            {
                if (StockConvertService.NeedStartTimer(marketCode))
                    _secondtimer.Start();
            }
            else if (viewStatus == ViewStatusEnum.关闭中)
            {
                CloseChartPopup();
                delayPupop.Cancel();
                _secondtimer.Stop();
                // Clearing the remembered labels means the next fetch cannot skip subscribing
                // because the list looks unchanged.
                _preSubscribeStockList.Clear();
                clientAppContext.UniversalService.UnSubscribe5978(VMGuid);
            }
        }
        /// <summary>
        /// A double-clicked row overrides curStockLabel, which UpdateItemValues also uses to choose
        /// the selected row on the next refresh.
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
                SortType = sorttype,
                StockType = StockTypeEnum.现券买卖合集,
                SourceMenuCode = clientAppContext.CurShowMenuCode
            };
        }
        /// <summary>
        /// curStockLabel is cleared so a later refresh selects by row number instead of by label.
        /// Row numbers run across pages: with _startIndex 20, the second row has Row 22.
        /// </summary>
        public void OnDataGridExSelectionIndexChanged(DataGridExSelectionIndexChangedRoutedEventArgs eventArgs)
        {
            selectionRowIndex = eventArgs.SelectionRowIndex;
            curStockLabel = "";
            if (Items != null && Items.Count > 0)
            {
                SelectedItem = Items.Where(n => n.Row == eventArgs.SelectionRowIndex).FirstOrDefault();
                if (SelectedItem != null)
                {
                    StockSelectionChanged();
                }
            }
        }
        /// <summary>
        /// Pushes a change only when the selected label differs from the app's current stock, so
        /// repeated refreshes of the same selection send no message.
        /// </summary>
        public void StockSelectionChanged()
        {
            if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.StockLabel))
            {
                if (clientAppContext.CurStock == null || clientAppContext.CurStock.StockLabel != SelectedItem.StockLabel)
                {
                    curStockLabel = SelectedItem.StockLabel;
                    StockInfo stockInfo = new StockInfo
                    {
                        StockLabel = SelectedItem.StockLabel,
                        MarketScope = _marketScope,
                        SortFieldId = sortId,
                        SortField = _sortingProperty,
                        SortType = sorttype,
                        StockName = SelectedItem.StockName,
                        StockType = StockTypeEnum.现券买卖合集
                    };
                    if (stockInfo != null && !string.IsNullOrEmpty(stockInfo.StockLabel))
                    {
                        // The shared current stock is set before the signal goes out, so any
                        // listener that reads CurStock sees the new value.
                        clientAppContext.CurStock = stockInfo;
                        clientAppContext.SignalTools.PushMsg("DetailCurrentStockChanged", stockInfo, SHELLSIGNAL.SHELLRightChild);
                    }
                }
            }
        }
        /// <summary>
        /// Only the Shenzhen scope maps to the Shenzhen bond market; every other scope falls back
        /// to Shanghai.
        /// </summary>
        private void PrepareBranch()
        {
            switch (_marketScope)
            {
                case MarketScopeEnum.上海现券:
                    _bondMarketScop = BondMarketScopeEnum.上海现券买卖;
                    break;
                case MarketScopeEnum.深圳现券:
                    _bondMarketScop = BondMarketScopeEnum.深圳现券买卖;
                    break;
                default:
                    _bondMarketScop = BondMarketScopeEnum.上海现券买卖;
                    break;
            }
        }
        protected override void UpdateSubscription()
        {
            try
            {
                // Only one fetch task runs at a time. A call that arrives while it is running only
                // sets isHaveNewParam, and the running task fetches again with the new values.
                if (BeginFetchTask())
                {
                    Action fetch = () =>
                    {
                        int rowcount = 0;//行数量
                        // isHaveNewParam is reset before the query, so a change that arrives
                        // during the query starts another pass, and only the last pass's result is
                        // used below.
                        while (isHaveNewParam)// 当需要更新时才执行
                        {
                            isHaveNewParam = false;
                            // An empty or unknown sort property sends sort field id 0.
                            if (!string.IsNullOrEmpty(_sortingProperty) && BondHandler.SortFieldIdDictionary.ContainsKey(_sortingProperty))
                            {
                                sortId = BondHandler.SortFieldIdDictionary[_sortingProperty];
                            }
                            else
                            {
                                sortId = 0;
                            }
                            // With no sort direction set, the list is requested in ascending
                            // order.
                            sorttype = _sortingDirection != null ? _sortingDirection.Value : ListSortDirection.Ascending;
                            var request = new QueryBondListRequest();
                            request.SortFieldId = sortId;
                            request.SortType = (byte)sorttype;// 0 升序，1 降序
                            request.StartSeq = _startIndex;
                            request.MarketCode =(short) _bondMarketScop;
                            // The page size goes through a short conversion before being widened
                            // back to int.
                            request.RowCount = Convert.ToInt32(DataConvert.Object2Short(_pageSize));
                            request.ListType = (byte)BondListTypeEnum.现券买卖合集;
                            //请求掩码
                            var reqStr = "0001 1111 1111 0111 1111";
                            // Spaces are removed and the string is left-padded with zeros to 64
                            // digits, then parsed as base 2, so its rightmost digit becomes bit 0
                            // of the mask.
                            request.RequestMark = Convert.ToInt64(reqStr.Replace(" ", "").PadLeft(64, '0'), 2);
                            // rowcount is filled by reference with the total row count, which
                            // sizes the grid's scroll range, not just this page.
                            _stockPrices = clientAppContext.BondService.QueryBondList(request, ref rowcount);

                        }
                        if (_stockPrices != null)
                        {
                            #region 执行订阅
                            // Labels that are null or empty are left out of the subscription.
                            var stockLabels = new List<string>();
                            _stockPrices.ForEach(n =>
                            {
                                if (!string.IsNullOrEmpty(n.StockLabel))
                                    stockLabels.Add(n.StockLabel);
                            });
                            // Resubscribes only when ScrambledEquals reports a different label
                            // list from the last subscription, avoiding a new subscription on
                            // every refresh of the same page.
                            if (!stockLabels.ScrambledEquals(_preSubscribeStockList))
                            {
                                _preSubscribeStockList = stockLabels.ToList();
                                clientAppContext.UniversalService.SubscribeStockList(stockLabels, VMGuid, OnMsg, null);
                            }
                            #endregion

                            // Invoke blocks the fetch task until the UI thread has copied the page
                            // and updated the counts; IsShowNoData is set when the total is zero.
                            Application.Current.Dispatcher.Invoke(() => { UpdateItemValues(); ItemsCount = rowcount; _dataGrid.ItemCount = rowcount; IsShowNoData = ItemsCount == 0; });
                        }
                        else
                        {
                            // On a null result the rows are blanked only if the page moved, so old
                            // values from another page do not stay on screen; on the same page the
                            // previous values remain.
                            if(_prevStartIndex!=_startIndex)
                                Application.Current.Dispatcher.Invoke(()=> 
                                {
                                    for (int i = 0; i < Items.Count; i++)
                                    {
                                        Items[i].ClearValues();
                                    }
                                });
                        }
                        // Remembered after every fetch so the next null result can tell whether
                        // the page changed.
                        _prevStartIndex = _startIndex;
                    };
                    // The base class runs this delegate as the single fetch task.
                    StartFetchTask(fetch);

                }
            }
            catch (Exception ex)
            {
                Logger.Error("沪深A股获取股票列表订阅数据异常", ex);
            }
        }
        /// <summary>
        /// Applies pushed price updates on the UI thread to rows whose label is on the current
        /// page; other labels are ignored. Amount, volume and the date columns are not touched here
        /// and change only on a full fetch.
        /// </summary>
        protected override void OnMsg(object obj)
        {
            var StockPriceChangeds = obj as List<StockPrice>;
            if (StockPriceChangeds != null && StockPriceChangeds.Count > 0)
            {
                try
                {
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        foreach (var item in StockPriceChangeds)
                        {
                            var dicListItem = Items.Where(n => n.StockLabel == item.StockLabel).FirstOrDefault();
                            if (dicListItem != null)
                            {
                                dicListItem.StockName = item.StockName;

                                if (dicListItem.StockLabel != item.StockLabel || dicListItem.BaseValue != item.LastClosePrice)//创建时的数据并不完全因此每次都需要更新
                                {
                                    dicListItem.StockName = item.StockName;
                                    dicListItem.DecimalDigit = (int)item.PriceDigit;
                                    dicListItem.SetStockBaseValue(item.LastClosePrice);
                                }
                                dicListItem.LastClosePrice.SetCellValue(item.StockLabel, item.LastClosePrice);
                                // A zero latest price is treated as no trade yet, and the row's
                                // price cells are cleared instead of showing zeros.
                                if (item.NewPrice != 0)
                                {
                                    dicListItem.NewPrice.SetCellValue(item.StockLabel, item.NewPrice);
                                    dicListItem.RoseToday.SetCellValue(item.StockLabel, item.RoseToday);
                                    dicListItem.RoseRateToday.SetCellValue(item.StockLabel, item.RoseRateToday);
                                    dicListItem.HighPrice.SetCellValue(item.StockLabel, item.HighPrice);
                                    dicListItem.LowPrice.SetCellValue(item.StockLabel, item.LowPrice);
                                }
                                else
                                {
                                    dicListItem.SetNullValues();
                                }
                            }
                        }
                    });
                }
                catch (Exception ex)
                {

                }
            }
        }
        /// <summary>
        /// Runs under _updateLock, so it never reads a half-replaced _stockPrices. The row count
        /// becomes the smaller of the page size and the result size: with _pageSize 30 and 12
        /// results, rows past index 11 are removed, so each row j has a matching _stockPrices[j].
        /// </summary>
        protected override void UpdateItemValues()
        {
            lock (_updateLock)
            {
                if (_stockPrices == null)
                {
                    return;
                }
                int itemnumbers_max = _pageSize > _stockPrices.Count ? _stockPrices.Count : _pageSize;
                // Negative only when _pageSize is negative, and then nothing is changed.
                if (itemnumbers_max < 0)
                {
                    return;
                }
                for (int i = Items.Count - 1; i >= itemnumbers_max; i--)
                {
                    Items.RemoveAt(i);
                }
                for (int i = Items.Count; i < itemnumbers_max; i++)
                {
                    // New rows get their cell objects from NewValues before they are added,
                    // because the loop below writes into those cells.
                    var item = new BondListItemViewModel();
                    item.NewValues();
                    Items.Add(item);
                }
                BondStockPrice sp = null;
                BondListItemViewModel item_Busd = null;
                for (int j = 0; j < Items.Count; j++)
                {
                    item_Busd = Items[j];
                    sp = _stockPrices[j];
                    //更新行号
                    item_Busd.Row = _startIndex + j + 1;
                    item_Busd.StockName = sp.StockName;

                    // Row objects are reused across pages, so identity, precision and base value
                    // are reassigned whenever the label or last close differs from what the row
                    // already holds.
                    if (item_Busd.StockLabel != sp.StockLabel || item_Busd.BaseValue != sp.LastClosePrice)//创建时的数据并不完全因此每次都需要更新
                    {
                        item_Busd.StockLabel = sp.StockLabel;
                        item_Busd.StockDisplayCode = sp.StockDisplayCode;
                        item_Busd.StockType = sp.StockType;
                        item_Busd.DecimalDigit = (int)sp.PriceDigit;
                        item_Busd.IncreasePrecision = sp.IncreasePrecision;//递增的精度
                        item_Busd.SetStockBaseValue(sp.LastClosePrice);
                    }
                    item_Busd.LastClosePrice.SetCellValue(sp.StockLabel, sp.LastClosePrice);//昨收价
                    // The numeric date is parsed through its string form and shown as yyyy/MM/dd,
                    // or "--" when ParseDateTime returns null.
                    item_Busd.CanUseDays = DataConvert.ParseDateTime(sp.CanUseDays.ToString())?.ToString("yyyy/MM/dd") ?? "--";//起息日
                    item_Busd.CanGoBackDays = DataConvert.ParseDateTime(sp.CanGoBackDays.ToString())?.ToString("yyyy/MM/dd") ?? "--";//到期日
                    item_Busd.TotalDays = sp.TotalDays.ToString();//期限
                    if (sp.NewPrice != 0)
                    {
                        item_Busd.NewPrice.SetCellValue(sp.StockLabel, sp.NewPrice);
                        item_Busd.RoseToday.SetCellValue(sp.StockLabel, sp.RoseToday);
                        item_Busd.RoseRateToday.SetCellValue(sp.StockLabel, sp.RoseRateToday);
                        item_Busd.Amount.SetCellValue(sp.StockLabel, (decimal)sp.Amount);
                        item_Busd.Volume.SetCellValue(sp.StockLabel, (decimal)sp.Volume);
                        item_Busd.HighPrice.SetCellValue(sp.StockLabel, sp.HighPrice);
                        item_Busd.LowPrice.SetCellValue(sp.StockLabel, sp.LowPrice);
                    }
                    else
                    {
                        item_Busd.SetNullValues();
                    }
                }
                //选中
                if (Items != null && Items.Count > 0)
                {
                    // On the first fill, with no index chosen yet, the first row becomes the
                    // selection.
                    if (SelectedItemIndex < 0)
                    {
                        SelectedItemIndex = 0;
                        selectionRowIndex = 1;
                    }
                    // Without a remembered label the row with the stored row number is selected;
                    // otherwise the remembered label is looked up on this page.
                    if (string.IsNullOrEmpty(curStockLabel))
                    {
                        SelectedItem = Items.Where(n => n.Row == selectionRowIndex).FirstOrDefault();
                        if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.StockLabel))
                        {
                            StockSelectionChanged();
                        }
                    }
                    else
                    {
                        SelectedItem = Items.Where(n => n.StockLabel == curStockLabel).FirstOrDefault();
                        if (SelectedItem != null)
                        {
                            // SelectedItemIndex is an absolute 0-based index derived from Row, not
                            // the position within Items.
                            SelectedItemIndex = SelectedItem.Row - 1;
                        }
                        else
                        {
                            // When the remembered label is not on this page, nothing is selected
                            // and StockSelectionChanged does nothing because SelectedItem is null.
                            SelectedItemIndex = -1;
                        }
                        StockSelectionChanged();
                    }
                }
            }
        }
        /// <summary>
        /// Opens the multi-stock chart page through a SetMenuPage signal, passing the market scope,
        /// the current sort and the selected label as the starting stock, or an empty string when
        /// no row is selected.
        /// </summary>
        public override void ShowMultiStockChart()
        {
            var dic = new Dictionary<string, object>();
            dic.Add("MenuCode", "MULTISTOCKCHART");
            dic.Add("MarketScope", _marketScope);
            dic.Add("SourceModuleName", _marketScope.GetDescription());
            dic.Add("SourceMenuCode", VMGroup);
            dic.Add("sortId", sortId);
            dic.Add("sorttype", sorttype);
            dic.Add("StartStockLabel", SelectedItem == null ? "" : SelectedItem.StockLabel);
            clientAppContext.SignalTools.PushMsg("SetMenuPage", dic, "");
        }
        #region IPluginViewModel implementation
        /// <summary>
        /// Each explicit interface member below forwards directly to the matching base-class
        /// member.
        /// </summary>
        object IPluginViewModel.View
        {
            get { return base.View; }
            set { base.View = value; }
        }

        string IPluginViewModel.VMGroup
        {
            get { return base.VMGroup; }
            set { base.VMGroup = value; }
        }

        string IPluginViewModel.VMGuid
        {
            get { return base.VMGuid; }
            set { base.VMGuid = value; }
        }

        object[] IPluginViewModel.args
        {
            get { return base.args; }
            set { base.args = value; }
        }

        bool IPluginViewModel.IsKeepView
        {
            get
            {
                return base.IsKeepView;
            }
            set
            {
                base.IsKeepView = value;
            }
        }
        bool IPluginViewModel.IsShowClassicBottomBar
        {
            get
            {
                return base.IsShowClassicBottomBar;
            }
            set
            {
                base.IsShowClassicBottomBar = value;
            }
        }
        bool IPluginViewModel.IsShowBottomScrollBar
        {
            get
            {
                return base.IsShowBottomScrollBar;
            }
            set
            {
                base.IsShowBottomScrollBar = value;
            }
        }
        ViewStatusEnum IPluginViewModel.CurViewStatus
        {
            get
            {
                return base.CurViewStatus;
            }
            set
            {
                base.CurViewStatus = value;
            }
        }

        /// <summary>
        /// Forwards the keep-view close to the base class without extra handling.
        /// </summary>
        void IPluginViewModel.KeepViewClose(object obj)
        {
            base.KeepViewClose(obj);
        }

        #endregion IPluginViewModel

    }
}
