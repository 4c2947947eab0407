/*
 * Shared lifecycle for the option screens. Showing the view starts _secondtimer when
 * NeedStartTimer allows it for the screen's market. Hiding or deactivating the view stops the
 * timer and drops the push subscription. Every re-query goes through UpdateSubscription, which
 * runs OnTaskUpdateSubscription on a fetch task. That method calls the subclass's Query and
 * resubscribes only when the returned labels differ from the last set. Pushes land in OnMsg, which
 * redraws rows from the subclass's stored data under _updateLock, the same lock Query holds while
 * it swaps that data.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WelbeVel.Base.Log;
using WelbeVel.Core.Business.Common;
using WelbeVel.Core.Utils;
using WelbeVel.Core.ViewModels;

namespace WelbeVel.Plugin.Option.ViewModels
{
    /// <summary>
    /// 期权屏幕的共同部分：打开或重新显示时查询（基类）并在交易时段内启动定时器，隐藏、停用时停定时器并
    /// 取消推送；同时只有一个查询任务，任务进行中又有新条件时由它再查一次；查得的合约订阅推送。
    /// </summary>
    public abstract class OptionScreenViewModelBase : DGListSingleViewModelBase
    {
        protected OptionScreenViewModelBase(object param) : base(param)
        {
        }

        /// <summary>
        /// 多股同列时从哪只合约开始。
        /// </summary>
        protected abstract string FirstStockLabel { get; }

        /// <summary>
        /// 查询失败时记入日志的文字。
        /// </summary>
        protected abstract string QueryErrorText { get; }

        /// <summary>
        /// 查询一次，在_updateLock内更新各行，返回要订阅推送的合约。
        /// </summary>
        protected abstract List<string> Query();

        public override void ViewStatusChanged(ViewStatusEnum viewStatus)
        {
            base.ViewStatusChanged(viewStatus);
            // The timer starts only on the initial or show status and only when NeedStartTimer
            // agrees for this marketCode; otherwise the screen shows without periodic refresh.
            if ((viewStatus == ViewStatusEnum.初始 || viewStatus == ViewStatusEnum.显示) && StockConvertService.NeedStartTimer(marketCode))
            {
                _secondtimer.Start();
            }
            else if (viewStatus == ViewStatusEnum.Hide || viewStatus == ViewStatusEnum.DeActive)
            {
                _secondtimer.Stop();
                // Clearing the remembered list makes the next query subscribe again even if it
                // returns the same labels, because the subscription is dropped on the next line.
                _preSubscribeStockList.Clear();
                clientAppContext.UniversalService.UnSubscribe5978(VMGuid);
            }
        }

        public override void ShowMultiStockChart()
        {
            // sortId and sorttype are the values used by the last query. StartStockLabel falls
            // back to an empty string when no contract is loaded.
            clientAppContext.SignalTools.PushMsg("SetMenuPage", new Dictionary<string, object>
            {
                { "MenuCode", "MULTISTOCKCHART" }, { "MarketScope", _marketScope }, { "SourceMenuCode", VMGroup },
                { "sortId", sortId }, { "sorttype", sorttype }, { "StartStockLabel", FirstStockLabel ?? "" }
            });
        }

        protected override void UpdateSubscription()
        {
            // Changes to contract type, date and sorting in the subclasses all come through this
            // one gate.
            if (BeginFetchTask())
                StartFetchTask(OnTaskUpdateSubscription);
        }

        protected override void OnMsg(object obj)
        {
            // Holding _updateLock stops a push from redrawing while Query swaps in new data.
            lock (_updateLock)
            {
                UpdateItemValues();
            }
        }

        /// <summary>
        /// 行数调到count：多的从末尾删，少的在末尾添。
        /// </summary>
        protected static void Resize<T>(ObservableCollection<T> items, int count, Func<T> create)
        {
            // Rows are trimmed from the end, so the rows that stay keep their indexes. For
            // example, 5 rows with count 3 removes rows 4 and 3, and 3 rows with count 5 appends
            // two from create. A count of 0 empties the collection.
            while (items.Count > count)
                items.RemoveAt(items.Count - 1);
            while (items.Count < count)
                items.Add(create());
        }

        private void OnTaskUpdateSubscription()
        {
            // Cleared before the query starts, so only parameter changes made after this point
            // count as new.
            isHaveNewParam = false;
            try
            {
                List<string> labels = Query();
                // Resubscribes only when ScrambledEquals finds that the new labels do not match
                // the previous list, so a timer refresh of the same page keeps its subscription.
                if (!labels.ScrambledEquals(_preSubscribeStockList))
                {
                    _preSubscribeStockList = labels;
                    // OnMsg is the push callback that redraws the rows.
                    clientAppContext.UniversalService.SubscribeStockList(labels, VMGuid, OnMsg);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown; when the service call throws, the previous
                // rows stay on screen.
                Logger.Error(QueryErrorText, ex);
            }
        }
    }
}
