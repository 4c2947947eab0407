namespace WelbeVel.Model
{
    /// <summary>
    /// 债券列表查询（3359）的市场代码。
    /// </summary>
    public enum BondMarketScopeEnum
    {
        RMB = 1,
        ForCurrency = 2,
        /// <summary>
        /// 按列表类型（我的债券、各托管机构）取的列表。
        /// </summary>
        Self = 3,
        Mycooperateconvertible = 4,
        上海现券买卖 = 5,
        深圳现券买卖 = 6
    }
}
