// Stand-in for the quote server: dispatch (1000), status (0), base services (2963, 3200) and the
// IUniversal list/quote services (5990, 5978, 5939, 2970, 2942, 5942, 3370, 2965, 2969, 2974, 5968).
// Each method S<id> reads the request the way the DAL wrote it and writes what the DAL parser reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Services
    {
        readonly StubServer server;
        Market M => server.Market;
        public Services(StubServer s) { server = s; }

        // ---- shared helpers ------------------------------------------------------------------
        /// <summary>Sort field ids of the services other than 5990 and 5000 (the numbering listed in the option plug-in's docs).</summary>
        static readonly Dictionary<int, string> SortIds = new Dictionary<int, string>
        {
            {1,"BuyVol1"},{2,"BuyPrice1"},{3,"NewPrice"},{4,"SellPrice1"},{5,"SellVol1"},{6,"RoseRateToday"},{7,"RaisingSpeed"},
            {8,"NewTickVol"},{9,"Volume"},{10,"Amount"},{11,"Position"},{12,"LastPosition"},{14,"AveragePrice"},{16,"EntrustPercentage"},
            {19,"OpenPrice"},{20,"LastClosePrice"},{21,"Amount"},{22,"Amount"},{29,"PE"},{31,"PB"},{32,"HighPrice"},{33,"LowPrice"},
            {34,"RaisingSpeed"},{36,"Change"},{38,"VolPercentage"},{39,"TurnoverRate"},{40,"Amplitude"},{85,"Volatility"},{86,"USAPrice"}
        };

        /// <summary>Sort field ids of the stock lists 5990 and 5000: 1 price, 2 rise, 3 volume, 4 and 5 amount.</summary>
        static readonly Dictionary<int, string> ListSortIds = new Dictionary<int, string>
        {
            {1,"NewPrice"},{2,"RoseRateToday"},{3,"Volume"},{4,"Amount"},{5,"Amount"}
        };

        /// <summary>Orders by a field; dir &gt; 0 ascending, &lt; 0 descending, 0 keeps code order.</summary>
        List<Sec> Sort(IEnumerable<Sec> list, string field, int dir)
        {
            var l = list.ToList();
            if (dir == 0 || field == null) return l;
            var keyed = l.Select(s => new { s, v = M.Get(s, field, M.Q(s)) }).ToList();
            Comparison<object> cmp = (a, b) => a is string || b is string ? string.CompareOrdinal(a as string ?? "", b as string ?? "") : Convert.ToDouble(a).CompareTo(Convert.ToDouble(b));
            keyed.Sort((a, b) => { int c = cmp(a.v, b.v); return c != 0 ? c * Math.Sign(dir) : string.CompareOrdinal(a.s.Code, b.s.Code); });
            return keyed.Select(x => x.s).ToList();
        }

        static List<T> Page<T>(List<T> l, int start, int count)
        {
            start = Math.Max(0, start);
            if (start >= l.Count) return new List<T>();
            return l.Skip(start).Take(count <= 0 ? l.Count : count).ToList();
        }

        /// <summary>Market scope of 5990/5000: 0 all A shares; bit 1 SH A, bit 2 SZ A, 256 SZ SME, 512 ChiNext,
        /// 4096 bonds, 8192 convertible bonds, 16384 funds; 105/113-117 and 32 indexes; 2048 (Hong Kong) is empty.</summary>
        IEnumerable<Sec> Scope(int scope)
        {
            if (scope == 105 || scope >= 113 && scope <= 117 || scope == 32) return M.All.Where(s => s.Type == 1);
            if (scope == 0) return M.All.Where(s => s.Type == 2);
            return M.All.Where(s =>
                (scope & 2) != 0 && s.Type == 2 && s.Code.StartsWith("SH") || (scope & 4) != 0 && s.Type == 2 && s.Code.StartsWith("SZ")
                || (scope & 256) != 0 && s.Code.StartsWith("SZ002") || (scope & 512) != 0 && s.Code.StartsWith("SZ300")
                || (scope & 4096) != 0 && s.Type == 3 || (scope & 8192) != 0 && s.Type == 4 || (scope & 16384) != 0 && s.Type == 6);
        }

        static int Dir3(int sortType) => sortType == 1 ? 1 : sortType == 2 ? -1 : 0;   // 0 none, 1 asc, 2 desc
        static int DirLsd(int sortType) => sortType == 1 ? -1 : 1;                      // ListSortDirection: 0 asc, 1 desc

        Sec Need(Req q, string code)
        {
            var s = M.Find(code);
            q.Note = code + (s == null ? " unknown" : "");
            return s;
        }

        /// <summary>Field getter for minute i of a day path (TrendTime, NewPrice, Volume, AveragePrice, Position).</summary>
        Func<string, object> MinuteRow(Sec s, double[][] d, int i, double cumV, double cumA) => f =>
        {
            switch (f)
            {
                case "TrendTime": return Market.HHmm(i) * 100;
                case "DateTime": return Market.HHmm(i);
                case "NewPrice": return d[0][i];
                case "Volume": case "Amount": return d[1][i];
                case "AveragePrice": return cumV > 0 ? cumA / cumV : d[0][i];
                case "Position": case "Inventory": return s.N("oi");
            }
            return 0;
        };

        bool HasPosition(Sec s) => s.Type == 7 || s.Type == 8;

        // ---- dispatch, status, base --------------------------------------------------------------
        public byte[] S0(Req q) { q.Note = "status"; return new byte[0]; }

        public byte[] S1000(Req q)
        {
            var r = q.Body; string ver = r.Str(), term = r.Str(), type = r.Str(); r.U8(); r.U8(); var ids = new List<int>();
            int n = r.I16(); for (int i = 0; i < n; i++) ids.Add(r.I32());
            q.Note = $"dispatch version={ver} terminal={term}/{type} ids={ids.Count} -> {server.AdvertisedHost}:{server.TcpPort}";
            var host = server.AdvertisedHost + ":" + server.TcpPort;
            return new W().StrArr(new[] { host }).StrArr(new string[0]).Str((string)M.Settings["notice"] ?? "").Str("").Str("")
                .U8(0).U8(0).U8(0).U8(0).I16(0).Str("").I16(0).U8(0).StrArr(new[] { host }).ToArray();
        }

        public byte[] S2963(Req q)
        {
            var t = M.Now; q.Note = t.ToString("yyyy-MM-dd HH:mm:ss");
            return new W().I16(t.Year).U8(t.Month).U8(t.Day).U8(t.Hour).U8(t.Minute).U8(t.Second).ToArray();
        }

        /// <summary>3200: any file of the data folder by name, gzip'd; 2 filler bytes, crc, length, data.</summary>
        public byte[] S3200(Req q)
        {
            int crc = q.Body.I32(); string name = Path.GetFileName(q.Body.Str() ?? "");
            var path = Path.Combine(M.Dir, name);
            q.Note = name;
            if (name.Length == 0 || !File.Exists(path)) { q.Note += " not found"; return new byte[0]; }
            var data = File.ReadAllBytes(path); int fileCrc = W.Crc32(data);
            q.Note += (crc == fileCrc ? " unchanged" : " changed") + " crc=" + fileCrc;
            return new W().I16(0).I32(fileCrc).I32(data.Length).Raw(W.Gzip(data)).ToArray();
        }

        // ---- 5990 list ---------------------------------------------------------------------------
        public static readonly string[] Bits5990 =
        {
            "VolUnit:h Volume:m", "InnerVol:m", "NewTickVol:m", "VolPercentage:h*100", "TurnoverRate:h*10000", "RaisingSpeed:h*10000",
            "EntrustPercentage:h*10000", "AnnouncementCount:b", "PE:i*100 PB:i*100", "Sell1:i*d Buy1:i*d",
            "Rose7Day:i*10000 Turnover7Day:i*10000 Rose30Day:i*10000 Turnover30Day:i*10000 ThisYearRoseRate:i*10000",
            "DDXToDay:h*1000 DDYToDay:h*1000 DDZToDay:i*100 DDX60Day:i*1000 DDY60Day:i*1000 DDX10DayRedDayCount:b DDX10DayContinuousRedDayCount:b",
            "FundsFlowInToday:m FundsFlowOutToday:m FundsFlowIn5Day:m FundsFlowOut5Day:m FundsAmount5Day:m FundsFlowIn30Day:m FundsFlowOut30Day:m FundsAmount30Day:m",
            "LastPosition:m LastSettlementPrice:i*d Position:m SettlePrice:i*d",
            "InstitutionalBuyTick:H InstitutionalSellTick:H InstitutionalBoughtTick:H InstitutionalSelledTick:H InstitutionalBoughtVol:m InstitutionalSelledVol:m",
            "FlagMarginTrading:b", "FlagAdviser:h", "FlagStock:h", "RisingCount:h DownCount:h FlatCount:h", "CirculationValue:m TotalValue:m",
            "RisingMaxStockLabel:t RisingMaxStockName:t RisingMaxStockPriceDigit:b RisingMaxStockNewPrice:i*d RisingMaxStockRose:i*10000",
            "DownMaxStockLabel:t DownMaxStockName:t DownMaxStockPriceDigit:b DownMaxStockNewPrice:i*d DownMaxStockRose:i*10000",
            "CanUseDays:i CanGoBackDays:i TotalDays:h", "BuyBackAveragePrice:i*d BuyBackLastClosePrice:i*d BuyBackBP:i",
            "HKJJRP:i*d HKJJLowPrice:i*d HKJJUpPrice:i*d HKJJBSDirection:b HKJJBSVol:m",
            "FNReportDate:i FNRevenue:f FNRevenueYOY:f FNNetMargin:f FNNetMarginYOY:f FNGrossMarginRate:f FNROE:f FNTTM:f",
            "FNLastYearEPS:f", "TransferMethod:b FCXX:b ZSSL:h", "BSRecordCount:h BSPrice:i BSVol:i", "ZQKZBJ:l", "TradingStatus:b ResumptionTag:c", null
        };

        public byte[] S5990(Req q)
        {
            var r = q.Body; int scope = (ushort)r.I16(); int attn = r.I32();
            List<Sec> rows; int total; string kind;
            if (r.IsStrArrToEnd())
            {
                var codes = r.StrArr(); kind = "codes " + string.Join(",", codes);
                rows = codes.Select(M.Find).Where(x => x != null).ToList(); total = rows.Count;
            }
            else
            {
                int left = r.Left; IEnumerable<Sec> src; byte sortId = 0, sortType = 0; short start, count;
                if (left == 6 && (scope & 2048) != 0) { r.I16(); start = r.I16(); count = r.I16(); src = Scope(scope); kind = "HK/AM"; }
                else
                {
                    int multi = left == 7 ? r.U8() : -1;
                    sortId = r.U8(); sortType = r.U8(); start = r.I16(); count = r.I16();
                    string block = r.Left > 0 ? r.Str() : null;
                    src = block != null ? M.BlockMembers(block) : Scope(scope);
                    if (multi > 0) src = src.Where(s => s.Code.StartsWith(multi == 1 ? "SH" : "SZ"));
                    kind = block != null ? "block " + block : multi >= 0 ? "multi-market " + multi : "scope " + scope;
                }
                ListSortIds.TryGetValue(sortId, out var field);
                var all = Sort(src, field, Dir3(sortType)); total = all.Count; rows = Page(all, start, count);
                kind += $" sort={sortId}/{sortType} start={start} n={count}";
            }
            attn &= 0x7FFFFFFF;
            bool idxScope = scope == 105 || scope >= 113 && scope <= 117;
            string desc = "StockLabel:t StockName:t PriceDigit:b StockType:b LastClosePrice:i*d OpenPrice:i*d NewPrice:i*d HighPrice:i*d LowPrice:i*d Amount:m"
                + (idxScope ? " IndexConstituentStockId:h" : "") + W.Masked(attn, Bits5990);
            var w = new W().I16(scope).I32(attn).I16(total).I16(rows.Count);
            foreach (var s in rows) w.Rec(desc, ExtGetter(s), s.Digit);
            q.Note = $"{kind} -> {rows.Count}/{total} rows";
            return w.ToArray();
        }

        /// <summary>Getter that adds the index-only leader/laggard fields to the market getter.</summary>
        Func<string, object> ExtGetter(Sec s)
        {
            var g = M.Getter(s);
            return f =>
            {
                if (f.StartsWith("RisingMaxStock") || f.StartsWith("DownMaxStock"))
                {
                    var cons = Sort(M.Constituents(s), "RoseRateToday", f.StartsWith("Rising") ? -1 : 1).FirstOrDefault();
                    if (cons == null) return f.EndsWith("Label") || f.EndsWith("Name") ? "" : (object)0;
                    var cg = M.Getter(cons); string k = f.Substring(f.StartsWith("Rising") ? 14 : 12);
                    return cg(k == "Label" ? "StockLabel" : k == "Name" ? "StockName" : k == "Rose" ? "RoseRateToday" : k);
                }
                return g(f);
            };
        }

        // ---- 5978 subscribe ------------------------------------------------------------------------
        public static readonly string[] Bits5978 =
        {
            "StockName:t", "StockType:b PriceDigit:b", "VolUnit:h", "FloatIssued:m", "TotalIssued:m", "LastClosePrice:i*d",
            "AdvStopPrice:i*d DecStopPrice:i*d", "LastSettlementPrice:i*d", "AfterHoursVolOrLastPosition:m", "DynamicDataTime:i",
            "OpenPrice:i*d", "HighPrice:i*d LowPrice:i*d", "NewPrice:i*d", "AveragePrice:i*d", "Volume:m", "NewTickVol:m", "Amount:m",
            "InnerVol:m", "AfterHoursPriceOrPosition:m", "SettlePrice:i*d",
            "SellPrice1:i*d BuyPrice1:i*d SellVol1:m BuyVol1:m", "SellPrice2:i*d BuyPrice2:i*d SellVol2:m BuyVol2:m",
            "SellPrice3:i*d BuyPrice3:i*d SellVol3:m BuyVol3:m", "SellPrice4:i*d BuyPrice4:i*d SellVol4:m BuyVol4:m",
            "SellPrice5:i*d BuyPrice5:i*d SellVol5:m BuyVol5:m", "VolPercentage:h*100", "RaisingSpeed:h*10000", "TurnoverRate:h*10000",
            "Amplitude:i*10000", "ThisYearRoseRate:i*10000 Rose30Day:i*10000 Rose7Day:i*10000", "FlagMarginTrading:b", "InformationLandminesTime:i"
        };

        public byte[] S5978(Req q)
        {
            var r = q.Body; int type = r.U8();
            if (type == 4)
            {
                bool had; lock (q.Conn.Subs) had = q.Conn.Subs.Remove(q.Rid);
                q.Note = "unsubscribe" + (had ? "" : " (none)"); return null;
            }
            var sub = new Sub { Rid = q.Rid, FirstAttn = r.I32(), Attn = r.I32(), Codes = r.StrArr() };
            lock (q.Conn.Subs) q.Conn.Subs[q.Rid] = sub;
            q.Note = $"subscribe {string.Join(",", sub.Codes)} attn={sub.FirstAttn:X8}/{sub.Attn:X8}";
            server.Push(q.Conn, sub);
            return null;
        }

        public byte[] S5939(Req q)
        {
            var s = Need(q, q.Body.Str()); if (s == null) return new byte[0];
            return new W().Rec("StockLabel:t StockName:t StockType:b PriceDigit:b VolUnit:h LastClosePrice:i*d AdvStopPrice:i*d DecStopPrice:i*d FloatIssued:m TotalIssued:m FlagMarginTrading:b TradeVolUnit:i ZQKZFL:b ZQBJ:h AHPremiumRate:i AHStockLabel:t DealerNumber:h TransferMethod:b ZQKZBJ:l DelayMinutes:h Nationality:t Currency:t TradingStatus:b",
                f => f == "Nationality" ? "CN" : f == "Currency" ? "CNY" : f == "TradingStatus" ? (object)(Suspended(s) ? 2 : 1) : M.Getter(s)(f), s.Digit).ToArray();
        }

        /// <summary>2681: a relabelled code gives its new code and that code's listing date (data "renamed");
        /// a current code gives "" and its own listing date (0 if unknown).</summary>
        public byte[] S2681(Req q)
        {
            string code = q.Body.Str(); var renamed = M.Data["renamed"]?[code]; var s = M.Find(code);
            q.Note = code + (renamed != null ? " -> " + renamed[0] : s == null ? " unknown" : " current");
            if (renamed != null) return new W().Str((string)renamed[0]).I32((int)renamed[1]).ToArray();
            return s == null ? new byte[0] : new W().Str("").I32((int?)s.J["fin"]?["ListingDate"] ?? 0).ToArray();
        }

        // ---- ticks and minute trends -----------------------------------------------------------
        public byte[] S2970(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); int start = r.I32(), count = r.I16();
            if (s == null) return new byte[0];
            var d = M.Path(s, 0); int idx = M.NowIdx; bool pos = HasPosition(s);
            var ticks = Enumerable.Range(1, Math.Max(0, idx)).ToList();
            if (start < 0) start = Math.Max(0, ticks.Count - (count <= 0 ? ticks.Count : count));
            var page = Page(ticks, start, count);
            var w = new W().U8(pos ? 1 : 0).I32(start).I16(page.Count);
            foreach (int i in page)
            {
                int price = (int)Math.Round(d[0][i] * Math.Pow(10, s.Digit));
                if (d[0][i] >= d[0][i - 1]) price |= int.MinValue;
                w.I32(Market.HHmm(i) * 100 + Market.Hash(s.Code + i) % 60).I32(price).I32((int)d[1][i]);
                if (pos) w.I32((int)s.N("oi"));
            }
            q.Note += $" start={start} -> {page.Count}/{ticks.Count} ticks";
            return w.ToArray();
        }

        /// <summary>2942/5942: minute trend of today from StartRow; request TrendTime 0 = 1-minute, 1 = 5-minute points; row time hhmmss.</summary>
        byte[] Trend(Req q, bool withDate)
        {
            var r = q.Body; var s = Need(q, r.Str()); int start = Math.Max((short)0, r.I16()); int step = r.U8() == 1 ? 5 : 1;
            if (s == null) return new byte[0];
            var d = M.Path(s, 0); int last = M.NowIdx; bool pos = HasPosition(s);
            var pts = Enumerable.Range(0, last / step + 1).Select(k => k * step).ToList();
            var w = new W().U8(pos ? 1 : 0).U8(Reminders(s).Count()).U8((int)s.N("stars")).I16(start);
            if (withDate) w.I32(Market.Ymd(M.Today));
            var page = Page(pts, start, 0); w.I16(page.Count);
            foreach (int i in page)
            {
                double v = 0, cv = 0, ca = 0;
                for (int j = 0; j <= i; j++) { cv += d[1][j]; ca += d[1][j] * d[0][j]; if (j > i - step) v += d[1][j]; }
                var row = MinuteRow(s, d, i, cv, ca);
                w.Rec("TrendTime:i NewPrice:i*d Volume:m AveragePrice:i*d" + (pos ? " Position:i" : ""), f => f == "Volume" ? v : row(f), s.Digit);
            }
            q.Note += $" step={step} from {start} -> {page.Count} points";
            return w.ToArray();
        }

        public byte[] S2942(Req q) => Trend(q, false);
        public byte[] S5942(Req q) => Trend(q, true);

        public byte[] S3370(Req q)
        {
            var r = q.Body; int n = r.I16(); var w = new W().I16(n); var notes = new List<string>();
            for (int j = 0; j < n; j++)
            {
                string code = r.Str(); int start = Math.Max((short)0, r.I16()); var s = M.Find(code);
                int total = s == null ? 0 : M.NowIdx + 1, cnt = Math.Max(0, total - start);
                w.Str(code).I16(total).I16(start).I16(cnt).I16(0);
                var d = s == null ? null : M.Path(s, 0);
                for (int i = start; i < total; i++) w.I32((long)Math.Round(d[0][i] * Math.Pow(10, s.Digit)));
                notes.Add($"{code}:{start}+{cnt}");
            }
            q.Note = string.Join(" ", notes);
            return w.ToArray();
        }

        /// <summary>2965: per minute from startRow, advancers minus decliners among the index constituents.</summary>
        public byte[] S2965(Req q)
        {
            var s = Need(q, q.Body.Str()); int start = Math.Max((short)0, q.Body.I16());
            var cons = s == null ? new List<Sec>() : M.Constituents(s).ToList();
            var w = new W(); int last = cons.Count == 0 ? -1 : M.NowIdx; int n = Math.Max(0, last - start + 1); w.I16(n);
            for (int i = start; i <= last; i++)
                w.U8((sbyte)cons.Sum(c => Math.Sign(M.Path(c, 0)[0][i] - M.Closes(c)[1])));
            q.Note += $" {cons.Count} constituents -> {n} points";
            return w.ToArray();
        }

        public byte[] S2969(Req q)
        {
            var s = Need(q, q.Body.Str());
            var blocks = (M.Data["blocks"] as JArray ?? new JArray()).Where(b => s != null && b["stocks"].Any(x => (string)x == s.Code)).ToList();
            var w = new W().I16(blocks.Count);
            foreach (var b in blocks)
            {
                var rose = b["stocks"].Select(x => M.Find((string)x)).Where(x => x != null).Select(x => { var xq = M.Q(x); return (xq.Price - xq.Last) / xq.Last; }).DefaultIfEmpty(0).Average();
                w.Str((string)b["code"]).Str((string)b["name"]).U8(2).I32((long)Math.Round(1000 * (1 + rose) * 100)).I32((long)Math.Round(rose * 10000)).I16((int)b["id"]);
            }
            q.Note += $" -> {blocks.Count} blocks";
            return w.ToArray();
        }

        static readonly string[] Fin2974 =
        {
            "IssueDate ReportDate ListingDate",
            "EarningsPerShare NetAssetValuePerShare ROE OperatingCashPerShare ReserveFundPerShare UDPPS EquityRatio NetProfitYoY MainRevenueYoY GrossMargin Adjepa",
            "TotalAssets LiquidAssets FixedAssets IntangibleAssets LiquidLiabilities LongtermLiabilities TotalLiabilities Equity CapitalReserve OperatingCashFlow InvestmentCashFlow FinancingCashFlow IncreaseCash SalesRevenue CoreProfit OperatingProfit InvestmentIncome NonOperatingIncome TotalProfit NetProfit UndistributedProfit",
            "TotalIssued TotalUnlimitedIssued IssuedA IssuedB OverseasListedIssued OtherIssued TotalLimitedIssued NationalShareholding StateownLegalpersonShareholding DomesticLegalpersonShareholding DomesticNaturalpersonShareholding OtherSponsorsIssued CorporateIssued OverseasLegalPersonsShareholding OverseasNaturalPersonsShareholding PreferredIssued"
        };

        /// <summary>2974: 51 i32: dates, per-share values x10000, amounts (10 000 yuan) as SMWORD x10, shares in 10 000.</summary>
        public byte[] S2974(Req q)
        {
            var s = Need(q, q.Body.Str()); if (s == null || !(s.J["fin"] is JObject fin)) return new byte[0];
            string[] sfx = { ":i", ":i*10000", ":M*10", ":i" };
            var desc = string.Join(" ", Fin2974.SelectMany((g, k) => g.Split(' ').Select(n => n + sfx[k])));
            return new W().Rec(desc, f => fin[f] != null ? (object)(double)fin[f]
                : f == "TotalIssued" || f == "TotalUnlimitedIssued" ? s.N("total") / 1e4 : f == "IssuedA" ? s.N("float") / 1e4
                : f == "EarningsPerShare" ? s.N("eps") : f == "NetAssetValuePerShare" ? s.N("bps") : (object)0, 0).ToArray();
        }

        /// <summary>5968: keyword over code, name and spell; market "SH"/"SZ" or empty for all; Sign &gt; 0 caps the count.</summary>
        public byte[] S5968(Req q)
        {
            var r = q.Body; string key = r.Str().Trim(); int sign = r.I16(); string market = r.Str();
            var hits = M.All.Where(s => key.Length > 0 && (s.Code.IndexOf(key, StringComparison.OrdinalIgnoreCase) >= 0
                    || s.Name.Contains(key) || s.Spell.StartsWith(key, StringComparison.OrdinalIgnoreCase))
                    && (string.IsNullOrEmpty(market) || s.Code.StartsWith(market, StringComparison.OrdinalIgnoreCase)))
                .OrderBy(s => s.Code.Substring(2).StartsWith(key) || s.Spell.StartsWith(key, StringComparison.OrdinalIgnoreCase) ? 0 : 1).ThenBy(s => s.Code)
                .Take(sign > 0 ? sign : 50).ToList();
            var w = new W().I16(hits.Count);
            foreach (var s in hits) w.Rec("StockLabel:t StockName:t StockType:b PriceDigit:b NewPrice:i*d RoseRateToday:i*10000", M.Getter(s), s.Digit);
            q.Note = $"'{key}' market='{market}' -> {hits.Count}";
            return w.ToArray();
        }
    }
}
