// Stand-in for the quote server: options of IOption (3203, 3334, 3335, 3336), the fund list of IFund (2993)
// and the futures of IFuture (2981, 3401).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Services
    {
        // value name / digit name pairs of bits 5-23 (null = no pair at that bit)
        static readonly string[][] OptPairs =
        {
            new[]{"USAPrice","USAPriceDigit"}, new[]{"Volatility","VolatilityDigit"}, new[]{"SensibilityPrice","SensibilityDigit"},
            new[]{"TwiceSensibilityPrice","TwiceSensibilityDigit"}, new[]{"TimeSensibility","TimeSensibilityDigit"},
            new[]{"VolatilitySensibility","VolatilitySensibilityDigit"}, new[]{"FreeSensibilityPrice","FreeSensibilityDigit"},
            new[]{"Lever","LeverDigit"}, new[]{"ValidLever","ValidLeverDigit"}, new[]{"PremiumRate","PremiumRateDigit"}, new[]{"TimeValue","TimeValueDigit"},
            new[]{"IntrinsicValue","IntrinsicValueDigit"}, new[]{"TimeLoss","TimeLossDigit"}, null, new[]{"Maturity","MaturityDigit"},
            null, new[]{"FreeInterest","FreeInterestDigit"}, new[]{"HistoricalVolatility","HistoricalVolatilityDigit"}, new[]{"RateRisked","RateRiskedDigit"}
        };

        static readonly string[] Bits3334 = BuildOptBits(false), Bits3335 = BuildOptBits(true);

        static string[] BuildOptBits(bool merged)
        {
            var b = new string[32];
            Func<string, string> both = x => merged ? "Buy" + x + " Sell" + x : x;
            b[0] = merged ? "StockType:b BuyPriceDigit:b BuyTurnoverUnit:h BuyLastClosePrice:i*d SellPriceDigit:b SellTurnoverUnit:h SellLastClosePrice:i*d"
                          : "PriceDigit:b StockType:b TurnoverUnit:h LastClosePrice:i*d";
            b[1] = both("NewPrice:i*d");
            b[2] = merged ? "BuyOpenPrice:i*d BuyHighPrice:i*d BuyLowPrice:i*d SellOpenPrice:i*d SellHighPrice:i*d SellLowPrice:i*d" : "OpenPrice:i*d HighPrice:i*d LowPrice:i*d";
            b[3] = both("Amount:i");
            b[4] = merged ? "BuyVolume:i BuyListVolume:i SellVolume:i SellListVolume:i" : "Volume:i";
            for (int i = 0; i < OptPairs.Length; i++)
                if (OptPairs[i] != null)
                    b[5 + i] = merged ? $"Buy{OptPairs[i][0]}:i*10000 Buy{OptPairs[i][1]}:b Sell{OptPairs[i][0]}:i*10000 Sell{OptPairs[i][1]}:b" : $"{OptPairs[i][0]}:i*10000 {OptPairs[i][1]}:b";
            b[18] = merged ? "BuyValueType:b BuyVirtualValue:i*10000 BuyVirtualValueDigit:b SellValueType:b SellVirtualValue:i*10000 SellVirtualValueDigit:b" : "ValueType:b VirtualValue:i*10000 VirtualValueDigit:b";
            b[20] = "ExercisePrice:i*10000 ExerciseDigit:b";
            b[24] = merged ? "BuyStep:b SellStep:b" : "Step:b";
            if (!merged) { b[25] = "RightType:b"; b[26] = "ExerciseDate:i"; }
            b[27] = merged ? "BuyOptionBuyPrice1:i*d BuyOptionSellPrice1:i*d SellOptionBuyPrice1:i*d SellOptionSellPrice1:i*d" : "BugPrice:i*d SellPrice:i*d";
            b[28] = merged ? "BuyOptionBuyVolume:i BuyOptionSellVolume:i SellOptionBuyVolume:i SellOptionSellVolume:i" : "BugVolume:i SellVolume:i";
            b[29] = merged ? "BuyInventory:i BuyListInventory:i SellInventory:i SellListInventory:i" : "Inventory:i";
            b[30] = both("SettlementPrice:i*d");
            b[31] = both("LastSettlementPrice:i*d");
            return b;
        }

        /// <summary>Option getter: digit names give 4, the order-book names map onto level 1.</summary>
        Func<string, object> OptGetter(Sec s)
        {
            var g = M.Getter(s);
            return f =>
            {
                if (f.EndsWith("Digit") && f != "PriceDigit") return 4;
                switch (f)
                {
                    case "BugPrice": case "OptionBuyPrice1": return g("BuyPrice1");
                    case "SellPrice": case "OptionSellPrice1": return g("SellPrice1");
                    case "BugVolume": case "OptionBuyVolume": return g("BuyVol1");
                    case "SellVolume": case "OptionSellVolume": return g("SellVol1");
                    case "ListVolume": return g("Volume");
                    case "ListInventory": return g("Inventory");
                }
                return g(f);
            };
        }

        IEnumerable<Sec> Chain(string under, int exp = 0) => M.All.Where(s => s.Type == 8 && s.S("under") == under && (exp == 0 || (int)s.N("exp") == exp));

        public byte[] S3203(Req q)
        {
            string under = q.Body.Str(); var dates = Chain(under).Select(s => (int)s.N("exp")).Distinct().OrderBy(x => x).ToList();
            var w = new W().I16(dates.Count); foreach (var d in dates) w.I32(d);
            q.Note = $"{under} -> {string.Join(",", dates)}";
            return w.ToArray();
        }

        public byte[] S3334(Req q)
        {
            var r = q.Body; int type = r.U8(); long mask = r.I64() & 0xFFFFFFFFL; IEnumerable<Sec> src; string what;
            if (type == 0) { var l = r.StrArr(); src = l.Select(M.Find).Where(x => x != null && x.Type == 8); what = "codes " + string.Join(",", l); }
            else if (type == 1) { what = r.Str(); src = Chain(what); what = "underlying " + what; }
            else if (type == 2) { var mc = Encoding.ASCII.GetString(BitConverter.GetBytes(r.I16())).TrimEnd('\0'); src = M.All.Where(s => s.Type == 8 && s.Code.StartsWith(mc)); what = "market " + mc; }
            else { what = "market type " + r.U8(); src = M.All.Where(s => s.Type == 8); }
            List<Sec> all = src.ToList(), rows = all;
            if (type != 0)
            {
                int sortId = r.U8(), sortType = r.U8(); r.U8(); int contract = r.U8(), start = r.I16(), n = r.I16();
                if (contract != 0) all = all.Where(s => (int)s.N("call") == (contract == 1 ? 1 : 0)).ToList();
                SortIds.TryGetValue(sortId, out var field);
                all = field == null ? all.OrderBy(s => s.N("exp")).ThenBy(s => s.N("strike")).ThenByDescending(s => s.N("call")).ToList() : Sort(all, field, DirLsd(sortType));
                rows = Page(all, start, n);
                what += $" sort={sortId}/{sortType} contract={contract} start={start}";
            }
            var w = new W().I64(mask).I16(all.Count).I16(rows.Count);
            foreach (var s in rows) w.Rec("StockLabel:t StockName:t" + W.Masked(mask, Bits3334), OptGetter(s), s.Digit);
            q.Note = $"type={type} {what} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        /// <summary>3335: T-shaped board, one row per strike, call on the Buy side and put on the Sell side.</summary>
        public byte[] S3335(Req q)
        {
            var r = q.Body; string under = r.Str(); int exp = r.I32(); long mask = r.I64() & 0xFFFFFFFFL;
            int contract = r.U8(), sortId = r.U8(), sort = r.U8(), side = r.U8(), start = r.I16(), n = r.I16();
            if (exp == 0) exp = Chain(under).Select(s => (int)s.N("exp")).DefaultIfEmpty(0).Min();
            var chain = Chain(under, exp).ToList();
            var pairs = chain.Where(s => s.N("call") == 1).Select(c => new[] { c, chain.FirstOrDefault(p => p.N("call") == 0 && p.N("strike") == c.N("strike")) })
                .Where(p => p[1] != null).ToList();
            SortIds.TryGetValue(sortId, out var field);
            if (field != null)
            {
                var order = Sort(pairs.Select(p => p[side == 1 ? 1 : 0]), field, sort == 0 ? -1 : 1);   // side 0 calls, 1 puts
                pairs = order.Select(o => pairs.First(p => p.Contains(o))).ToList();
            }
            else pairs = pairs.OrderBy(p => p[0].N("strike") * (sort == 0 ? -1 : 1)).ToList();
            var rows = Page(pairs, start, n);
            var w = new W().I64(mask).I16(pairs.Count).I16(rows.Count);
            foreach (var p in rows)
            {
                Func<string, object> gc = OptGetter(p[0]), gp = OptGetter(p[1]);
                w.Rec("BuyStockLabel:t BuyStockName:t SellStockLabel:t SellStockName:t" + W.Masked(mask, Bits3335),
                    f => f == "StockType" ? 8 : f.StartsWith("Exercise") ? gc(f) : f.StartsWith("Buy") ? gc(f.Substring(3)) : f.StartsWith("Sell") ? gp(f.Substring(4)) : gc(f), p[0].Digit);
            }
            q.Note = $"{under} exp={exp} contract={contract} sort={sortId}/{sort} side={side} -> {rows.Count}/{pairs.Count}";
            return w.ToArray();
        }

        public byte[] S3336(Req q)
        {
            string under = q.Body.Str(); int exp = q.Body.I32(); var u = Need(q, under);
            if (u == null) return new byte[0];
            if (exp == 0) exp = Chain(under).Select(s => (int)s.N("exp")).DefaultIfEmpty(0).Min();
            var chain = Chain(under, exp).ToList(); var strikes = chain.Select(s => s.N("strike")).Distinct().OrderBy(x => x).ToList();
            var uq = M.Q(u); double sc = Math.Pow(10, u.Digit);
            var w = new W().Str(u.Code).Str(u.Name).U8(u.Digit).I32((long)Math.Round(uq.Price * sc)).I32((long)Math.Round(uq.Last * sc)).I16(strikes.Count).I16(strikes.Count);
            foreach (var k in strikes)
            {
                w.I32((long)Math.Round(k * sc));
                foreach (var call in new[] { 1.0, 0.0 })
                {
                    var s = chain.First(x => x.N("strike") == k && x.N("call") == call); var x2 = M.Q(s); var d1 = M.Path(s, 1);
                    w.I32((long)s.N("oi")).I32(Convert.ToInt64(M.Get(s, "Position", x2))).I32((long)s.N("oi")).I32(Convert.ToInt64(M.Get(s, "Inventory", x2)))
                     .I32((long)d1[1].Sum()).I32((long)x2.Vol).I32((long)d1[1].Select((v, i) => v * d1[0][i] * s.N("unit", 10000)).Sum()).I32((long)(x2.Amt * s.N("unit", 10000)));
                }
            }
            q.Note += $" exp={exp} -> {strikes.Count} strikes";
            return w.ToArray();
        }

        // ---- fund ------------------------------------------------------------------------------------
        public byte[] S2993(Req q)
        {
            var r = q.Body; int sortId = r.U8(), sortType = r.U8(), start = r.I16(), n = r.I16();
            SortIds.TryGetValue(sortId, out var field);
            var all = Sort(M.All.Where(s => s.Type == 6), field, Dir3(sortType)); var rows = Page(all, start, n);
            var w = new W().I16(all.Count).I16(rows.Count);
            foreach (var s in rows)
            {
                var g = M.Getter(s); var fi = M.Find(s.S("follow")); var fq = fi == null ? null : M.Q(fi);
                double idxRose = fq == null ? 0 : (fq.Price - fq.Last) / fq.Last, nav = s.N("nav", s.Last) * (1 + idxRose);
                w.Rec("FundLabel:t FundName:t FollowIndex:t PriceDigit:b LastClosePrice:i*d OpenPrice:i*d NewPrice:i*d HighPrice:i*d LowPrice:i*d Amount:m Volume:m NetValueRealTme:i*10000 Premium:i*100000 IndexRoseRate:h*10000 TurnoverRate:i*10000 VolPercentage:i*100 PurchaseFee:i*100 RedemptionFee:i*100",
                    f => f == "FollowIndex" ? s.S("follow") : f == "NetValueRealTme" ? nav : f == "Premium" ? (double)g("NewPrice") / nav - 1 : f == "IndexRoseRate" ? idxRose
                        : f == "PurchaseFee" ? s.N("purchaseFee") : f == "RedemptionFee" ? s.N("redemptionFee") : g(f), s.Digit);
            }
            q.Note = $"sort={sortId}/{sortType} start={start} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        // ---- futures ---------------------------------------------------------------------------------
        public byte[] S2981(Req q)
        {
            var cls = M.Data["futureClasses"] as JArray ?? new JArray(); var w = new W().I16(cls.Count);
            foreach (var c in cls)
                w.Str((string)c["name"]).U8(((string)c["usage"])[0]).U8(((string)c["variety"])[0]).U8(((string)c["char"])[0]).U8(((string)c["note"])[0])
                 .I16(M.All.Count(s => s.Type == 7 && s.S("class") == (string)c["variety"]));
            q.Note = $"{cls.Count} classes";
            return w.ToArray();
        }

        static readonly string[] Bits3401 =
        {
            "BuyLastInvertory:i LastSettlementPrice:i*d BuyInvertory:i SettlementPrice:i*d", "Amount:i*0.0001 Volume:i", "DayDeposit:l LastDayDeposit:l",
            "FuturesMainLabel:b", "NumberData:h BasisOfPrice:i*d BasisOfNumber:i", "ThreePreviousClosePrice:i*d", "VarietyName:t"
        };

        public byte[] S3401(Req q)
        {
            var r = q.Body; int range = (ushort)r.I16(); long attn = r.I64() & 0x7F; IEnumerable<Sec> src = M.All.Where(s => s.Type == 7); string what = "all";
            List<Sec> all, rows;
            if (range == 1) { var l = r.StrArr(); rows = all = l.Select(M.Find).Where(x => x != null && x.Type == 7).ToList(); what = string.Join(",", l); }
            else
            {
                int field = r.U8(), mode = r.U8(), start = r.I16(), n = r.I16();
                if (range == 2) { var label = r.Str(); src = src.Where(s => s.S("class") == label || s.Code.StartsWith(label, StringComparison.OrdinalIgnoreCase)); what = "class " + label; }
                SortIds.TryGetValue(field, out var f);
                all = Sort(src, f, DirLsd(mode)); rows = Page(all, start, n);
                what += $" sort={field}/{mode} start={start}";
            }
            var w = new W().I16(range).I64(attn).I16(all.Count).I16(rows.Count);
            foreach (var s in rows)
            {
                var g = M.Getter(s); var spot = M.Find(s.S("spot"));
                double basis = spot == null ? 0 : (double)g("NewPrice") - M.Q(spot).Price;
                w.Rec("StockLabel:t StockName:t VolUnit:h PriceDigit:b StockType:b LastClosePrice:i*d OpenPrice:i*d NewPrice:i*d HighPrice:i*d LowPrice:i*d" + W.Masked(attn, Bits3401),
                    f => f == "NumberData" ? (double)(Market.FromYmd((int)s.N("expiry")) - M.Today).Days : f == "BasisOfPrice" ? basis : f == "BasisOfNumber" ? basis * s.N("unit", 1)
                        : f == "ThreePreviousClosePrice" ? M.Closes(s)[3] : g(f), s.Digit);
            }
            q.Note = $"range={range} {what} attn={attn:X} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }
    }
}
