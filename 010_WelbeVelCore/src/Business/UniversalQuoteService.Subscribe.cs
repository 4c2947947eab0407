/*
 * Fetches one page of a quote list, either from the bond service or from a 5990 request, reusing
 * the cached quote object of each security, then subscribes the page's codes to 5978 pushes. Each
 * push decodes the changed fields, updates the cached objects and calls the subscription's
 * callbacks. A view model's subscription is kept by vmGuid so a filter change can reuse its paging
 * and callback, and every new subscription first cancels that view model's old one.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using WelbeVel.Base;
using WelbeVel.Base.Log;
using WelbeVel.DAL;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 行情列表与推送订阅：列表一页取自5990（债券列表取自3359），页内证券的行情随后由5978推送，二者都就地更新行情缓存中的对象。
    /// 每个视图模型（vmGuid）同时只有一个推送订阅，新订阅取代旧的。
    /// </summary>
    public partial class UniversalQuoteService
    {
        /// <summary>
        /// 5990列表所取的附加字段：成交量、量比、换手率、市盈率/市净率、市值、交易状态。
        /// </summary>
        private const int ListFieldAttn = (1 << 0) | (1 << 3) | (1 << 4) | (1 << 8) | (1 << 19) | (1 << 30);

        /// <summary>
        /// 3359债券列表所取的字段：全部。
        /// </summary>
        private const long BondListFieldMark = -1;

        /// <summary>
        /// One entry per view model; Subscribe overwrites it and UnSubscribe5978 removes it.
        /// </summary>
        private readonly ConcurrentDictionary<string, Subscription> subscriptions = new ConcurrentDictionary<string, Subscription>();

        /// <summary>
        /// Incremented atomically by NextRequestId, so concurrent subscriptions get different
        /// counter values.
        /// </summary>
        private int lastRequestId;

        /// <summary>
        /// Holds the paging used for the page, so a later filter can repeat it, plus the push
        /// callbacks; list subscriptions set OnUpdated and stock-list ones set OnMsg.
        /// </summary>
        private class Subscription
        {
            public byte? RequestId;
            public int PageSize;
            public int StartIndex;
            public Action OnUpdated;
            public Action<object> OnMsg;
        }

        /// <summary>
        /// 查询列表的一页（从startIndex起pageSize行）填入stockPrices并订阅其推送，返回满足条件的总行数（失败为0）。
        /// 每次推送更新缓存后调用onUpdated。
        /// </summary>
        public int SubscribeBondStockViewList<T>(int pageSize, int startIndex, StockViewListCriteria criteria, string vmGuid, Action onUpdated, ref List<T> stockPrices)
            where T : StockPrice, new()
        {
            return QueryAndSubscribe(criteria, vmGuid, new Subscription { PageSize = pageSize, StartIndex = startIndex, OnUpdated = onUpdated }, ref stockPrices);
        }

        /// <summary>
        /// 按新条件重查该视图模型上次订阅的那一页并重新订阅，沿用其推送后的回调，返回总行数。
        /// </summary>
        public int SubscribeBondStockViewListFilter<T>(string vmGuid, StockViewListCriteria criteria, ref List<T> stockPrices)
            where T : StockPrice, new()
        {
            subscriptions.TryGetValue(vmGuid, out Subscription previous);
            // Without an earlier subscription the query starts at row 0 with a short.MaxValue page
            // size and no push callback.
            var subscription = previous == null
                ? new Subscription { PageSize = short.MaxValue }
                : new Subscription { PageSize = previous.PageSize, StartIndex = previous.StartIndex, OnUpdated = previous.OnUpdated };
            return QueryAndSubscribe(criteria, vmGuid, subscription, ref stockPrices);
        }

        /// <summary>
        /// 订阅这些证券的推送：每次推送更新缓存后以更新了的行情对象列表（List&lt;StockPrice&gt;）调用onMsg。
        /// fields为推送的字段名，空时取除五档外的全部字段。
        /// </summary>
        public void SubscribeStockList(List<string> stockLabels, string vmGuid, Action<object> onMsg, List<string> fields = null)
        {
            Subscribe(vmGuid, new Subscription { OnMsg = onMsg }, stockLabels, fields);
        }

        /// <summary>
        /// 取消该视图模型的推送订阅。
        /// </summary>
        public void UnSubscribe5978(string vmGuid)
        {
            // A null vmGuid is ignored; only a stored subscription triggers the 5978 cancel, using
            // its RequestId.
            if (vmGuid != null && subscriptions.TryRemove(vmGuid, out Subscription subscription))
                clientAppContext.DALServiceContext.Universal.UnSubscribe5978(subscription.RequestId);
        }

        private int QueryAndSubscribe<T>(StockViewListCriteria criteria, string vmGuid, Subscription subscription, ref List<T> stockPrices)
            where T : StockPrice, new()
        {
            int total = 0;
            // OfType keeps only the returned objects that are also T.
            List<T> page = criteria.BondMarketScope.HasValue
                ? clientAppContext.BondService.QueryBondList(criteria.BondMarketScope.Value, subscription.StartIndex, subscription.PageSize, criteria.BondListType,
                    criteria.SortFieldId, criteria.SortType, BondListFieldMark, ref total)?.OfType<T>().ToList()
                : QueryStockList<T>(criteria, subscription, ref total);
            // On failure the caller's list and the view model's existing push subscription stay as
            // they were.
            if (page == null)
                return 0;
            stockPrices = page;
            // The push subscription covers exactly the codes on this page.
            Subscribe(vmGuid, subscription, stockPrices.Select(p => p.StockLabel).ToList(), null);
            return total;
        }

        /// <summary>
        /// 5990的一页，失败为null。
        /// </summary>
        private List<T> QueryStockList<T>(StockViewListCriteria criteria, Subscription subscription, ref int total)
            where T : StockPrice, new()
        {
            var request = new QueryStockSHSZLstRequest
            {
                RequestType = 0,
                MarketScope = ListMarketScope(criteria),
                FieldAttn = ListFieldAttn,
                SortFieldId = criteria.SortFieldId,
                SortType = (byte)(criteria.SortFieldId == 0 ? 0 : criteria.SortType == ListSortDirection.Ascending ? 1 : 2),
                StartSeq = (short)subscription.StartIndex,
                RowCount = (short)Math.Min(subscription.PageSize, short.MaxValue)
            };
            QueryStockSHSZLstResponse response = clientAppContext.DALServiceContext.Universal.QueryStockSHSZLst(request);
            if (response?.StockSHSZLst == null)
                return null;
            total = response.TotalRowCount;
            // Example: a mark of 9 becomes 28 zeros followed by 1001, so indexes 31 and 28 are
            // '1'.
            string fieldAttn = Convert.ToString(response.FieldAttn, 2).PadLeft(32, '0');
            // Rows without a code are dropped, and each kept row updates the cached object for its
            // code.
            return response.StockSHSZLst.Where(item => !string.IsNullOrEmpty(item.StockLabel)).Select(item => ToStockPrice<T>(item, fieldAttn)).ToList();
        }

        /// <summary>
        /// 5990的市场范围：可转债列表为8192，债券列表（或选了债券市场）为4096，其余为全部A股0。
        /// </summary>
        private static ushort ListMarketScope(StockViewListCriteria criteria)
        {
            if (criteria.StockType == StockTypeEnum.Cb)
                return 8192;
            return (ushort)(criteria.StockType == StockTypeEnum.Bond || criteria.MarketScope != MarketScopeEnum.All ? 4096 : 0);
        }

        private void Subscribe(string vmGuid, Subscription subscription, List<string> stockLabels, List<string> fields)
        {
            // The old subscription is cancelled first, so an empty or null code list leaves the
            // view model with no push subscription at all.
            UnSubscribe5978(vmGuid);
            if (stockLabels == null || stockLabels.Count == 0)
                return;
            // Stored before the request; RequestId is filled in only when the subscribe call
            // returns.
            subscriptions[vmGuid] = subscription;
            var request = new SubscribeStockSHSZLstRequest { StockCode = stockLabels.ToArray() };
            // The push callback captures this Subscription object rather than looking it up by
            // vmGuid.
            subscription.RequestId = clientAppContext.DALServiceContext.Universal.SubscribeStockSHSZLst(request, NextRequestId(), vmGuid, msg => OnPush(subscription, msg), fields);
        }

        /// <summary>
        /// 推送订阅号1~255，跳过服务端保留的0x00、'H'、'{'、'}'。
        /// </summary>
        private byte NextRequestId()
        {
            while (true)
            {
                // Example: if the counter reaches 72, 72 % 256 is 0x48, which is skipped, and the
                // loop takes 73; the counter reaching 256 gives 0, also skipped.
                byte id = (byte)(System.Threading.Interlocked.Increment(ref lastRequestId) % 256);
                if (id != 0x00 && id != 0x48 && id != 0x7B && id != 0x7D)
                    return id;
            }
        }

        private void OnPush(Subscription subscription, object msg)
        {
            try
            {
                var response = clientAppContext.DALServiceContext.Universal.ConvertTcpSocketMsgToSubscribeStockSHSZLstResponse(msg as TcpSocketMsg);
                if (response?.SubscribeStockSHSZLst == null)
                    return;
                string fieldAttn = Convert.ToString(response.FieldAttn, 2).PadLeft(32, '0');
                var changed = new List<StockPrice>();
                foreach (SubscribeStockSHSZLstItem item in response.SubscribeStockSHSZLst.Where(i => !string.IsNullOrEmpty(i.StockLabel)))
                {
                    // Asking for StockPrice always gets the cached object, since every cached
                    // entry is a StockPrice; a code not yet cached gets a new entry.
                    StockPrice price = clientAppContext.DataContext.Stock.GetStockPriceByStockLabel<StockPrice>(item.StockLabel);
                    ApplyPush(price, item, fieldAttn);
                    changed.Add(price);
                }
                // Both callbacks run after every row is applied, including when the push had no
                // usable rows.
                subscription.OnUpdated?.Invoke();
                subscription.OnMsg?.Invoke(changed);
            }
            catch (Exception ex)
            {
                Logger.Error("行情推送处理异常", ex);
            }
        }

        /// <summary>
        /// 缓存中该证券的T类对象；缓存中是别的行情类时复制成T并替换。
        /// </summary>
        private T GetCachedPrice<T>(string stockLabel) where T : StockPrice, new()
        {
            var cache = clientAppContext.DataContext.Stock.StockPrices;
            StockPrice cached = cache.GetOrAdd(stockLabel, label => new T { StockLabel = label });
            // A cached object of another quote class is copied into a new T that replaces the
            // entry, so later lookups return the T.
            if (cached is T price)
                return price;
            price = Mapper.Map<StockPrice, T>(cached);
            cache[stockLabel] = price;
            return price;
        }

        /// <summary>
        /// 5990一行：价格按价格精度换算，成交量、额为压缩数，量比、换手率、市盈率、市净率为百分之一。
        /// </summary>
        private T ToStockPrice<T>(QueryStockSHSZItem item, string fieldAttn) where T : StockPrice, new()
        {
            T price = GetCachedPrice<T>(item.StockLabel);
            // Prices arrive as integers scaled by 10^PriceDigit: with PriceDigit 2 a raw 1234
            // becomes 12.34.
            decimal digit = (decimal)Math.Pow(10, item.PriceDigit);
            price.StockName = item.StockName;
            // Drops the first two characters of codes longer than two, so "XY123" shows as "123".
            price.StockDisplayCode = item.StockLabel.Length > 2 ? item.StockLabel.Substring(2) : item.StockLabel;
            price.StockType = (StockTypeEnum)item.StockType;
            price.PriceDigit = item.PriceDigit;
            price.LastClosePrice = price.LastRealClosePrice = item.LastClosePrice / digit;
            price.OpenPrice = item.OpenPrice / digit;
            price.HighPrice = item.HighPrice / digit;
            price.LowPrice = item.LowPrice / digit;
            price.NewPrice = item.NewPrice / digit;
            // Unlike the fields below, Amount and the prices are taken without checking the field
            // mark.
            price.Amount = item.Amount.MWORD2Long();
            if (fieldAttn[31] == '1')
                price.Volume = item.Volume.MWORD2Long();
            if (fieldAttn[28] == '1')
                price.VolPercentage = item.VolPercentage / 100m;
            if (fieldAttn[27] == '1')
                price.TurnoverRate = item.TurnoverRate / 100m;
            if (fieldAttn[23] == '1')
            {
                price.PE = item.PE / 100m;
                price.PB = item.PB / 100m;
            }
            if (fieldAttn[12] == '1')
            {
                price.CirculationValue = item.CirculationValue;
                price.TotalValue = item.TotalValue;
            }
            // Trading status is kept only when the cached object is a BondStockPrice.
            if (fieldAttn[1] == '1' && price is BondStockPrice bond)
                bond.TradingStatus = item.TradingStatus;
            SetRose(price);
            price.IsHave5990BaseInfo = true;
            price.LastBaseDataUpDataTime = DataConvert.GetTimeStampTen(DateTime.Now);
            return price;
        }

        /// <summary>
        /// 5978推送一行：只改推送带来的字段。
        /// </summary>
        private static void ApplyPush(StockPrice price, SubscribeStockSHSZLstItem item, string fieldAttn)
        {
            if (fieldAttn[31] == '1')
                price.StockName = item.StockName;
            if (fieldAttn[30] == '1')
            {
                price.StockType = (StockTypeEnum)item.StockType;
                price.PriceDigit = item.PriceDigit;
            }
            // Uses the price digit just updated by this push when its flag is set, else the one
            // already stored.
            decimal digit = (decimal)Math.Pow(10, price.PriceDigit);
            if (fieldAttn[26] == '1')
                price.LastClosePrice = price.LastRealClosePrice = item.LastClosePrice / digit;
            if (fieldAttn[21] == '1')
                price.OpenPrice = item.OpenPrice / digit;
            if (fieldAttn[20] == '1')
            {
                price.HighPrice = item.HighPrice / digit;
                price.LowPrice = item.LowPrice / digit;
            }
            if (fieldAttn[19] == '1')
                price.NewPrice = item.NewPrice / digit;
            if (fieldAttn[17] == '1')
                price.Volume = item.Volume.MWORD2Long();
            if (fieldAttn[15] == '1')
                price.Amount = item.Amount.MWORD2Long();
            if (fieldAttn[14] == '1')
                price.InnerVol = item.InnerVol.MWORD2Long();
            if (fieldAttn[6] == '1')
                price.VolPercentage = item.VolPercentage / 100m;
            if (fieldAttn[5] == '1')
                price.RaisingSpeed = item.RaisingSpeed / 100m;
            if (fieldAttn[4] == '1')
                price.TurnoverRate = item.TurnoverRate / 100m;
            if (fieldAttn[3] == '1')
                price.Amplitude = item.Amplitude / 100m;
            SetRose(price);
        }

        /// <summary>
        /// 涨跌与涨幅（百分数）；昨收不为正时涨幅为0。
        /// </summary>
        private static void SetRose(StockPrice price)
        {
            // Example: last close 10.00 and new price 10.50 give 0.50 and 5.
            price.RoseToday = price.NewPrice - price.LastClosePrice;
            price.RoseRateToday = price.LastClosePrice <= 0 ? 0 : price.RoseToday / price.LastClosePrice * 100;
        }
    }
}
