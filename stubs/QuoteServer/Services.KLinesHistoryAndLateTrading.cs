// Stand-in for the quote server: K-lines (5944, multi-part), ex-rights (2958, 2966), history minutes (5985),
// name list (5000, multi-part), call auction (3320), fund flow and big orders (2930, 2931), after-hours
// trading of STAR/ChiNext (3301-3305, 3311-3315), up/down counts (2206) and the code table (2956).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Services
    {
        const short MorePartsFollow = 0x1000;

        /// <summary>5944: K-lines in parts of 150 bars; day-based bars dated yyyyMMdd, minute bars bit-packed.</summary>
        public byte[] S5944(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); int kt = r.U8(), end = r.I32(), count = r.I16(); r.U8();
            var bars = s == null ? new List<Bar>() : M.Bars(s, kt, M.EndOf(end), count);
            bool pos = s != null && HasPosition(s), dayBased = kt >= 6 && kt <= 10;
            int parts = Math.Max(1, (bars.Count + 149) / 150);
            for (int p = 0; p < parts; p++)
            {
                var chunk = bars.Skip(p * 150).Take(150).ToList();
                var w = new W().U8(pos ? 1 : 0).I16(p).I16(bars.Count).I16(chunk.Count);
                foreach (var b in chunk)
                {
                    double sc = Math.Pow(10, s.Digit);
                    w.I32(dayBased ? Market.Ymd(b.T) : Market.Packed(b.T)).I32((long)Math.Round(b.O * sc)).I32((long)Math.Round(b.H * sc))
                     .I32((long)Math.Round(b.L * sc)).I32((long)Math.Round(b.C * sc)).U32(W.Mword(b.V)).U32(W.Mword(b.A));
                    if (pos) w.I32((int)s.N("oi"));
                }
                q.Conn.Send(q.Sid, q.Rid, p < parts - 1 ? MorePartsFollow : (short)0, w.ToArray());
            }
            q.Note += $" type={kt} end={end} n={count} -> {bars.Count} bars in {parts} parts";
            return null;
        }

        IEnumerable<JToken> Xr(Sec s) => (s?.J["xr"] as JArray ?? new JArray()).OrderBy(x => (int)x["d"]);

        /// <summary>2958: forward-adjust factors per ex-date, price' = price*Multiplier + Addend (both x10000).</summary>
        public byte[] S2958(Req q)
        {
            var s = Need(q, q.Body.Str()); int flag = q.Body.U8(); var xr = Xr(s).ToList(); var w = new W().I16(xr.Count);
            foreach (var x in xr)
            {
                double bonus = (double?)x["send"] + (double?)x["with"] ?? 0, div = (double?)x["div"] ?? 0;
                double mul = 1 / (1 + bonus), add = -div / (1 + bonus);
                if (flag == 1) { mul = 1 + bonus; add = div; }   // backward adjust: the inverse step
                w.I32((int)x["d"]).I32((long)Math.Round(mul * 10000)).I32((long)Math.Round(add * 10000));
            }
            q.Note += $" flag={flag} -> {xr.Count}";
            return w.ToArray();
        }

        public byte[] S2966(Req q)
        {
            var s = Need(q, q.Body.Str()); var xr = Xr(s).ToList(); var w = new W().I16(xr.Count);
            foreach (var x in xr) w.Rec("d:i send:i*10000 with:i*10000 shares:i*10000 div:i*10000", f => (double?)x[f] ?? 0, 0);
            q.Note += $" -> {xr.Count}";
            return w.ToArray();
        }

        /// <summary>5985: one day of minutes (today or the optional yyyyMMdd), from DataLocation, DataNumb points (0 = all).</summary>
        public byte[] S5985(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); r.U8(); r.U8(); int mask = r.U8() & 0x0E; int loc = Math.Max((short)0, r.I16()), num = r.I16();
            var day = r.Left >= 4 ? Market.FromYmd(r.I32()) : M.Today;
            if (s == null || day == DateTime.MaxValue || day > M.Today) return new byte[0];
            int k = M.Offset(day); day = M.Day(k);
            var d = M.Path(s, k); int last = k == 0 ? M.NowIdx : 240;
            int to = num > 0 ? Math.Min(last, loc + num - 1) : last;
            string desc = "DateTime:i NewPrice:i*d" + W.Masked(mask, new[] { null, "Amount:m", "AveragePrice:i*d", "Inventory:i" });
            var w = new W().U8(1).U8(mask).I16(loc).I16(Math.Max(0, to - loc + 1));
            double cv = 0, ca = 0;
            for (int i = 0; i <= to; i++) { cv += d[1][i]; ca += d[1][i] * d[0][i]; if (i >= loc) w.Rec(desc, MinuteRow(s, d, i, cv, ca), s.Digit); }
            w.I32(Market.Ymd(day)).I32((long)Math.Round(M.Closes(s)[k + 1] * Math.Pow(10, s.Digit))).U8(k > 0 || M.NowIdx == 240 ? 2 : M.NowIdx == 120 && M.Now.Hour < 13 && M.Now.Hour >= 11 ? 1 : 0);   // 0 trading, 1 break, 2 closed
            q.Note += $" {Market.Ymd(day)} mask={mask} from {loc} -> {Math.Max(0, to - loc + 1)}";
            return w.ToArray();
        }

        /// <summary>5000: stock labels of a scope or block, sorted and paged, in parts of 4 labels.</summary>
        public byte[] S5000(Req q)
        {
            var r = q.Body; int scope = (ushort)r.I16(); int sortId = r.U8(), sortType = r.U8(), start = r.I16(), count = r.I16(); string block = r.Str();
            ListSortIds.TryGetValue(sortId, out var field);
            var all = Sort(string.IsNullOrEmpty(block) ? Scope(scope) : M.BlockMembers(block), field, Dir3(sortType));
            var rows = Page(all, start, count);
            int parts = Math.Max(1, (rows.Count + 3) / 4);
            for (int p = 0; p < parts; p++)
            {
                var chunk = rows.Skip(p * 4).Take(4).ToList();
                var w = new W().I16(scope).I16(all.Count).I16(p).I16(chunk.Count);
                foreach (var s in chunk) w.Str(s.Code);
                q.Conn.Send(q.Sid, q.Rid, p < parts - 1 ? MorePartsFollow : (short)0, w.ToArray());
            }
            q.Note = $"scope={scope} block='{block}' sort={sortId}/{sortType} -> {rows.Count}/{all.Count} labels in {parts} parts";
            return null;
        }

        /// <summary>3320: call auction 09:15-09:25, one point a minute converging on the open; bit31 of the price = sell side.</summary>
        public byte[] S3320(Req q)
        {
            var s = Need(q, q.Body.Str()); int pos = Math.Max((short)0, q.Body.I16());
            if (s == null) return new byte[0];
            var day = M.Today; var pts = new List<int>();
            for (int i = 0; i <= 10; i++) if (M.Now.Date > day || day.AddMinutes(555 + i) <= M.Now) pts.Add(i);
            var page = pts.Skip(pos).ToList(); double open = M.Path(s, 0)[0][0], last = M.Closes(s)[1];
            var w = new W().U8(pts.Count == 11 ? 1 : 0).I16(pos + page.Count).I16(page.Count);
            foreach (int i in page)
            {
                double px = last + (open - last) * (i + 1) / 11.0 + (i < 10 ? (Market.Hash(s.Code + i) % 7 - 3) * Math.Pow(10, -s.Digit) : 0);
                int raw = (int)Math.Round(px * Math.Pow(10, s.Digit)); if (Market.Hash(s.Code + "bs" + i) % 2 == 1) raw |= int.MinValue;
                long ts = (long)(day.AddMinutes(555 + i).ToUniversalTime() - new DateTime(1970, 1, 1)).TotalSeconds;
                w.I32(ts).I32(raw).U32(W.Mword(s.N("vol", 1e6) * 0.002 * (i + 1))).U32(W.Mword(s.N("vol", 1e6) * 0.0005 * (11 - i)));
            }
            q.Note += $" from {pos} -> {page.Count}";
            return w.ToArray();
        }

        /// <summary>2930: fund flow split of today's amount by order size (parser order, raw ints).</summary>
        public byte[] S2930(Req q)
        {
            var s = Need(q, q.Body.Str()); if (s == null) return new byte[0];
            var x = M.Q(s); double a = x.Amt / 1e4; int h = s.Seed;
            double[] f = { 0.12 + h % 7 / 100.0, 0.1 + h % 5 / 100.0, 0.2, 0.19, 0.25, 0.26, 0.18, 0.2 };
            double buyBig = (f[0] + f[2]) * a, sellBig = (f[1] + f[3]) * a;
            return new W().I32((long)(a * 0.49)).I32((long)(x.Avg * 100)).I32((long)(a * 0.51)).I32((long)(x.Avg * 100))
                .I16((long)((buyBig - sellBig) / Math.Max(1, a) * 1000)).I32((long)(buyBig - sellBig))
                .I32((long)(f[0] * a)).I32((long)(f[1] * a)).I32((long)(f[2] * a)).I32((long)(f[3] * a))
                .I32((long)(f[4] * a)).I32((long)(f[5] * a)).I32((long)(f[6] * a)).I32((long)(f[7] * a)).ToArray();
        }

        /// <summary>2931: big-order ratios (x10000) and the big order at StartRow (one record; Quantity i32 in lots).</summary>
        public byte[] S2931(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); int start = Math.Max((short)0, r.I16()); r.I16();
            if (s == null) return new byte[0];
            var d = M.Path(s, 0); int last = M.NowIdx;
            var big = Enumerable.Range(1, Math.Max(0, last)).Where(i => d[1][i] > s.N("vol", 1e6) / 241 * 1.3).ToList();
            double share = big.Count / (double)Math.Max(1, last);
            var w = new W();
            foreach (var v in new[] { share, share * 0.6, share * 0.2, 0.3, share * 0.5, share * 0.4 }) w.I16((long)(v * 10000));
            w.I16(big.Count(i => d[0][i] >= d[0][i - 1])).I16(big.Count(i => d[0][i] < d[0][i - 1])).I16(1).I16(big.Count).I16(start);
            int rec = start < big.Count ? 1 : 0; w.I16(rec);
            if (rec == 1) { int i = big[start]; w.U8(d[0][i] >= d[0][i - 1] ? 'B' : 'S').I16(Market.HHmm(i)).I32((long)(d[1][i] / 100)); }
            q.Note += $" {big.Count} big orders";
            return w.ToArray();
        }

        // ---- after-hours fixed-price trading of STAR (SH688) and ChiNext (SZ300) -------------------------
        List<int> AfterHours(Sec s) =>
            s == null || !s.Star ? new List<int>() : Enumerable.Range(0, 26).Where(i => M.Now.Date > M.Today || M.Today.AddMinutes(905 + i) <= M.Now).Where(i => Market.Hash(s.Code + "ah" + i) % 3 == 0).ToList();

        byte[] LateTrades(Req q)
        {
            var s = Need(q, q.Body.Str()); int pos = Math.Max((short)0, q.Body.I16());
            var t = AfterHours(s).Skip(pos).ToList(); var w = new W().I16(pos + t.Count).I16(t.Count);
            foreach (int i in t) w.I16(1505 + i).I32((long)Math.Round(M.Q(s).Price * Math.Pow(10, s.Digit))).U32(W.Mword(100 * (Market.Hash(s.Code + i) % 50 + 1)));
            q.Note += $" from {pos} -> {t.Count}";
            return w.ToArray();
        }

        byte[] LateBook(Req q)
        {
            var s = Need(q, q.Body.Str()); var t = AfterHours(s); var w = new W().I16(t.Count);
            if (s == null || !s.Star) { q.Note += " no after-hours trading"; return w.U8(0).ToArray(); }
            double px = M.Q(s).Price, sc = Math.Pow(10, s.Digit), vol = t.Sum(i => 100.0 * (Market.Hash(s.Code + i) % 50 + 1));
            int now = M.Now.Date == M.Today ? M.Now.Hour * 60 + M.Now.Minute : 24 * 60;
            w.U8(now < 905 ? 'N' : now <= 930 ? 'T' : 'E');   // not started / trading / ended
            w.I32((long)(px * sc)).U32(W.Mword(vol)).U32(W.Mword(vol * px)).I32((long)(px * sc)).I32(300).I32((long)(px * sc)).I32(500)
             .I32(t.Count).I32(1).U32(W.Mword(100)).I32(0).U32(0);
            return w.ToArray();
        }

        byte[] LateDaily(Req q)
        {
            var r = q.Body; var s = Need(q, r.Str()); r.U8(); var end = M.EndOf(r.I32()); int n = r.I16(); r.U8();
            var w = new W(); if (s == null || !s.Star) return w.I16(0).ToArray();
            int k0 = M.Offset(end); n = Math.Max(1, Math.Min(n <= 0 ? 20 : n, 250)); w.I16(n);
            for (int k = k0 + n - 1; k >= k0; k--)
            {
                double v = 100 * (Market.Hash(s.Code + Market.Ymd(M.Day(k))) % 500 + 10);
                w.I32(Market.Ymd(M.Day(k))).U32(W.Mword(v)).U32(W.Mword(v * M.Closes(s)[k]));
            }
            q.Note += $" -> {n} days";
            return w.ToArray();
        }

        /// <summary>3304/3314: share capital as floats and day counts computed from the daily history.</summary>
        byte[] DiskFinancial(Req q)
        {
            var s = Need(q, q.Body.Str()); if (s == null) return new byte[0];
            var c = M.Closes(s); Func<int, int> up = n => Enumerable.Range(1, n).Count(k => c[k] > c[k + 1]);
            return new W().F32(s.N("total") / 1e4).F32(s.N("float") / 1e4).F32(s.N("float") / 1e4).I16(s.Star ? 1 : 0)
                .I16(up(5)).I16(30 - up(30)).U32(W.Mword(M.Q(s).Vol)).U32((long)s.N("holders")).U32(up(30) * 100).U32(up(60) * 100)
                .U32((30 - up(30)) * 100).U32((60 - up(60)) * 100).ToArray();
        }

        byte[] Queue(Req q)
        {
            var s = Need(q, q.Body.Str()); if (s == null) return new byte[0];
            var w = new W().U8('1').U8(1).I16(10);
            for (int i = 0; i < 10; i++) w.I32(100 * (Market.Hash(s.Code + "q" + i + M.NowIdx) % 90 + 1));
            return w.ToArray();
        }

        public byte[] S3301(Req q) => LateTrades(q);
        public byte[] S3311(Req q) => LateTrades(q);
        public byte[] S3302(Req q) => LateBook(q);
        public byte[] S3312(Req q) => LateBook(q);
        public byte[] S3303(Req q) => LateDaily(q);
        public byte[] S3313(Req q) => LateDaily(q);
        public byte[] S3304(Req q) => DiskFinancial(q);
        public byte[] S3314(Req q) => DiskFinancial(q);
        public byte[] S3305(Req q) => Queue(q);
        public byte[] S3315(Req q) => Queue(q);

        /// <summary>2206: up/flat/down counts, mean and weighted mean price (x100) and market values (10 000 yuan) of the constituents.</summary>
        public byte[] S2206(Req q)
        {
            var s = Need(q, q.Body.Str()); var cons = M.Constituents(s).Select(c => new { c, x = M.Q(c) }).ToList();
            if (cons.Count == 0) return new byte[0];
            double cap = cons.Sum(z => z.x.Price * z.c.N("float"));
            return new W().I16(cons.Count(z => z.x.Price > z.x.Last)).I16(cons.Count(z => z.x.Price == z.x.Last)).I16(cons.Count(z => z.x.Price < z.x.Last))
                .I32((long)(cons.Average(z => z.x.Price) * 100)).I32((long)(cap / Math.Max(1, cons.Sum(z => z.c.N("float"))) * 100))
                .I32((long)(cap / 1e8)).I32((long)(cons.Sum(z => z.x.Price * z.c.N("total")) / 1e8)).ToArray();
        }

        /// <summary>2956: code table of one market ("SH"/"SZ" as two ASCII bytes); unchanged crc gives no entries.
        /// The client stops reading 200 bytes before the end, so 200 bytes of padding follow.</summary>
        public byte[] S2956(Req q)
        {
            short mc = q.Body.I16(); int crc = q.Body.I32();
            string market = Encoding.ASCII.GetString(BitConverter.GetBytes(mc)).TrimEnd('\0');
            var list = M.All.Where(s => s.Code.StartsWith(market, StringComparison.OrdinalIgnoreCase)).ToList();
            var e = new W(); foreach (var s in list) e.Str(s.Code).Str(s.Name).Str(s.Spell);
            var entries = e.ToArray(); int c = W.Crc32(entries); bool same = c == crc;
            var w = new W().I16(0).I32(entries.Length).I32(c).I16(same ? 0 : list.Count);
            if (!same) w.Raw(entries);
            q.Note = $"market={market} -> {(same ? "unchanged" : list.Count + " codes")}";
            return w.Raw(new byte[200]).ToArray();
        }
    }
}
