/*
 * Supplies list column layouts and the check for whether quotes need timed refreshing. GetDGVCols
 * splits a stored comma-separated string of "Property:Header" entries into ordered pairs for the
 * grid. NeedStartTimer checks the context's business time against fixed per-market sessions. Those
 * sessions come from Sessions, which turns hour and minute numbers into a flat array of start and
 * end times read two at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Caliburn.Micro;

namespace WelbeVel.Core.Business.Common
{
    /// <summary>
    /// 列表的列配置与市场交易时段。
    /// </summary>
    public static partial class StockConvertService
    {
        /// <summary>
        /// 各市场的连续交易时段（时分，含首尾）：BZ上海债券、JZ深圳债券。
        /// </summary>
        private static readonly Dictionary<string, TimeSpan[]> TradingSessions = new Dictionary<string, TimeSpan[]>
        {
            { "SH", Sessions(9, 15, 11, 30, 13, 0, 15, 0) },
            { "SZ", Sessions(9, 15, 11, 30, 13, 0, 15, 0) },
            { "BJ", Sessions(9, 15, 11, 30, 13, 0, 15, 0) },
            { "BZ", Sessions(9, 15, 11, 30, 13, 0, 15, 30) },
            { "JZ", Sessions(9, 15, 11, 30, 13, 0, 15, 30) }
        };

        /// <summary>
        /// 列表的列（行视图模型的属性名到列头），按配置键。
        /// </summary>
        private static readonly Dictionary<string, string> ColumnConfigs = new Dictionary<string, string>
        {
            { "BOND", "StockDisplayCode:代码,StockName:名称,NewPrice:最新,RoseToday:涨跌,RoseRateToday:涨幅,Volume:成交量,Amount:成交额,HighPrice:最高,LowPrice:最低,OpenPrice:开盘,LastClosePrice:昨收,"
                + "MatchNewPrice:匹配价,MatchVolume:匹配量,MatchAmount:匹配额,DealNewPrice:成交价,DealDatetime:成交时间,DealMode:交易方式,ValuationMode:估值方式,NewYield:收益率,HundredInterest:百元利息,"
                + "RemainMaturity:剩余期限,CouponRate:票面利率,BondRemainSum:债券余额,DebtGrade:债项评级,MainGrade:主体评级,PropertyMark:属性,TradingStatus:交易状态,DealLots:成交手数,IssuerName:发行人,"
                + "BondTypeName:债券类型,IsUDIC:城投,TradeName:交易场所,AreaName:地区,EnterpriseNatureName:企业性质,ValueDate:起息日,InterestValueDate:计息日,ExpiryDate:到期日,BuyDeclareLots:买申报,SellDeclareLots:卖申报" },
            { "CONVBOND", "StockDisplayCode:代码,StockName:名称,NewPrice:最新,RoseRateToday:涨幅%,RoseToday:涨跌,VolPercentage:量比,TurnoverRate:换手%,Amplitude:振幅%,HighPrice:最高,LowPrice:最低,"
                + "OpenPrice:开盘,LastClosePrice:昨收,Volume:总量,Amount:成交额" },
            { "CONVBONDCOMPRE", "StockDisplayCode:转债代码,StockName:转债名称,NewPrice:转债价格,RoseRateToday:涨幅%,ZGStockDisplayCode:正股代码,ZGStockName:正股名称,ZGNewPrice:正股价格,ZGIncrease:正股涨幅%,"
                + "ConvBondNewPrice:转股价,Worth:转股价值,PremiumRate:溢价率,BondPremium:纯债价值,ArbitrageInterestRate:套利成本,ExpiryYield:到期收益率,DebtGrade:债项评级,MainGrade:主体评级,"
                + "CirculateBalance:流通余额,VolPercentage:量比,Amount:成交额,ExpiryDate:到期日,NextInterestPaymentDate:下一付息日,NextRedeemDate:赎回日,NextResaleDate:回售日,StartDate:转股起始日" },
            { "RRP", "StockDisplayCode:代码,StockName:名称,NewPrice:最新,RoseToday:涨跌,RoseRateToday:涨幅,Amount:成交额,Volume:成交量,HighPrice:最高,LowPrice:最低,CanUseDays:起息日,CanGoBackDays:到期日,TotalDays:期限" }
        };

        /// <summary>
        /// 该配置键的列，没有该键时为空表（表格按行视图模型的特性生成列）。
        /// </summary>
        public static List<KeyValuePair<string, string>> GetDGVCols(string cfgKey)
        {
            // A null or unknown key gives an empty list instead of an exception; the null check
            // must come first because Dictionary.TryGetValue throws on a null key.
            if (cfgKey == null || !ColumnConfigs.TryGetValue(cfgKey, out string columns))
                return new List<KeyValuePair<string, string>>();
            // Example: "StockDisplayCode:代码" becomes the pair (StockDisplayCode, 代码), and the
            // string's order is the column order. Each entry needs a colon, since an entry without
            // one would make c[1] fail, and text after a second colon is dropped.
            return columns.Split(',').Select(c => c.Split(':')).Select(c => new KeyValuePair<string, string>(c[0], c[1])).ToList();
        }

        /// <summary>
        /// 业务时间在某个市场的交易时段内（工作日）时需要定时刷新。
        /// </summary>
        public static bool NeedStartTimer(List<string> marketCodes)
        {
            // Uses business time, so the server-calibrated clock decides whether a market is open.
            DateTime now = IoC.Get<ClientAppContext>().BusinessTime;
            // A null list or a Saturday or Sunday means no refresh; holidays are not considered.
            if (marketCodes == null || now.DayOfWeek == DayOfWeek.Saturday || now.DayOfWeek == DayOfWeek.Sunday)
                return false;
            // Both ends of a session are inclusive and seconds count. Example: for SH, 11:30:00 is
            // inside, 11:30:30 and 12:00 are outside, and 15:20 is outside, while for BZ the
            // afternoon runs to 15:30, so 15:20 is inside. Codes are matched case-sensitively,
            // null or unknown codes are skipped, and one open market is enough.
            return marketCodes.Any(code => code != null && TradingSessions.TryGetValue(code, out TimeSpan[] sessions)
                && Enumerable.Range(0, sessions.Length / 2).Any(i => now.TimeOfDay >= sessions[2 * i] && now.TimeOfDay <= sessions[2 * i + 1]));
        }

        private static TimeSpan[] Sessions(params int[] hourMinutes)
        {
            // Example: Sessions(9, 15, 11, 30, 13, 0, 15, 0) yields [09:15, 11:30, 13:00, 15:00],
            // read as two start/end pairs; an odd trailing number is dropped by the integer
            // division.
            return Enumerable.Range(0, hourMinutes.Length / 2).Select(i => new TimeSpan(hourMinutes[2 * i], hourMinutes[2 * i + 1], 0)).ToArray();
        }
    }
}
