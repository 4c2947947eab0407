/*
 * Derives the shares-per-lot unit for volume from a label made of a two-letter market prefix
 * followed by a code.
 */
namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 证券数据换算规则。
    /// </summary>
    public static partial class StockConvertService
    {
        /// <summary>
        /// 成交量单位（股/手）：沪深京市场债券为10，其它证券为100；其它市场为1。
        /// </summary>
        public static int StockVolumeConvertUnitRule(string stockLabel)
        {
            // A label shorter than three characters cannot hold both prefix and code, so it gets
            // unit 1.
            if (string.IsNullOrEmpty(stockLabel) || stockLabel.Length < 3)
                return 1;
            // Only the prefix is upper-cased, so "sh" and "SH" both match.
            string market = stockLabel.Substring(0, 2).ToUpperInvariant();
            string code = stockLabel.Substring(2);
            switch (market)
            {
                case "SH":
                    // && binds tighter than ||, so this reads as (starts with 0 but not 000) or
                    // starts with 1. Example: SH012345 gives 10, SH000123 gives 100.
                    return code.StartsWith("0") && !code.StartsWith("000") || code.StartsWith("1") ? 10 : 100;
                case "SZ":
                    return code.StartsWith("10") || code.StartsWith("11") || code.StartsWith("12") ? 10 : 100;
                case "BJ":
                    return 100;
                default:
                    return 1;
            }
        }
    }
}
