/*
 * Picks the quote object type by category: Option gets an OptionStockPrice, every other category
 * gets a plain StockPrice.
 */
using WelbeVel.Model;

namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 按证券大类创建行情对象。
    /// </summary>
    public static class StockPropertiesService
    {
        public static StockPrice CreateStockPrice(StockCategory category)
        {
            return category == StockCategory.Option ? new OptionStockPrice() : new StockPrice();
        }
    }
}
