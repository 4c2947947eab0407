/*
 * Shows a paged bond quote grid that is kept current by a market data subscription. The
 * constructor loads the grid columns under the key "BOND". AnalysisParam maps the market scope to
 * a bond market scope and a list type, and UpdateSubscription sends both in its subscription
 * criteria. The full-page subscription fills _stockPrices and calls UpdateItemValues, which
 * resizes Items to the page, copies each price row into its list item and restores the selection.
 * OnMsg applies pushed price changes on the UI thread. A selection change publishes the bond to
 * the quote area unless that bond is already current.
 */
using Caliburn.Micro;
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Interface;
using WelbeVel.Core.ViewModels;
using WelbeVel.Frameworks;
using WelbeVel.Model;
using WelbeVel.Model.Enums;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace WelbeVel.Plugin.Bond.ViewModels
{
	/// <summary>
	/// 债券行情
	/// </summary>
	public class BondListViewModel : DGListSingleViewModelBase, IPluginViewModel
	{
		#region 属性

		/// <summary>
		/// The grid binds to these rows. UpdateItemValues resizes and refills the collection in
		/// place and does not replace it.
		/// </summary>
		private ObservableCollection<BondListItemViewModel> _items = null;
		public ObservableCollection<BondListItemViewModel> Items
		{
			get { return _items; }
			set { this.Set(ref _items, value, "Items"); }
		}

		BondListItemViewModel selecteditem = null;
		/// <summary>
		/// The context menu parameter is updated before the value is stored. Setting null skips
		/// that update.
		/// </summary>
		public BondListItemViewModel SelectedItem
		{
			get { return selecteditem; }
			set
			{
				if (value != null)
				{
					this.ContextMenuParamChanged(value.StockLabel);
				}
				Set(ref selecteditem, value, "SelectedItem");
			}
		}

		/// <summary>
		/// The subscribe calls fill this list by ref. Entry i feeds Items[i], and UpdateItemValues
		/// reads it under _updateLock.
		/// </summary>
		private List<BondStockPrice> _stockPrices;
		#endregion

		public BondListViewModel(object param)
			: base(param)
		{
			// The key must be set before GetDGVCols runs, because that call reads it.
			base.dataGridExColumnCfgKey = "BOND";
			Columns = StockConvertService.GetDGVCols(dataGridExColumnCfgKey);
			Items = new ObservableCollection<BondListItemViewModel>();
		}

		#region AnalysisParam分析参数
		/// <summary>
		/// These defaults match the default branch of PrepareBranch.
		/// </summary>
		private BondMarketScopeEnum _bondMarketScop = BondMarketScopeEnum.RMB;
		private BondListTypeEnum _listType = BondListTypeEnum.TradeListType;
		/// <summary>
		/// 分析参数
		/// </summary>
		public override bool AnalysisParam()
		{
			bool re = base.AnalysisParam();
			// PrepareBranch derives the bond scope and list type from _marketScope. The result is
			// only read when UpdateSubscription builds its criteria.
			PrepareBranch();
			return re;
		}
		#endregion

		#region ViewStatusChanged

		/// <summary>
		/// 视图状态发生变化时
		/// </summary>
		/// <param name="viewStatus"></param>
		public override void ViewStatusChanged(ViewStatusEnum viewStatus)
		{
			base.ViewStatusChanged(viewStatus);
			// The Initial and Shown states both start the refresh timer, but only for markets
			// where NeedStartTimer returns true. Every other state tears the view down: the popup
			// is closed, the delayed popup is cancelled, the timer stops and the VMGuid
			// subscription is dropped.
			if (viewStatus == ViewStatusEnum.初始)
			{
				if (StockConvertService.NeedStartTimer(marketCode))
				{
					_secondtimer.Start();

				}
			}
			else if (viewStatus == ViewStatusEnum.显示)
			{
				if (StockConvertService.NeedStartTimer(marketCode))
				{
					_secondtimer.Start();
				}
			}
			else
			{
				base.CloseChartPopup();
				delayPupop.Cancel();
				_secondtimer.Stop();
				_preSubscribeStockList.Clear();
				clientAppContext.UniversalService.UnSubscribe5978(VMGuid);
			}
		}
		#endregion

		#region GetStockInfo获取当前股票信息,可用于查看详细
		/// <summary>
		/// 当前股票信息
		/// </summary>
		/// <returns></returns>
		public override StockInfo GetStockInfo(DGListItemViewModelBase doubleClickItem = null)
		{
			// A double-clicked row replaces curStockLabel. A non-empty label also sends later
			// subscriptions down the filter path.
			if (doubleClickItem != null)
			{
				curStockLabel = doubleClickItem.StockLabel;
			}
			StockInfo info = new StockInfo()
			{
				StockLabel = curStockLabel,
				MarketScope = _marketScope,
				SortFieldId = sortId,
				SortField = this.SortColumn,
				SortType = sorttype,
				StockType = StockTypeEnum.Bond
			};
			return info;
		}
		#endregion

		#region OnDataGridExSelectionIndexChanged 行选择变更通知
		public void OnDataGridExSelectionIndexChanged(DataGridExSelectionIndexChangedRoutedEventArgs eventArgs)
		{
			// curStockLabel is cleared so that the next UpdateItemValues reselects by row number
			// and not by label. Row numbers are absolute and 1-based, so the match uses Row and
			// not the list position.
			this.selectionRowIndex = eventArgs.SelectionRowIndex;
			curStockLabel = "";
			if (Items != null && Items.Count > 0)
			{
				SelectedItem = Items.FirstOrDefault(n => n.Row == eventArgs.SelectionRowIndex);
				if (SelectedItem != null)
				{
					StockSelectionChanged();
				}
			}
		}
		#endregion

		#region StockSelectionChanged在选中股票更改以后

		/// <summary>
		/// This returns early when the bond is already the app's current stock, so repeated
		/// refreshes do not push the same message again. Otherwise it stores the label in
		/// curStockLabel. The next UpdateItemValues then reselects by label, and UpdateSubscription
		/// takes the filter call.
		/// </summary>
		private void StockSelectionChanged()
		{
			if (SelectedItem != null && !string.IsNullOrEmpty(SelectedItem.StockLabel))
			{
				if (clientAppContext.CurStock != null && clientAppContext.CurStock.StockLabel == SelectedItem.StockLabel)
				{
					return;
				}
				curStockLabel = SelectedItem.StockLabel;
				StockInfo curStock = new StockInfo() { StockLabel = SelectedItem.StockLabel, MarketScope = _marketScope, SortFieldId = sortId, SortField = _sortingProperty, SortType = sorttype,StockName=SelectedItem.StockName,StockType=StockTypeEnum.Bond };
				if (curStock != null && !string.IsNullOrEmpty(curStock.StockLabel))
				{
					clientAppContext.CurStock = curStock;
					clientAppContext.SignalTools.PushMsg("DetailCurrentStockChanged", curStock, "SHELLRightChild");//报价区
				}
			}
		}
		#endregion

		#region PrepareBranch 根据市场选择数据类型

		private void PrepareBranch()
		{
			// Each market scope sets both fields. For example, Bond_SHInterbankSettleClear gives
			// Self with ShangJieSettleBond. Any scope not listed falls back to the RMB trade list.
			switch (_marketScope)
			{
				case MarketScopeEnum.Bond_RMB_Trade:
					_bondMarketScop = BondMarketScopeEnum.RMB;
					_listType = BondListTypeEnum.TradeListType;
					break;
				case MarketScopeEnum.Bond_ForCurrency_Trade:
					_bondMarketScop = BondMarketScopeEnum.ForCurrency;
					_listType = BondListTypeEnum.TradeListType;
					break;  

				case MarketScopeEnum.Bond_UserOwn:
					_bondMarketScop = BondMarketScopeEnum.Self;
					_listType = BondListTypeEnum.MyBond;
					break;  

				case MarketScopeEnum.Bond_SHInterbankSettleClear:
					_bondMarketScop = BondMarketScopeEnum.Self;
					_listType = BondListTypeEnum.ShangJieSettleBond;
					break;  

				case MarketScopeEnum.Bond_SHExchangeSettleClear:
					_bondMarketScop = BondMarketScopeEnum.Self;
					_listType = BondListTypeEnum.ShangJiaoSettleBond;
					break;  

				case MarketScopeEnum.Bond_SZExchangeSettleClear:
					_bondMarketScop = BondMarketScopeEnum.Self;
					_listType = BondListTypeEnum.ShenJiaoSettleBond;
					break;  

				case MarketScopeEnum.Bond_Myjointstock:
					_bondMarketScop = BondMarketScopeEnum.Mycooperateconvertible;
					_listType = BondListTypeEnum.TradeListType;
					break;  
				default:
					_bondMarketScop = BondMarketScopeEnum.RMB;
					_listType = BondListTypeEnum.TradeListType;
					break;  
			}
		}
		#endregion

		#region UpdateSubscription更新订阅
		protected override void UpdateSubscription()
		{
			try
			{
				// Only one subscription task at a time. A request made while it runs is recorded,
				// and the task subscribes again with the new values.
				if (BeginFetchTask())
				{
					Action fetch = () =>
					{
						// The flag is cleared before subscribing, so only requests that arrive
						// after this point count as new.
						this.isHaveNewParam = false;
						int rowcount = 0;
						// With no current label, the call subscribes to one page, using _pageSize
						// and _startIndex. With a label, it uses the filter call, which takes no
						// paging and no callback.
						if (string.IsNullOrEmpty(curStockLabel))
						{
							// The lambda captures rowcount itself. When it runs, it reads whatever
							// count has been assigned from the subscribe call's return value by
							// then. UpdateItemValues runs first, so the rows are rebuilt before
							// the counts and the no-data flag change.
							Action subscribe = () =>
							{
								UpdateItemValues();
								ItemsCount = rowcount;
								_dataGrid.ItemCount = rowcount;
								IsShowNoData = ItemsCount == 0;
							};
							rowcount = clientAppContext.UniversalService.SubscribeBondStockViewList(_pageSize, _startIndex, GetOptimizationCriteria(_bondMarketScop, _listType), VMGuid, subscribe, ref _stockPrices);
						}
						else
						{
							rowcount = clientAppContext.UniversalService.SubscribeBondStockViewListFilter(VMGuid, GetOptimizationCriteria(_bondMarketScop, _listType), ref _stockPrices);
						}
					};
					StartFetchTask(fetch);

				}
			}
			catch (Exception e)
			{
				Logger.Error("沪深A股获取股票列表订阅数据异常", e);
			}
		}
		#endregion

		#region OnMsg消息回调
		/// <summary>
		/// 消息调回调
		/// </summary>
		/// <param name="obj"></param>
		protected override void OnMsg(object obj)
		{
			// Only a non-empty List<StockPrice> is handled; any other payload is ignored.
			List<StockPrice> StockPriceChangeds = obj as List<StockPrice>;
			if (StockPriceChangeds != null && StockPriceChangeds.Count > 0)
			{
				try
				{
					// Items is bound to the grid, so the changes are applied on the dispatcher
					// thread.
					Application.Current.Dispatcher.Invoke((Action)(() =>
					{
						foreach (var item in StockPriceChangeds)
						{
							#region 订阅结果放回消息体统
							// Prices whose label has no row on the current page are skipped.
							BondListItemViewModel listItem = Items.FirstOrDefault(n => n.StockLabel == item.StockLabel);
							if (listItem != null)
							{
								listItem.StockName = item.StockName;
								listItem.StockType = item.StockType;
								listItem.DecimalDigit = (int)item.PriceDigit;
								listItem.SetStockBaseValue(item.LastClosePrice);

								listItem.LastClosePrice.SetCellValue(item.StockLabel, item.LastClosePrice);
								// A zero NewPrice means there is no latest price. In that case the
								// row goes to SetNullValues instead of getting the trade fields.
								if (item.NewPrice != 0)
								{
									listItem.NewPrice.SetCellValue(item.StockLabel, item.NewPrice);
									listItem.RoseToday.SetCellValue(item.StockLabel, item.RoseToday);
									listItem.RoseRateToday.SetCellValue(item.StockLabel, item.RoseRateToday);
									listItem.HighPrice.SetCellValue(item.StockLabel, item.HighPrice);
									listItem.LowPrice.SetCellValue(item.StockLabel, item.LowPrice);
									listItem.Volume.SetCellValue(item.StockLabel, item.Volume);
									listItem.Amount.SetCellValue(item.StockLabel, item.Amount);
									listItem.OpenPrice.SetCellValue(item.StockLabel, item.OpenPrice);
								}
								else
								{
									listItem.SetNullValues();
								}
							}
							
							#endregion
						}
					}));
				}
				catch (Exception e)
				{
				}
			}
		}
		#endregion

		#region UpdateItemValues更新列表数据

		/// <summary>
		/// 保证与实时行情统一数据
		/// </summary>
		protected override void UpdateItemValues()
		{
			// The lock serializes the rebuild, because both the subscription callback and other
			// callers run it.
			lock (_updateLock)
			{
				if (_stockPrices == null)
				{
					return;
				}
				// The page size is min(_pageSize, number of prices). For example, a page size of
				// 20 with 7 prices gives 7 rows. After the two loops, Items.Count equals
				// pageCount, so Items[i] and _stockPrices[i] are always in range.
				int pageCount = _pageSize > _stockPrices.Count ? _stockPrices.Count : _pageSize;
				if (pageCount < 0)
					return;
				// Surplus rows are removed from the end, so the indexes below stay valid.
				for (int i = Items.Count - 1; i >= pageCount; i--)
				{
					Items.RemoveAt(i);
				}
				for (int i = Items.Count; i < pageCount; i++)
				{
					BondListItemViewModel stockItem = new BondListItemViewModel();
					stockItem.NewValues();
					Items.Add(stockItem);
				}
				BondStockPrice stock = null;
				BondListItemViewModel cstock = null;
				for (int i = 0; i < Items.Count; i++)
				{
					cstock = Items[i];
					stock = _stockPrices[i];
					// Row is the absolute 1-based row number. For example, _startIndex 40 with i 0
					// gives row 41.
					cstock.Row = _startIndex + i + 1;
					{
						cstock.StockName = stock.StockName;
						// The identity fields and the base value are rewritten only when the bond
						// or its last close changes.
						if (cstock.StockLabel != stock.StockLabel || cstock.BaseValue != stock.LastClosePrice)
						{
							cstock.StockLabel = stock.StockLabel;
							cstock.StockDisplayCode = stock.StockDisplayCode;
							cstock.StockType = stock.StockType;
							cstock.DecimalDigit = (int)stock.PriceDigit;
							cstock.IncreasePrecision = stock.IncreasePrecision;
							cstock.SetStockBaseValue(stock.LastClosePrice);
						}

						cstock.DealNewPrice.SetCellValue(stock.StockLabel, stock.DealNewPrice);
						cstock.LastClosePrice.SetCellValue(stock.StockLabel, stock.LastClosePrice);


						int _dealMode = -1;
						int _valuationMode = -1;
						// A zero timestamp is shown as "--". Any other value is read as a 10-digit
						// timestamp.
						cstock.DealDatetime = stock.DealDatetime == 0 ? "--" : ((object)stock.DealDatetime).TimeStamp10ToDateTime().ToString("yyyy/MM/dd HH:mm:ss");

						_dealMode = (int)stock.DealMode;
						// The raw code is cast to the enum and shown by its description. An empty
						// description falls back to "--".
						string dealmode = ((BondTradeTypeEnum)_dealMode).GetDescription();
						cstock.DealMode =  string.IsNullOrEmpty(dealmode)? "--" : dealmode;

						_valuationMode = (int)stock.ValuationMode;
						string valuationmode = ((BondValuationTypeEnum)_valuationMode).GetDescription();
						cstock.ValuationMode = string.IsNullOrEmpty(valuationmode)? "--" : valuationmode;

						cstock.NewYield.SetCellValue(stock.StockLabel, stock.NewYield);
						cstock.HundredInterest.SetCellValue(stock.StockLabel, stock.HundredInterest);

						int remainMaturity = stock.RemainMaturity;
						// The days are formatted as follows. 200 gives "200天", 730 gives "2年" and
						// 400 gives "1年35天". Zero or a negative value gives "--".
						cstock.RemainMaturity = remainMaturity <= 0 ? "--" : remainMaturity < 365 ? $"{remainMaturity}天" : remainMaturity % 365 == 0 ? $"{remainMaturity / 365}年" : $"{remainMaturity / 365}年{remainMaturity % 365}天";

						cstock.CouponRate.SetCellValue(stock.StockLabel, stock.CouponRate);

						cstock.BondRemainSum.SetCellValue(stock.StockLabel, stock.BondRemainSum);

						cstock.MainGrade = string.IsNullOrEmpty(stock.MainGrade) ? "--" : stock.MainGrade;

						cstock.DebtGrade = string.IsNullOrEmpty(stock.DebtGrade) ? "--" : stock.DebtGrade;

						cstock.PropertyMark.SetCellValue(stock.StockLabel, stock.PropertyMark);
						string tadingStatus = ((TransactionStatusEnum)stock.TradingStatus).GetDescription();
						cstock.TradingStatus = string.IsNullOrEmpty(tadingStatus) ? "--" : tadingStatus;
						cstock.DealLots.SetCellValue(stock.StockLabel, stock.DealLots);
						cstock.IssuerName = string.IsNullOrEmpty(stock.IssuerName) ? "--" : stock.IssuerName;

						cstock.BondTypeName = string.IsNullOrEmpty(stock.BondTypeName) ? "--" : stock.BondTypeName;

						// Only the value 1 shows as 是; anything else shows as 否.
						cstock.IsUDIC = stock.IsUDIC == 1 ? "是" : "否";
						cstock.TradeName = string.IsNullOrEmpty(stock.TradeName) ? "--" : stock.TradeName;
						cstock.AreaName = string.IsNullOrEmpty(stock.AreaName) ? "--" : stock.AreaName;
						cstock.EnterpriseNatureName = string.IsNullOrEmpty(stock.EnterpriseNatureName) ? "--" : stock.EnterpriseNatureName;
						DateTime? valuedate = stock.ValueDate.ToString().ParseDateTime();
						// A date that parses is shown as yyyy/MM/dd. Otherwise the text is "--".
						// The same rule applies to the two dates below.
						cstock.ValueDate = valuedate.HasValue && valuedate.HasValue ? valuedate.HasValue ? valuedate.Value.ToString("yyyy/MM/dd") : null : "--";
						DateTime? interestvaluedate = stock.InterestValueDate.ToString().ParseDateTime();
						cstock.InterestValueDate = interestvaluedate.HasValue && interestvaluedate.HasValue ? interestvaluedate.HasValue ? interestvaluedate.Value.ToString("yyyy/MM/dd") : null : "--";
						DateTime? expirydate = stock.ExpiryDate.ToString().ParseDateTime();
						cstock.ExpiryDate = expirydate.HasValue && expirydate.HasValue ? expirydate.HasValue ? expirydate.Value.ToString("yyyy/MM/dd") : null : "--";

						cstock.BuyDeclareLots.SetCellValue(stock.StockLabel, stock.BuyDeclareLots);
						cstock.SellDeclareLots.SetCellValue(stock.StockLabel, stock.SellDeclareLots);



						if (stock.NewPrice != 0)
						{
							cstock.NewPrice.SetCellValue(stock.StockLabel, stock.NewPrice);
							cstock.RoseToday.SetCellValue(stock.StockLabel, stock.RoseToday);
							cstock.RoseRateToday.SetCellValue(stock.StockLabel, stock.RoseRateToday);
							cstock.MatchAmount.SetCellValue(stock.StockLabel, stock.MatchAmount);
							cstock.MatchVolume.SetCellValue(stock.StockLabel, stock.MatchVolume);
							cstock.HighPrice.SetCellValue(stock.StockLabel, stock.HighPrice);
							cstock.LowPrice.SetCellValue(stock.StockLabel, stock.LowPrice);
							cstock.Volume.SetCellValue(stock.StockLabel, stock.Volume);
							cstock.Amount.SetCellValue(stock.StockLabel, stock.Amount);
							cstock.MatchNewPrice.SetCellValue(stock.StockLabel, stock.MatchNewPrice);
							cstock.OpenPrice.SetCellValue(stock.StockLabel, stock.OpenPrice);
						}
						else
						{
							cstock.SetNullValues();
						}

					}

				}
				if (Items != null && Items.Count > 0)
				{
					// When nothing is selected, the first row is selected, with row number 1.
					if (base.SelectedItemIndex < 0)
					{
						base.SelectedItemIndex = 0;
						selectionRowIndex = 1;
					}

					// Without a current label, the selection is restored by row number.
					if (string.IsNullOrEmpty(curStockLabel))
					{
						SelectedItem = Items.FirstOrDefault(n => n.Row == selectionRowIndex);
						if (SelectedItem != null)
						{
							if (!string.IsNullOrEmpty(SelectedItem.StockLabel))
							{
								StockSelectionChanged();
							}
						}
					}
					else
					{
						// With a current label, the bond is looked up on this page and its grid
						// index is set to Row - 1. If it is not on the page, the index is set to
						// -1. StockSelectionChanged returns without action when nothing matched.
						SelectedItem = Items.FirstOrDefault(n => n.StockLabel == curStockLabel);
						if (SelectedItem != null)
						{
							base.SelectedItemIndex = SelectedItem.Row - 1;
						}
						else
						{
							base.SelectedItemIndex = -1;
						}
						StockSelectionChanged();
					}
				}
			}
		}
		#endregion

		#region ShowMultiStockChart 查看多股票K线

		public override void ShowMultiStockChart()
		{
			// These parameters open the multi-stock chart page at the selected bond, or at an
			// empty label when nothing is selected. The current market and sort settings are
			// passed along.
			Dictionary<string, object> paramDic = new Dictionary<string, object>();
			paramDic.Add("MenuCode", "MULTISTOCKCHART");
			paramDic.Add("MarketScope", _marketScope);
			paramDic.Add("SourceModuleName", _marketScope.GetDescription());
			paramDic.Add("SourceMenuCode", VMGroup);
			paramDic.Add("sortId", sortId);
			paramDic.Add("sorttype", sorttype);
			paramDic.Add("StartStockLabel", SelectedItem == null ? "" : SelectedItem.StockLabel);
			clientAppContext.SignalTools.PushMsg("SetMenuPage", paramDic, "", "", "");
		}
		#endregion

		/// <summary>
		/// The interface members forward to the base class members.
		/// </summary>
		object IPluginViewModel.View { get => base.View; set => base.View = value; }

		string IPluginViewModel.VMGroup { get => base.VMGroup; set => base.VMGroup = value; }

		string IPluginViewModel.VMGuid { get => base.VMGuid; set => base.VMGuid = value; }

		object[] IPluginViewModel.args { get => base.args; set => base.args = value; }

		bool IPluginViewModel.IsKeepView { get => base.IsKeepView; set => base.IsKeepView = value; }

		bool IPluginViewModel.IsShowClassicBottomBar { get => base.IsShowClassicBottomBar; set => base.IsShowClassicBottomBar = value; }

		bool IPluginViewModel.IsShowBottomScrollBar { get => base.IsShowBottomScrollBar; set => base.IsShowBottomScrollBar = value; }

		ViewStatusEnum IPluginViewModel.CurViewStatus { get => base.CurViewStatus; set => base.CurViewStatus = value; }

		void IPluginViewModel.KeepViewClose(object obj)
		{
			base.KeepViewClose(obj);
		}
	}
}
