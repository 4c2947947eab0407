// Stand-in for the quote server: the market model behind every answer. Securities come from
// data/market.json; intraday paths, daily history and option prices are generated from a seed per
// security and trading day, so every service computes its reply from the same numbers.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed class Sec
    {
        public string Code, Name, Spell;
        public int Type, Digit, Seed;
        public double Last;
        public JObject J;
        public double N(string k, double d = 0) { var t = J[k]; return t == null || t.Type == JTokenType.Null ? d : (double)t; }
        public string S(string k) => (string)J[k] ?? "";
        public IEnumerable<string> List(string k) => J[k] is JArray a ? a.Select(x => (string)x) : Enumerable.Empty<string>();
        public bool Star => Code.StartsWith("SH688") || Code.StartsWith("SZ300");
    }

    public sealed class Bar { public DateTime T; public double O, H, L, C, V, A; }

    public sealed class Snap { public double Last, Open, High, Low, Price, Vol, Amt, Avg, Tick; public int Idx; }

    public sealed partial class Market
    {
        public readonly List<Sec> All = new List<Sec>();
        public readonly Dictionary<string, Sec> ByCode = new Dictionary<string, Sec>(StringComparer.OrdinalIgnoreCase);
        public JObject Data, Settings, News;
        public readonly string Dir;
        public Func<DateTime> Clock = () => DateTime.Now;
        const int Pts = 241;
        readonly Dictionary<string, double[][]> dayCache = new Dictionary<string, double[][]>();
        readonly Dictionary<string, double[]> closeCache = new Dictionary<string, double[]>();

        public Market(string dir)
        {
            Dir = dir;
            Data = JObject.Parse(File.ReadAllText(System.IO.Path.Combine(dir, "market.json")));
            Settings = JObject.Parse(File.ReadAllText(System.IO.Path.Combine(dir, "settings.json")));
            News = JObject.Parse(File.ReadAllText(System.IO.Path.Combine(dir, "news.json")));
            foreach (JObject o in Data["sec"]) Add(o);
            BuildOptions();
        }

        Sec Add(JObject o)
        {
            var s = new Sec
            {
                Code = (string)o["code"], Name = (string)o["name"], Spell = (string)o["spell"] ?? "",
                Type = (int)o["type"], Digit = (int?)o["digit"] ?? 2, Last = (double)o["last"], J = o
            };
            s.Seed = Hash(s.Code);
            All.Add(s); ByCode[s.Code] = s;
            return s;
        }

        public Sec Find(string code) => code != null && ByCode.TryGetValue(code, out var s) ? s : null;

        public static int Hash(string s) { unchecked { int h = (int)2166136261; foreach (char c in s) h = (h ^ c) * 16777619; return h & 0x7FFFFFFF; } }

        // ---- calendar -------------------------------------------------------------------------
        public DateTime Now => Clock();
        public static bool TradingDay(DateTime d) => d.DayOfWeek != DayOfWeek.Saturday && d.DayOfWeek != DayOfWeek.Sunday;
        public DateTime Today { get { var d = Now.Date; while (!TradingDay(d)) d = d.AddDays(-1); return d; } }
        /// <summary>Trading day k days before today (k = 0 is today).</summary>
        public DateTime Day(int k) { var d = Today; while (k > 0) { d = d.AddDays(-1); if (TradingDay(d)) k--; } return d; }
        public int Offset(DateTime d)
        {
            d = d.Date; var t = Today; if (d >= t) return 0;
            int k = 0; var x = t; while (x > d && k < 5000) { x = x.AddDays(-1); if (TradingDay(x)) k++; }
            return k;
        }
        /// <summary>Index into today's 241-point session (0 = 09:30, 120 = 11:30/13:00, 240 = 15:00).</summary>
        public int NowIdx
        {
            get
            {
                if (Now.Date != Today) return 240;
                int t = Now.Hour * 60 + Now.Minute;
                if (t < 570) return 0; if (t <= 690) return t - 570; if (t < 780) return 120; if (t <= 900) return 120 + t - 780; return 240;
            }
        }
        public static int IdxMinute(int i) => i <= 120 ? 570 + i : 780 + i - 120;
        public static int HHmm(int i) { int m = IdxMinute(i); return m / 60 * 100 + m % 60; }
        public static DateTime IdxTime(DateTime day, int i) => day.AddMinutes(IdxMinute(i));
        public static int Ymd(DateTime d) => d.Year * 10000 + d.Month * 100 + d.Day;
        public static DateTime FromYmd(int v) { try { return new DateTime(v / 10000, v / 100 % 100, v % 100); } catch { return DateTime.MaxValue; } }
        public static int Packed(DateTime d) => (d.Year << 20) | (d.Month << 16) | (d.Day << 11) | (d.Hour << 6) | d.Minute;
        /// <summary>End date of a K-line style request: 0 = now, yyyyMMdd, or the packed year/month/day/hour/minute form.</summary>
        public DateTime EndOf(int v)
        {
            if (v == 0) return Now;
            if (v > 99991231 || v < 0)
            {
                uint u = unchecked((uint)v);
                try { return new DateTime((int)(u >> 20), (int)(u >> 16 & 15), (int)(u >> 11 & 31), (int)(u >> 6 & 31), (int)(u & 63), 0); } catch { return Now; }
            }
            var d = FromYmd(v); return d == DateTime.MaxValue ? Now : d.AddHours(23);
        }

        // ---- generated prices ------------------------------------------------------------------
        static double Gauss(Random r) => Math.Sqrt(-2 * Math.Log(1 - r.NextDouble())) * Math.Cos(2 * Math.PI * r.NextDouble());
        double DayVol(Sec s) => s.N("dayvol", s.Type == 1 ? 0.01 : s.Type == 3 ? 0.001 : 0.02);

        /// <summary>Daily closes: [1] = yesterday (the "last" in the data file), [k] = k trading days ago.</summary>
        public double[] Closes(Sec s)
        {
            lock (closeCache)
            {
                if (closeCache.TryGetValue(s.Code, out var c)) return c;
                if (s.Type == 8) { c = OptionCloses(s); closeCache[s.Code] = c; return c; }
                c = new double[801]; var r = new Random(s.Seed); c[1] = s.Last;
                c[0] = s.Last * (1 + Gauss(r) * DayVol(s));
                for (int k = 2; k < c.Length; k++) c[k] = Math.Max(0.01, c[k - 1] / (1 + Gauss(r) * DayVol(s)));
                closeCache[s.Code] = c; return c;
            }
        }

        /// <summary>Minute prices and volumes of the session k trading days ago (241 points).</summary>
        public double[][] Path(Sec s, int k)
        {
            k = Math.Max(0, Math.Min(799, k));
            string key = s.Code + "|" + Ymd(Day(k));
            lock (dayCache)
                if (dayCache.TryGetValue(key, out var hit)) return hit;
            var cl = Closes(s);
            double prev = cl[k + 1], close = cl[k];
            var r = new Random(s.Seed ^ Ymd(Day(k)));
            var p = new double[Pts]; var v = new double[Pts];
            if (s.Type == 8)
            {
                var u = Find(s.S("under")); var up = Path(u, k)[0];
                for (int i = 0; i < Pts; i++) p[i] = OptionPrice(s, up[i], Day(k), i);
            }
            else
            {
                double sd = DayVol(s) / Math.Sqrt(Pts), w = 0; var walk = new double[Pts];
                for (int i = 1; i < Pts; i++) walk[i] = w += Gauss(r) * sd;
                double open = prev * (1 + Gauss(r) * DayVol(s) * 0.2);
                for (int i = 0; i < Pts; i++)
                {
                    double lin = open + (close - open) * i / (Pts - 1);
                    p[i] = Math.Max(0.01, lin * (1 + walk[i] - walk[Pts - 1] * i / (Pts - 1)));
                }
            }
            double dv = s.N("vol", 1e6) / Pts;
            for (int i = 0; i < Pts; i++)
            {
                double shape = 1.6 - Math.Sin(Math.PI * i / (Pts - 1));
                v[i] = Math.Round(dv * shape * (0.4 + r.NextDouble()) / 100) * 100;
            }
            var res = new[] { p, v };
            lock (dayCache) dayCache[key] = res;
            return res;
        }

        /// <summary>Today's snapshot at the stand-in's clock, moving between minute points by the second.</summary>
        public Snap Q(Sec s)
        {
            var d = Path(s, 0); int idx = NowIdx;
            double frac = idx < 240 && Now.Date == Today && Now.Hour * 60 + Now.Minute >= 570 ? Now.Second / 60.0 : 0;
            double price = idx < 240 ? d[0][idx] + (d[0][idx + 1] - d[0][idx]) * frac : d[0][idx];
            var q = new Snap { Last = Closes(s)[1], Open = d[0][0], High = price, Low = price, Idx = idx, Price = R(s, price) };
            for (int i = 0; i <= idx; i++)
            {
                q.High = Math.Max(q.High, d[0][i]); q.Low = Math.Min(q.Low, d[0][i]);
                q.Vol += d[1][i]; q.Amt += d[1][i] * d[0][i];
            }
            q.Tick = d[1][idx]; q.Avg = q.Vol > 0 ? q.Amt / q.Vol : q.Open;
            q.Open = R(s, q.Open); q.High = R(s, q.High); q.Low = R(s, q.Low);
            return q;
        }

        public static double R(Sec s, double v) => Math.Round(v, s.Digit);

        /// <summary>Bars for a K-line type (1/2/4/3/5/11 minutes, 6 day, 7 week, 8 month, 9 quarter, 10 year), ending at end.</summary>
        public List<Bar> Bars(Sec s, int ktype, DateTime end, int count)
        {
            count = Math.Max(1, Math.Min(count <= 0 ? 100 : count, 1000));
            var outp = new List<Bar>();
            int[] mins = { 0, 1, 5, 30, 15, 60, 0, 0, 0, 0, 0, 120 };
            int per = ktype >= 0 && ktype < mins.Length ? mins[ktype] : 0;
            int k0 = Offset(end);
            if (per > 0)
            {
                for (int k = k0; k < 800 && outp.Count < count; k++)
                {
                    var d = Path(s, k); var day = Day(k); var list = new List<Bar>();
                    int lastIdx = k == 0 ? NowIdx : 240;
                    for (int i = 1; i <= lastIdx; i++)
                    {
                        var t = IdxTime(day, i);
                        if (t > end) break;
                        int slot = (i - 1) / per;
                        if (list.Count <= slot) list.Add(new Bar { T = t, O = d[0][i - 1], H = d[0][i], L = d[0][i] });
                        var b = list[slot]; b.T = t; b.C = d[0][i]; b.H = Math.Max(b.H, d[0][i]); b.L = Math.Min(b.L, d[0][i]);
                        b.V += d[1][i]; b.A += d[1][i] * d[0][i];
                    }
                    list.Reverse(); outp.AddRange(list);
                }
            }
            else
            {
                Func<DateTime, int> bucket = t => ktype == 7 ? Ymd(t.AddDays(-(((int)t.DayOfWeek + 6) % 7))) : ktype == 8 ? t.Year * 100 + t.Month
                    : ktype == 9 ? t.Year * 10 + (t.Month + 2) / 3 : ktype == 10 ? t.Year : Ymd(t);
                Bar cur = null; int curKey = -1;
                for (int k = k0; k < 800; k++)
                {
                    var d = Path(s, k); var day = Day(k); int n = k == 0 ? NowIdx : 240;
                    var b = new Bar { T = day, O = d[0][0], C = d[0][n], H = d[0][0], L = d[0][0] };
                    for (int i = 0; i <= n; i++) { b.H = Math.Max(b.H, d[0][i]); b.L = Math.Min(b.L, d[0][i]); b.V += d[1][i]; b.A += d[1][i] * d[0][i]; }
                    int key = bucket(day);
                    if (cur != null && key == curKey) { cur.O = b.O; cur.H = Math.Max(cur.H, b.H); cur.L = Math.Min(cur.L, b.L); cur.V += b.V; cur.A += b.A; continue; }
                    if (cur != null && outp.Count >= count) break;
                    if (cur != null) outp.Add(cur);
                    if (outp.Count >= count) break;
                    cur = b; curKey = key;
                }
                if (cur != null && outp.Count < count) outp.Add(cur);
            }
            if (outp.Count > count) outp.RemoveRange(count, outp.Count - count);
            outp.Reverse();
            return outp;
        }

        /// <summary>Close k trading days ago (k = 0: now).</summary>
        public double CloseAgo(Sec s, int k) => k == 0 ? Q(s).Price : Closes(s)[Math.Min(800, k)];

        public double YearStartClose(Sec s) { int k = Offset(new DateTime(Today.Year, 1, 1).AddDays(-1)); return Closes(s)[Math.Max(1, Math.Min(800, k))]; }

        public IEnumerable<Sec> Constituents(Sec index)
        {
            if (index?.J["cons"] is JObject c) foreach (var p in c) { var x = Find(p.Key); if (x != null) yield return x; }
        }

        public JObject Block(string code) => Data["blocks"]?.FirstOrDefault(b => string.Equals((string)b["code"], code, StringComparison.OrdinalIgnoreCase)) as JObject;

        public IEnumerable<Sec> BlockMembers(string code)
        {
            var b = Block(code);
            if (b != null) return b["stocks"].Select(x => Find((string)x)).Where(x => x != null);
            return Constituents(Find(code));
        }

        public static string Ts(double v) => v.ToString(CultureInfo.InvariantCulture);
    }
}
