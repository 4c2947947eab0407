/*
 * Two statuses, 1 and 2; zero, the default value, names no member.
 */
using System.ComponentModel;

namespace WelbeVel.Model.Enums
{
    /// <summary>
    /// 证券交易状态。
    /// </summary>
    public enum TransactionStatusEnum
    {
        [Description("正常交易")]
        正常交易 = 1,
        [Description("停牌")]
        停牌 = 2
    }
}
