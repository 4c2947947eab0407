/*
 * Market codes 0 to 5 for bond list queries. Self defers the choice of list to BondListTypeEnum.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 债券列表查询（3359）的市场代码。
    /// </summary>
    public enum BondMarketScopeEnum
    {
        RMB = 0,
        ForCurrency = 1,
        /// <summary>
        /// 按列表类型（我的债券、各托管机构）取的列表。
        /// </summary>
        Self = 2,
        Mycooperateconvertible = 3,
        上海现券买卖 = 4,
        深圳现券买卖 = 5
    }
}
