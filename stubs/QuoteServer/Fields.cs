// Stand-in for the quote server: one lookup that turns a field name used by the client's parsers
// (NewPrice, RoseRateToday, PremiumRate, ...) into a value computed from the market model, falling
// back to the security's own entry in data/market.json. Values are in natural units; the record
// descriptors decide the wire scaling.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Market
    {
        public Func<string, object> Getter(Sec s) { var q = Q(s); return f => Get(s, f, q); }

        public object Get(Sec s, string f, Snap q)
        {
            if (s.Type == 8) { var o = OptionField(s, f, q); if (o != null) return o; }
            if (s.Type == 4) { var o = ConvField(s, f, q); if (o != null) return o; }
            if (s.Type == 3) { var o = BondField(s, f, q); if (o != null) return o; }
            double L = q.Last, P = q.Price;
            bool wide = s.Star;
            switch (f)
            {
                case "StockLabel": case "FundLabel": case "Code": return s.Code;
                case "StockName": case "FundName": case "Name": return s.Name;
                case "Spell": return s.Spell;
                case "StockType": return s.Type;
                case "PriceDigit": return s.Digit;
                case "LastClosePrice": return L;
                case "OpenPrice": return q.Open;
                case "HighPrice": return q.High;
                case "LowPrice": return q.Low;
                case "NewPrice": case "ClosePrice": return P;
                case "AveragePrice": return q.Avg;
                case "Volume": return q.Vol;
                case "Amount": return q.Amt;
                case "NewTickVol": return q.Tick;
                case "InnerVol": return Math.Round(q.Vol * 0.47);
                case "VolUnit": case "TurnoverUnit": case "TradeVolUnit": return s.N("volunit", s.Type == 2 ? 100 : s.Type == 3 || s.Type == 4 ? 10 : 1);
                case "RoseRateToday": return L > 0 ? (P - L) / L : 0;
                case "Amplitude": return L > 0 ? (q.High - q.Low) / L : 0;
                case "RaisingSpeed": { var p = Path(s, 0)[0]; double b = p[Math.Max(0, q.Idx - 5)]; return (P - b) / b; }
                case "VolPercentage": return q.Idx > 0 ? q.Vol / (s.N("vol", 1e6) * q.Idx / 240.0) : 1;
                case "TurnoverRate": return s.N("float") > 0 ? q.Vol / s.N("float") : 0;
                case "EntrustPercentage": return ((s.Seed + q.Idx * 7) % 200 - 100) / 200.0;
                case "AdvStopPrice": return s.Type == 1 ? 0 : Math.Round(L * (wide ? 1.2 : 1.1), s.Digit);
                case "DecStopPrice": return s.Type == 1 ? 0 : Math.Round(L * (wide ? 0.8 : 0.9), s.Digit);
                case "FloatIssued": return s.N("float");
                case "TotalIssued": return s.N("total");
                case "CirculationValue": return P * s.N("float") / 1e4;
                case "TotalValue": return P * s.N("total") / 1e4;
                case "PE": return s.N("eps") != 0 ? P / s.N("eps") : 0;
                case "PB": return s.N("bps") != 0 ? P / s.N("bps") : 0;
                case "DynamicDataTime": { var t = Now > IdxTime(Today, 240) || Now.Date != Today ? IdxTime(Today, 240) : Now; return t.Hour * 10000000 + t.Minute * 100000 + t.Second * 1000 + t.Millisecond; }
                case "Rose7Day": return P / CloseAgo(s, 5) - 1;
                case "Rose30Day": return P / CloseAgo(s, 22) - 1;
                case "ThisYearRoseRate": return P / YearStartClose(s) - 1;
                case "Turnover7Day": return s.N("float") > 0 ? s.N("vol") * 5 / s.N("float") : 0;
                case "Turnover30Day": return s.N("float") > 0 ? s.N("vol") * 22 / s.N("float") : 0;
                case "FlagMarginTrading": return s.N("margin");
                case "RisingCount": case "DownCount": case "FlatCount":
                    {
                        var m = (s.Type == 1 ? Constituents(s) : Enumerable.Empty<Sec>()).Select(x => { var xq = Q(x); return Math.Sign(xq.Price - xq.Last); }).ToList();
                        return m.Count(x => x == (f == "RisingCount" ? 1 : f == "DownCount" ? -1 : 0));
                    }
                case "IndexConstituentStockId": return s.J["cons"] is JObject c ? c.Count : 0;
                case "Position": case "Inventory": case "AfterHoursPriceOrPosition": case "BuyInvertory": return Math.Round(s.N("oi") * (1 + 0.05 * q.Idx / 240.0));
                case "LastPosition": case "AfterHoursVolOrLastPosition": case "BuyLastInvertory": return s.N("oi");
                case "SettlePrice": case "SettlementPrice": return Math.Round(q.Avg, s.Digit);
                case "LastSettlementPrice": return L;
                case "FuturesMainLabel": return s.N("main");
                case "VarietyName": return s.S("variety");
                case "DayDeposit": return Math.Round(P * s.N("unit", 1) * s.N("oi") * 0.1);
                case "LastDayDeposit": return Math.Round(L * s.N("unit", 1) * s.N("oi") * 0.1);
                case "DDXToDay": return ((s.Seed >> 3) % 200 - 100) / 1000.0;
                case "DDYToDay": return ((s.Seed >> 5) % 200 - 100) / 1000.0;
                case "DDZToDay": return ((s.Seed >> 7) % 200 - 100) / 100.0;
                case "FundsFlowInToday": return q.Amt * 0.52;
                case "FundsFlowOutToday": return q.Amt * 0.48;
                case "ClosePrice7Day": return CloseAgo(s, 5);
                case "ClosePrice30Day": return CloseAgo(s, 22);
                case "ClosePrice90Day": return CloseAgo(s, 63);
                case "AnnualClosePrice": return YearStartClose(s);
            }
            if (f.StartsWith("SellPrice") || f.StartsWith("BuyPrice") || f.StartsWith("Sell") && f.Length == 5 || f.StartsWith("Buy") && f.Length == 4)
            {
                int lvl = f[f.Length - 1] - '0'; double tick = Math.Pow(10, -s.Digit);
                return Math.Round(P + (f.StartsWith("Sell") ? lvl : 1 - lvl) * tick, s.Digit);
            }
            if (f.StartsWith("SellVol") || f.StartsWith("BuyVol"))
                return (Hash(f + s.Code + q.Idx) % 500 + 1) * (s.Type == 2 ? 100 : 1);
            var t2 = s.J[f];
            if (t2 == null) return 0;
            return t2.Type == JTokenType.String ? (object)(string)t2 : t2.Type == JTokenType.Integer || t2.Type == JTokenType.Float || t2.Type == JTokenType.Boolean ? (double)t2 : (object)0;
        }
    }
}
