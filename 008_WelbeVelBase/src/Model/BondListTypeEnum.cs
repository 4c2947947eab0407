/*
 * Identifies which bond list a list query asks for. Members carry explicit values 0 to 5, so
 * reordering them keeps their codes.
 */
namespace WelbeVel.Model
{
    /// <summary>
    /// 债券列表查询（3359）的列表类型。
    /// </summary>
    public enum BondListTypeEnum
    {
        TradeListType = 0,
        MyBond = 1,
        ShangJieSettleBond = 2,
        ShangJiaoSettleBond = 3,
        ShenJiaoSettleBond = 4,
        现券买卖合集 = 5
    }
}
