/*
 * Shared constants and lookup tables for the option screens' 3334 and 3335 queries: the page
 * layouts pass the contract-type menu entries to their menus, and every query turns the grid's
 * current sort column into a server sort code through GetSortFieldId. AllFields is uint.MaxValue,
 * so its low 32 bits are all set.
 */
using System.Collections.Generic;

namespace WelbeVel.Plugin.Option.Helper
{
    /// <summary>
    /// 期权数据换算的常量与期权列表共用的查询码。
    /// </summary>
    public static class OptionHelper
    {
        /// <summary>
        /// 应答未给出价格小数位时的默认位数。
        /// </summary>
        public const int DefaultDigit = 2;

        /// <summary>
        /// 证券代码前的市场代码长度（如"SH"），显示代码去掉这部分。
        /// </summary>
        public const int OldMarketCodeLength = 2;

        /// <summary>
        /// 请求全部32个字段组的掩码（3334、3335）。
        /// </summary>
        public const long AllFields = uint.MaxValue;

        /// <summary>
        /// 合约类型（3334、3335的contractType）：菜单文字到类型码。
        /// </summary>
        public static readonly List<KeyValuePair<string, byte>> ContractTypes = new List<KeyValuePair<string, byte>>
        {
            new KeyValuePair<string, byte>("全部合约", 0), new KeyValuePair<string, byte>("认购期权", 1), new KeyValuePair<string, byte>("认沽期权", 2)
        };

        /// <summary>
        /// 行视图模型的列（属性名）到3334、3335的排序字段码；不在表中的列按0（不排序）查询。
        /// </summary>
        public static readonly Dictionary<string, byte> SortFieldIds = new Dictionary<string, byte>
        {
            { "BuyPrice", 2 }, { "NewPrice", 3 }, { "SellPrice", 4 }, { "RoseRateToday", 6 }, { "RaisingSpeed", 7 }, { "Volume", 9 },
            { "Inventory", 11 }, { "VolPercentage", 38 }, { "TurnoverRate", 39 }, { "Amplitude", 40 }, { "Volatility", 85 }
        };

        /// <summary>
        /// 当前排序列的排序字段码。
        /// </summary>
        public static byte GetSortFieldId(string sortingProperty)
        {
            // A null property (no column sorted) and a column missing from SortFieldIds both give
            // 0. For example, "Volume" gives 9 and "StockName" gives 0. The null check is needed
            // because Dictionary.TryGetValue throws on a null key.
            return sortingProperty != null && SortFieldIds.TryGetValue(sortingProperty, out byte id) ? id : (byte)0;
        }
    }
}
