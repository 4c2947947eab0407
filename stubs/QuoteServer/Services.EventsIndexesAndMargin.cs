// Stand-in for the quote server: short-line events (3205), suspension (3344), index lists (3379), index
// constituents (5408), margin and capital flow series (3382, 3016, 3366), index contribution (5929) and
// the event reminder JSON sub-message 106 (3017).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Services
    {
        /// <summary>Short-line events of today: 1 rapid rise, 2 rapid fall, 3 big buy, 4 big sell (time HHmm, quantity in lots).</summary>
        List<Tuple<Sec, int, int>> Events(IEnumerable<Sec> secs)
        {
            var l = new List<Tuple<Sec, int, int>>(); int last = M.NowIdx;
            foreach (var s in secs)
            {
                var d = M.Path(s, 0); double avg = s.N("vol", 1e6) / 241;
                for (int i = 1; i <= last; i++)
                {
                    double ch = d[0][i] / d[0][i - 1] - 1;
                    if (Math.Abs(ch) > 0.0025) l.Add(Tuple.Create(s, i, ch > 0 ? 1 : 2));
                    else if (d[1][i] > avg * 2.2) l.Add(Tuple.Create(s, i, ch >= 0 ? 3 : 4));
                }
            }
            return l.OrderBy(e => e.Item2).ThenBy(e => e.Item1.Code).ToList();
        }

        public byte[] S3205(Req q)
        {
            var r = q.Body; int type = r.U8(), loc = r.I32(), amount = r.I16(), mask = r.I32();
            var secs = type == 0 ? r.StrArr().Select(M.Find).Where(x => x != null) : M.All.Where(x => x.Type == 2);
            var ev = Events(secs).Where(e => mask == 0 || (mask >> (e.Item3 - 1) & 1) != 0).ToList();
            if (amount <= 0) amount = 20;
            if (loc < 0 || loc > ev.Count) loc = Math.Max(0, ev.Count - amount);
            var page = ev.Skip(loc).Take(amount).ToList();
            var w = new W().U8(type).I32(loc).I32(loc + Math.Max(0, page.Count - 1)).I16(page.Count);
            foreach (var e in page)
                w.Str(e.Item1.Code).Str(e.Item1.Name).U8(e.Item3).I16(Market.HHmm(e.Item2)).I32((long)(M.Path(e.Item1, 0)[1][e.Item2] / 100));
            q.Note = $"type={type} loc={loc} mask={mask:X} -> {page.Count}/{ev.Count} events";
            return w.ToArray();
        }

        public byte[] S3344(Req q)
        {
            var s = Need(q, q.Body.Str()); int mark = q.Body.I32() & 0x3F;
            if (s == null) return new byte[0];
            var susp = Suspended(s) ? (JObject)s.J["susp"] : null; var w = new W().I32(mark);
            if ((mark & 1) != 0) w.Str(s.Code);
            if ((mark & 2) != 0) w.U8(susp != null ? 2 : 1);
            if ((mark & 4) != 0) { w.U8(susp != null ? 1 : 0); if (susp != null) w.U32((int)susp["start"]).U32((int)susp["end"]); }
            if ((mark & 8) != 0) w.U8(susp != null ? 1 : 0);
            if ((mark & 16) != 0) w.U32(0).U32(0).I16(0);
            if ((mark & 32) != 0) w.Str(s.Name.StartsWith("ST") || s.Name.StartsWith("*ST") ? "ST" : "");
            q.Note += susp != null ? " suspended" : " trading";
            return w.ToArray();
        }

        /// <summary>Suspended when today lies within the security's "susp" start/end (yyyyMMdd).</summary>
        bool Suspended(Sec s) => s.J["susp"] is JObject o && (int)o["start"] <= Market.Ymd(M.Today) && Market.Ymd(M.Today) <= (int)o["end"];

        static readonly string[] IndexMarkets = { "SH", "SZ", "ZI", "GZ", "SW" };

        public byte[] S3379(Req q)
        {
            long attn = q.Body.I64() & 0x1F; var w = new W().I64(attn); var lists = M.Data["indexLists"] as JObject ?? new JObject();
            for (int b = 0; b < 5; b++)
            {
                if ((attn >> b & 1) == 0) continue;
                var l = lists[IndexMarkets[b]] as JArray ?? new JArray(); w.I16(l.Count);
                foreach (var e in l) w.I32((int)e[0]).Str((string)e[1]);
            }
            q.Note = $"attn={attn:X}";
            return w.ToArray();
        }

        static readonly string[] Bits5408 =
        {
            "LastClosePrice:i*d OpenPrice:i*d HighPrice:i*d LowPrice:i*d NewTickVol:m Volume:m Amount:M VolPercentage:h*100 TurnoverRate:h*10000 RaisingSpeed:h*10000 EntrustPercentage:h*10000",
            "PE:i*100 PB:i*100 FloatIssued:m TotalIssued:m",
            "DDXToDay:h*1000 DDYToDay:h*1000 DDZToDay:i*100 FundsFlowInToday:m FundsFlowOutToday:m DDX10DayContinuousRedDayCount:b",
            "ZQKZBJ:l", "ClosePrice7Day:i*d ClosePrice30Day:i*d ClosePrice90Day:i*d AnnualClosePrice:i*d"
        };

        /// <summary>5408: constituents of Code (or the indexes of list ListType), sorted and paged; rows carry no list count.</summary>
        public byte[] S5408(Req q)
        {
            var r = q.Body; int listType = r.I32(); long attn = r.I64() & 0xFFF; int start = r.I32(), count = r.I32(), sortId = r.U8(), sortType = r.U8(); string code = r.Str();
            var src = string.IsNullOrEmpty(code) ? M.All.Where(s => s.Type == 1 && (int)s.N("list") == listType) : M.Constituents(M.Find(code));
            SortIds.TryGetValue(sortId, out var field);
            var all = Sort(src, field, DirLsd(sortType)); var rows = Page(all, start, count);
            var w = new W().I32(1).I64(attn).I32(all.Count).I32(rows.Count);
            foreach (var s in rows)
            {
                w.Rec("StockLabel:t StockName:t VolUnit:h PriceDigit:b StockType:b NewPrice:i*d" + W.Masked(attn, Bits5408), M.Getter(s), s.Digit);
                var c = M.Closes(s); double sc = Math.Pow(10, s.Digit);
                if ((attn & 32) != 0)
                {
                    var years = Enumerable.Range(1, 3).Select(k => M.Today.Year - k).Where(y => M.Offset(new DateTime(y - 1, 12, 31)) < 800).ToList();
                    w.I16(years.Count);
                    foreach (var y in years) w.I32(y).I32((long)((c[Math.Max(1, M.Offset(new DateTime(y, 12, 31)))] / c[M.Offset(new DateTime(y - 1, 12, 31))] - 1) * 10000));
                }
                int[] spans = { 250, 750, 1250, 2500, 799 };
                for (int b = 0; b < 5; b++)
                {
                    if ((attn >> (6 + b) & 1) == 0) continue;
                    int n = spans[b];
                    if (n >= 800) { w.U8(0); continue; }
                    var ret = Enumerable.Range(1, n - 1).Select(k => c[k] / c[k + 1] - 1).ToList();
                    double mean = ret.Average(), sd = Math.Sqrt(ret.Select(x => (x - mean) * (x - mean)).Average());
                    w.U8(1).I32((long)(mean / sd * Math.Sqrt(250) * 100)).I32((long)(sd * Math.Sqrt(250) * 10000)).I32((long)((c[1] / c[n] - 1) * 10000)).I32((long)(c[n] * sc));
                }
                if ((attn & 2048) != 0)
                {
                    double eps = s.N("eps", 1), bps = s.N("bps", 1), pe = c[1] / eps;
                    var pes = Enumerable.Range(1, 750).Select(k => c[k] / eps).ToList();
                    w.I32((long)(pe * 100)).I32((long)(pes.Average() * 100)).I32((long)(pes.Count(x => x < pe) * 10000.0 / pes.Count))
                     .I32(Enumerable.Range(1, 60).Count(k => c[k] < c[k + 1])).I32(Enumerable.Range(1, 60).Count(k => c[k] > c[k + 1]))
                     .I32(30).I32(30).I32((long)(c[1] / bps * 100)).I32((long)(pes.Average() * eps / bps * 100)).I32((long)(pes.Count(x => x < pe) * 10000.0 / pes.Count));
                }
            }
            q.Note = $"code='{code}' list={listType} attn={attn:X} -> {rows.Count}/{all.Count}";
            return w.ToArray();
        }

        /// <summary>Margin balance (yuan) k trading days ago: a seeded share of the float value.</summary>
        double Margin(Sec s, int k) => M.Closes(s)[k + 1] * s.N("float") * (0.02 + Market.Hash(s.Code + "mg" + Market.Ymd(M.Day(k))) % 100 / 20000.0);

        public byte[] S3382(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); r.U8(); var end = M.EndOf(r.I32()); int n = r.I16(); int flag = r.U8();
            if (s == null) return new byte[0];
            int k0 = M.Offset(end); n = Math.Max(1, Math.Min(n <= 0 ? 30 : n, 500));
            var w = new W().U8(flag).I16(n).I16(n);
            for (int k = k0 + n - 1; k >= k0; k--) w.I32(Market.Ymd(M.Day(k))).I64((long)Margin(s, k)).I64((long)(Margin(s, k) - Margin(s, k + 1)));
            if (flag != 0)
            {
                w.U32(Market.Ymd(M.Day(k0)));
                foreach (int days in new[] { 1, 3, 5, 20, 60 }) w.I64((long)(Margin(s, k0) - Margin(s, k0 + days)));
            }
            q.Note += $" -> {n} days";
            return w.ToArray();
        }

        public byte[] S3016(Req q)
        {
            var r = q.Body; int tag = r.U8(); var s = Need(q, r.Str()); var end = M.EndOf(r.I32()); int n = r.I16();
            if (s == null) return new byte[0];
            int k0 = M.Offset(end); n = Math.Max(1, Math.Min(n <= 0 ? 30 : n, 500));
            var w = new W().U8(tag).I16(n);
            for (int k = k0 + n - 1; k >= k0; k--)
            {
                double fin = Margin(s, k), loan = fin * 0.05;
                w.U32(Market.Ymd(M.Day(k))).I64((long)fin).I64((long)loan).I64((long)(fin - loan)).I64((long)(fin - Margin(s, k + 1)));
            }
            q.Note += $" -> {n} days";
            return w.ToArray();
        }

        /// <summary>3366: main capital net inflow; cycle 'm' gives today's minutes (HHmm), anything else days (yyyyMMdd).</summary>
        public byte[] S3366(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); var end = M.EndOf(r.I32()); int n = Math.Max(1, Math.Min((int)r.I16(), 500)); char cyc = (char)r.U8();
            if (s == null) return new byte[0];
            var w = new W();
            if (cyc == 'm')
            {
                var d = M.Path(s, 0); int last = M.NowIdx, from = Math.Max(0, last - n + 1); w.I16(last - from + 1);
                for (int i = from; i <= last; i++) w.I32(Market.HHmm(i)).I64((long)(d[1][i] * d[0][i] * (i > 0 && d[0][i] >= d[0][i - 1] ? 0.3 : -0.3)));
            }
            else
            {
                int k0 = M.Offset(end); w.I16(n);
                for (int k = k0 + n - 1; k >= k0; k--) { var c = M.Closes(s); w.I32(Market.Ymd(M.Day(k))).I64((long)((c[k] - c[k + 1]) * s.N("vol", 1e6) * 0.3)); }
            }
            q.Note += $" cycle={cyc} n={n}";
            return w.ToArray();
        }

        /// <summary>5929: constituent contributions to the index (points x100); MarketCode 2 = first SZ index, else first SH index;
        /// SortType 1 = risers first, 2 = fallers first (0 as 1).</summary>
        public byte[] S5929(Req q)
        {
            var r = q.Body; int mc = r.I16(), sortType = r.U8(), start = r.I16(), count = r.I16();
            var idx = M.All.FirstOrDefault(s => s.Type == 1 && s.Code.StartsWith(mc == 2 ? "SZ" : "SH"));
            if (idx == null) return new byte[0];
            var weights = (JObject)idx.J["cons"]; double level = M.Q(idx).Last;
            var rows = M.Constituents(idx).Select(c => { var x = M.Q(c); double rose = (x.Price - x.Last) / x.Last; return new { c, rose, pts = level * (double)weights[c.Code] * rose }; })
                .OrderBy(z => sortType == 2 ? z.pts : -z.pts).ToList();
            var page = Page(rows, start, count); var w = new W().I16(rows.Count).I16(page.Count);
            foreach (var z in page) w.Str(z.c.Code).Str(z.c.Name).I32((long)Math.Round(z.pts * 100)).I16((long)Math.Round(z.rose * 10000));
            q.Note = $"{idx.Code} -> {page.Count}/{rows.Count}";
            return w.ToArray();
        }

        IEnumerable<JToken> Reminders(Sec s) => (M.News["events"] as JArray ?? new JArray()).Where(e => (string)e["StkCode"] == s.Code);

        /// <summary>Sub-message request: u8 type, SubTypeId i16, SubAttrs i16, JSON str.</summary>
        static JObject SubMsg(Req q, out short subType)
        {
            q.Body.U8(); subType = q.Body.I16(); q.Body.I16();
            try { return JObject.Parse(q.Body.Str()); } catch { return new JObject(); }
        }

        static byte[] SubReply(short subType, object json) => new W().U8(1).I16(subType).I16(0).Str(JsonConvert.SerializeObject(json)).ToArray();

        public byte[] S3017(Req q)
        {
            var j = SubMsg(q, out var sub); string code = (string)j["StkCode"] ?? "";
            var s = M.Find(code);
            var datas = s == null ? new JArray() : new JArray(Reminders(s).Select(e => { var o = (JObject)e.DeepClone(); o.Remove("StkCode"); return o; }));
            q.Note = $"sub {sub} {code} -> {datas.Count} events";
            return SubReply(sub, new JObject { ["StkCode"] = code, ["AdTips"] = "", ["AdTipsIOS"] = "", ["Datas"] = datas });
        }
    }
}
