/*
 * Holds one shared quote object per security code in a concurrent dictionary, so list queries and
 * pushes update the same instance.
 */
using System.Collections.Concurrent;
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 行情缓存：每只证券一个行情对象（StockPrice或其子类），列表查询与推送就地更新它。
    /// </summary>
    public class StockDataContext
    {
        public ConcurrentDictionary<string, StockPrice> StockPrices { get; } = new ConcurrentDictionary<string, StockPrice>();

        /// <summary>
        /// 缓存中该证券的行情对象；没有时放入一个只有代码的新对象。缓存中的对象不是T时返回一个不入缓存的新T。
        /// </summary>
        public T GetStockPriceByStockLabel<T>(string stockLabel) where T : StockPrice, new()
        {
            // Changes made to the fresh T never reach the cache or later callers.
            return StockPrices.GetOrAdd(stockLabel, label => new T { StockLabel = label }) as T ?? new T { StockLabel = stockLabel };
        }
    }
}
