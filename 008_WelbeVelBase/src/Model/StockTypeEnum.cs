/*
 * Aliases INDEX/ZS and Cb/ConvBond share values; list categories start at 100, clear of the
 * protocol codes named above.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 证券类型，值即行情协议中的一字节类型码（未列出的码表示其它证券，如A股2、基金6、期货7、期权8）。
    /// 后三项是列表类别，不在协议中出现。
    /// </summary>
    public enum StockTypeEnum
    {
        All = 0,
        INDEX = 1,
        ZS = INDEX,
        Bond = 3,
        Cb = 4,
        ConvBond = Cb,
        CnStockList = 100,
        ConvBondList = 101,
        现券买卖合集 = 102
    }
}
