/*
 * Base for a quote list shown in one grid. The constructor keeps its argument, builds a 5-second
 * DispatcherTimer whose tick calls UpdateSubscription, and reads the market scope through
 * AnalysisParam. Opening or re-showing the view and every Sort also call UpdateSubscription.
 * Derived classes implement that call by pairing BeginFetchTask with StartFetchTask, so one
 * background query loop runs and requests made meanwhile are folded into it.
 * GetOptimizationCriteria turns the scope and sort column into query criteria and caches the field
 * code and direction that GetStockInfo hands to detail views. ViewClose stops the timer and
 * cancels the 5978 push subscription registered under VMGuid.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using WelbeVel.Core.Business;
using WelbeVel.Core.Business.Common;
using WelbeVel.Frameworks;
using WelbeVel.Model;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 单表格行情列表的视图模型基类。构造时以参数（MarketScopeEnum）确定市场范围；打开（初始、显示）时
    /// 查询一次（UpdateSubscription），其后交易时段内由定时器每5秒再查；排序改变时重查；关闭时停定时器并取消推送。
    /// 派生类实现查询、推送处理与行更新。
    /// </summary>
    public abstract class DGListSingleViewModelBase : ScreenModelBase
    {
        /// <summary>
        /// 5990列表的排序字段码。
        /// </summary>
        private static readonly Dictionary<string, byte> ListSortFieldIds = new Dictionary<string, byte>
        {
            { "NewPrice", 1 }, { "RoseRateToday", 2 }, { "Volume", 3 }, { "Amount", 4 }
        };

        private List<KeyValuePair<string, string>> columns;
        private string sortColumn;
        private int selectedItemIndex = -1;
        private int itemsCount;
        private bool isShowNoData;
        private string contextMenuStockLabel;

        /// <summary>
        /// Constructor argument. AnalysisParam uses it only when it is a MarketScopeEnum; otherwise
        /// _marketScope keeps its default.
        /// </summary>
        protected readonly object param;
        protected string dataGridExColumnCfgKey;
        protected MarketScopeEnum _marketScope;
        /// <summary>
        /// 列表所在市场的代码，决定交易时段。
        /// </summary>
        protected List<string> marketCode = new List<string>();
        /// <summary>
        /// Ticks on the dispatcher thread that created it and calls UpdateSubscription each time.
        /// ViewClose stops it.
        /// </summary>
        protected DispatcherTimer _secondtimer;
        protected CancellationTokenSource delayPupop = new CancellationTokenSource();
        /// <summary>
        /// 已订阅推送的证券。
        /// </summary>
        protected List<string> _preSubscribeStockList = new List<string>();
        /// <summary>
        /// 跟踪的证券；为空时选中按行号。
        /// </summary>
        protected string curStockLabel;
        /// <summary>
        /// Column and direction as last passed to Sort. Both stay null until the first Sort, and
        /// GetOptimizationCriteria treats that as field code 0 and ascending.
        /// </summary>
        protected string _sortingProperty;
        protected ListSortDirection? _sortingDirection;
        /// <summary>
        /// Field code and direction from the most recent GetOptimizationCriteria call. GetStockInfo
        /// passes these cached values on instead of recomputing them.
        /// </summary>
        protected byte sortId;
        protected ListSortDirection sorttype;
        /// <summary>
        /// 选中行的行号（从1起）。
        /// </summary>
        protected int selectionRowIndex;
        protected int _pageSize = 50;
        protected int _startIndex;
        protected int _prevStartIndex;
        /// <summary>
        /// 查询进行中又有新条件。
        /// </summary>
        protected bool isHaveNewParam;
        /// <summary>
        /// Task of the running fetch loop. BeginFetchTask refuses a new start only while this task
        /// has not completed.
        /// </summary>
        protected Task TaskUpdateSubscription;
        protected readonly object _updateLock = new object();
        /// <summary>
        /// Guards isHaveNewParam and _fetchTaskActive together. This keeps BeginFetchTask's
        /// decision not to start a task from interleaving with ContinueFetchTask's decision to
        /// stop, which would lose a request.
        /// </summary>
        private readonly object _fetchTaskLock = new object();
        private bool _fetchTaskActive;
        protected IDataGridExControl _dataGrid;
        protected List<StockPrice> _stockPrices;

        protected DGListSingleViewModelBase(object param)
        {
            // param must be stored before AnalysisParam reads it. AnalysisParam is virtual and
            // runs here, so an override executes before the derived constructor body.
            this.param = param;
            _secondtimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(5) };
            _secondtimer.Tick += (sender, e) => UpdateSubscription();
            AnalysisParam();
        }

        /// <summary>
        /// 列（行视图模型的属性名到列头）。
        /// </summary>
        public List<KeyValuePair<string, string>> Columns
        {
            get { return columns; }
            set { Set(ref columns, value); }
        }

        public string SortColumn
        {
            get { return sortColumn; }
            set { Set(ref sortColumn, value); }
        }

        /// <summary>
        /// 选中行在当前页中的下标，-1为未选中。
        /// </summary>
        public int SelectedItemIndex
        {
            get { return selectedItemIndex; }
            set { Set(ref selectedItemIndex, value); }
        }

        /// <summary>
        /// 满足条件的总行数。
        /// </summary>
        public int ItemsCount
        {
            get { return itemsCount; }
            set { Set(ref itemsCount, value); }
        }

        public bool IsShowNoData
        {
            get { return isShowNoData; }
            set { Set(ref isShowNoData, value); }
        }

        /// <summary>
        /// 右键菜单所针对的证券。
        /// </summary>
        public string ContextMenuStockLabel
        {
            get { return contextMenuStockLabel; }
            private set { Set(ref contextMenuStockLabel, value); }
        }

        /// <summary>
        /// 取参数中的市场范围，有则返回true。债券市场范围的列表按沪深债券市场的时段刷新，其它按沪深股票市场。
        /// </summary>
        public virtual bool AnalysisParam()
        {
            bool hasScope = param is MarketScopeEnum;
            if (hasScope)
                _marketScope = (MarketScopeEnum)param;
            // Example: Bond_RMB_Trade starts with "Bond_" and gives {"BZ","JZ"}, while
            // MarketScopeEnum.All gives {"SH","SZ"}. marketCode is rebuilt even when the argument
            // held no scope, using whatever _marketScope already holds.
            bool isBond = _marketScope.ToString().StartsWith("Bond_") || _marketScope == MarketScopeEnum.上海现券 || _marketScope == MarketScopeEnum.深圳现券;
            marketCode = isBond ? new List<string> { "BZ", "JZ" } : new List<string> { "SH", "SZ" };
            return hasScope;
        }

        /// <summary>
        /// 打开（初始）与重新显示时查询。
        /// </summary>
        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            // The base call records CurViewStatus first. Active, Foreground and other names alias
            // 显示, so those statuses also trigger a query.
            base.ViewStatusChanged(viewStatus);
            if (viewStatus == ViewStatusEnum.初始 || viewStatus == ViewStatusEnum.显示)
                UpdateSubscription();
        }

        public override void ViewClose(object obj)
        {
            // Stopping the timer first keeps later ticks from calling UpdateSubscription for a
            // closing view.
            _secondtimer.Stop();
            clientAppContext.UniversalService.UnSubscribe5978(VMGuid);
            base.ViewClose(obj);
        }

        /// <summary>
        /// 当前证券及列表上下文，用于打开详情。
        /// </summary>
        public virtual StockInfo GetStockInfo(DGListItemViewModelBase doubleClickItem = null)
        {
            // A double-clicked row's label wins over curStockLabel. StockType is not set here, but
            // GetOptimizationCriteria reads it from this method, so an override that sets it
            // changes the list query.
            return new StockInfo { StockLabel = doubleClickItem?.StockLabel ?? curStockLabel, MarketScope = _marketScope, SortFieldId = sortId, SortField = _sortingProperty, SortType = sorttype };
        }

        /// <summary>
        /// 按列（行视图模型的属性名）排序后重查。
        /// </summary>
        public void Sort(string sortingProperty, ListSortDirection direction)
        {
            _sortingProperty = sortingProperty;
            _sortingDirection = direction;
            SortColumn = sortingProperty;
            UpdateSubscription();
        }

        /// <summary>
        /// 视图加载后找到其中的表格。
        /// </summary>
        public virtual void OnViewLoaded()
        {
            // ViewModelManager invokes this by reflection on the view's first Loaded event. If
            // View is not a DependencyObject, _dataGrid becomes null.
            _dataGrid = FindDataGrid(View as DependencyObject);
        }

        /// <summary>
        /// 行情列表的查询条件：市场范围与排序（按当前排序列取5990的排序字段码）。
        /// </summary>
        public StockViewListCriteria GetOptimizationCriteria()
        {
            // Example: "Volume" maps to 3 and "NewPrice" to 1, while null or a column outside the
            // table gives 0. A missing direction counts as ascending.
            sortId = _sortingProperty != null && ListSortFieldIds.TryGetValue(_sortingProperty, out byte id) ? id : (byte)0;
            sorttype = _sortingDirection ?? ListSortDirection.Ascending;
            return new StockViewListCriteria { MarketScope = _marketScope, StockType = GetStockInfo()?.StockType ?? StockTypeEnum.All, SortFieldId = sortId, SortType = sorttype };
        }

        /// <summary>
        /// 债券列表（3359）的查询条件：该市场与列表类型，排序字段码取自债券列表的排序表。
        /// </summary>
        public StockViewListCriteria GetOptimizationCriteria(BondMarketScopeEnum bondMarketScope, BondListTypeEnum bondListType)
        {
            StockViewListCriteria criteria = GetOptimizationCriteria();
            // Reuses the stock criteria, then overwrites both the criteria and the cached sortId
            // with the bond table's code, so GetStockInfo afterwards reports the bond code. A
            // column absent from that table gives 0.
            criteria.SortFieldId = sortId = _sortingProperty != null && BondHandler.SortFieldIdDictionary.TryGetValue(_sortingProperty, out byte id) ? id : (byte)0;
            criteria.BondMarketScope = bondMarketScope;
            criteria.BondListType = bondListType;
            return criteria;
        }

        /// <summary>
        /// 本程序没有K线浮窗，无需关闭。
        /// </summary>
        public virtual void CloseChartPopup()
        {
        }

        public void ContextMenuParamChanged(string stockLabel)
        {
            ContextMenuStockLabel = stockLabel;
        }

        public abstract void ShowMultiStockChart();

        protected abstract void UpdateSubscription();

        /// <summary>
        /// 记下新条件（isHaveNewParam）。没有查询任务在跑时返回true，由调用方启动一个；在跑时返回false，
        /// 由它查完本轮后按新条件再查（ContinueFetchTask）。
        /// </summary>
        protected bool BeginFetchTask()
        {
            lock (_fetchTaskLock)
            {
                // Trace: the first call sets the flag, finds no running task and returns true, so
                // the caller starts one. A second call during that run sets the flag and returns
                // false, and the running loop sees the flag in ContinueFetchTask and fetches
                // again. A task that has already completed, for example by throwing, no longer
                // blocks a new start.
                isHaveNewParam = true;
                if (_fetchTaskActive && TaskUpdateSubscription != null && !TaskUpdateSubscription.IsCompleted)
                    return false;
                _fetchTaskActive = true;
                return true;
            }
        }

        /// <summary>
        /// 启动查询任务（BeginFetchTask返回true之后）：执行fetch，其间又有新条件时再执行，直到没有新条件。
        /// </summary>
        protected void StartFetchTask(Action fetch)
        {
            // fetch runs at least once, on a thread-pool thread rather than the dispatcher thread.
            // The loop repeats while isHaveNewParam is true, and nothing in this class resets that
            // flag, so the fetch delegate has to clear it for the loop to end.
            TaskUpdateSubscription = Task.Run(() => { do fetch(); while (ContinueFetchTask()); });
        }

        /// <summary>
        /// 查询任务每轮结束时调用：其间又有新条件时返回true再查一轮，否则任务就此结束。
        /// </summary>
        private bool ContinueFetchTask()
        {
            lock (_fetchTaskLock)
            {
                if (isHaveNewParam)
                    return true;
                // Clearing the active flag under the same lock as the check means any
                // BeginFetchTask arriving afterwards is granted a new task.
                _fetchTaskActive = false;
                return false;
            }
        }

        /// <summary>
        /// 行情推送：参数为更新了的行情对象列表（List&lt;StockPrice&gt;）。
        /// </summary>
        protected abstract void OnMsg(object obj);

        protected abstract void UpdateItemValues();

        protected bool Set<T>(string propertyName, ref T field, T value)
        {
            return Set(ref field, value, propertyName);
        }

        private static IDataGridExControl FindDataGrid(DependencyObject element)
        {
            // Depth-first search of the logical tree that returns the first IDataGridExControl
            // found. Logical children can be non-DependencyObject content such as strings; these
            // become null and yield null.
            if (element == null || element is IDataGridExControl)
                return element as IDataGridExControl;
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                var grid = FindDataGrid(child as DependencyObject);
                if (grid != null)
                    return grid;
            }
            return null;
        }
    }
}
