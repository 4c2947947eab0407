/*
 * Maps each sortable column of the bond list, by row property name, to the byte code the server
 * expects for sorting; a column missing from the table has no server sort code.
 */
using System.Collections.Generic;

namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 现券列表的排序字段表：列（行视图模型的属性名）到服务端排序字段码。
    /// </summary>
    public static class BondHandler
    {
        public static readonly Dictionary<string, byte> SortFieldIdDictionary = new Dictionary<string, byte>
        {
            { "NewPrice", 1 },
            { "RoseRateToday", 2 },
            { "Volume", 3 },
            { "Amount", 4 },
            { "DealLots", 5 },
            { "BuyDeclareLots", 6 },
            { "SellDeclareLots", 7 },
            { "NewYield", 8 },
            { "HundredInterest", 9 },
            { "DebtGrade", 10 },
            { "MainGrade", 11 }
        };
    }
}
