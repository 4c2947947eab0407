/*
 * Looks up a security's static data through the data-access layer and turns it into a StockInfo of
 * code, name and type.
 */
using WelbeVel.Model;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 行情通用服务：在数据访问层的行情接口之上为界面提供证券信息与订阅。
    /// </summary>
    public partial class UniversalQuoteService : ServiceBase
    {
        /// <summary>
        /// 证券的基本信息（5939静态数据）：代码、名称、类型。查不到时返回null。
        /// </summary>
        public StockInfo QueryStockBaseInfo(string stockLabel)
        {
            if (string.IsNullOrEmpty(stockLabel))
                return null;
            // The null-conditional calls make a missing DAL context or Universal interface yield
            // null instead of throwing.
            var data = clientAppContext.DALServiceContext?.Universal?.QueryStockStaticData(stockLabel);
            if (data == null || string.IsNullOrEmpty(data.StockLabel))
                return null;
            return new StockInfo
            {
                StockLabel = data.StockLabel,
                StockName = data.StockName,
                StockType = (StockTypeEnum)data.StockType
            };
        }
    }
}
