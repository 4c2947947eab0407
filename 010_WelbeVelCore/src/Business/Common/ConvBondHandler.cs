/*
 * Maps each sortable column of the convertible bond list, by row property name, to the server sort
 * code as a byte. The codes are not consecutive: they run 1 to 19 and then resume at 23. A code
 * must therefore be read from the table, never computed from a column's position.
 */
using System.Collections.Generic;

namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 可转债列表的排序字段表：列（行视图模型的属性名）到服务端排序字段码。
    /// </summary>
    public static class ConvBondHandler
    {
        /// <summary>
        /// Some keys also appear in BondHandler's table, such as NewPrice and RoseRateToday, but
        /// with different codes, so the two tables cannot be swapped.
        /// </summary>
        public static readonly Dictionary<string, byte> SortFieldIdDictionary = new Dictionary<string, byte>
        {
            { "ZGNewPrice", 1 },
            { "ZGIncrease", 2 },
            { "NewPrice", 3 },
            { "RoseRateToday", 4 },
            { "ConvBondNewPrice", 5 },
            { "Worth", 6 },
            { "PremiumRate", 7 },
            { "BondPremium", 8 },
            { "ExpiryYield", 9 },
            { "ArbitrageInterestRate", 10 },
            { "NextInterestPaymentDate", 11 },
            { "NextRedeemDate", 12 },
            { "NextResaleDate", 13 },
            { "StartDate", 14 },
            { "ResaleStartDate", 15 },
            { "RedeemStartDate", 16 },
            { "TriggerPrice", 17 },
            { "ResaleTriggerPrice", 18 },
            { "RedeemTriggerPrice", 19 },
            { "SatisfyDays", 23 },
            { "ResaleSatisfyDays", 24 },
            { "RedeemSatisfyDays", 25 },
            { "DebtGrade", 26 },
            { "MainGrade", 27 },
            { "CirculateBalance", 28 },
            { "ExpiryRedeemPrice", 29 },
            { "TriggerProgress", 30 },
            { "ResaleTriggerProgress", 31 },
            { "RedeemTriggerProgress", 32 }
        };
    }
}
