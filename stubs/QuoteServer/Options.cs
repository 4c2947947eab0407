// Stand-in for the quote server: option chains generated from data/market.json ("options": underlying,
// months ahead, strikes) and priced with Black-Scholes on the generated underlying price, so option
// quotes, greeks and the T-shaped boards are computed rather than stored.
using System;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed partial class Market
    {
        void BuildOptions()
        {
            foreach (JObject c in Data["options"] ?? new JArray())
            {
                var under = Find((string)c["under"]); int no = (int)c["first"];
                foreach (int ahead in c["months"])
                {
                    var exp = FourthWednesday(Today.AddMonths(ahead));
                    if (exp < Today) exp = FourthWednesday(Today.AddMonths(ahead + 1));
                    foreach (double k in c["strikes"])
                        foreach (var call in new[] { true, false })
                        {
                            var o = new JObject
                            {
                                ["code"] = under.Code.Substring(0, 2) + no++, ["type"] = 8, ["digit"] = 4, ["last"] = 0.0,
                                ["name"] = (string)c["short"] + (call ? "购" : "沽") + exp.Month + "月" + Math.Round(k * 1000),
                                ["under"] = under.Code, ["strike"] = k, ["exp"] = Ymd(exp), ["call"] = call ? 1 : 0,
                                ["iv"] = c["vol"], ["rate"] = c["rate"], ["unit"] = c["unit"], ["vol"] = c["dayvolume"], ["oi"] = c["oi"]
                            };
                            var s = Add(o); s.Spell = "";
                            s.Last = Math.Round(OptionPrice(s, Closes(under)[1], Day(1), 240), 4);
                            o["last"] = s.Last;
                        }
                }
            }
        }

        static DateTime FourthWednesday(DateTime m)
        {
            var d = new DateTime(m.Year, m.Month, 1);
            while (d.DayOfWeek != DayOfWeek.Wednesday) d = d.AddDays(1);
            return d.AddDays(21);
        }

        double[] OptionCloses(Sec s)
        {
            var u = Closes(Find(s.S("under"))); var c = new double[u.Length];
            for (int k = 0; k < c.Length; k++) c[k] = OptionPrice(s, u[k], Day(k), 240);
            return c;
        }

        double Years(Sec s, DateTime day, int idx)
        {
            var exp = FromYmd((int)s.N("exp")).AddHours(15);
            return Math.Max(1.0 / 365 / 24, (exp - IdxTime(day, idx)).TotalDays / 365.0);
        }

        public double OptionPrice(Sec s, double under, DateTime day, int idx) => Bs(s, under, Years(s, day, idx))[0];

        static double Cnd(double x)
        {
            double t = 1 / (1 + 0.2316419 * Math.Abs(x));
            double y = 1 - Math.Exp(-x * x / 2) / Math.Sqrt(2 * Math.PI) * t * (0.319381530 + t * (-0.356563782 + t * (1.781477937 + t * (-1.821255978 + t * 1.330274429))));
            return x >= 0 ? y : 1 - y;
        }

        /// <summary>[price, delta, gamma, theta per day, vega per 1%, rho per 1%].</summary>
        public double[] Bs(Sec s, double S, double T)
        {
            double K = s.N("strike"), v = s.N("iv", 0.2), r = s.N("rate", 0.02), sq = Math.Sqrt(T);
            double d1 = (Math.Log(S / K) + (r + v * v / 2) * T) / (v * sq), d2 = d1 - v * sq;
            double pdf = Math.Exp(-d1 * d1 / 2) / Math.Sqrt(2 * Math.PI), disc = Math.Exp(-r * T);
            bool call = s.N("call") == 1;
            double price = call ? S * Cnd(d1) - K * disc * Cnd(d2) : K * disc * Cnd(-d2) - S * Cnd(-d1);
            double delta = call ? Cnd(d1) : Cnd(d1) - 1, gamma = pdf / (S * v * sq);
            double theta = (-S * pdf * v / (2 * sq) - (call ? 1 : -1) * r * K * disc * Cnd(call ? d2 : -d2)) / 365;
            double rho = (call ? 1 : -1) * K * T * disc * Cnd(call ? d2 : -d2) / 100;
            return new[] { Math.Max(0.0001, price), delta, gamma, theta, S * pdf * sq / 100, rho };
        }

        /// <summary>Option-only fields by the names the option parsers use.</summary>
        object OptionField(Sec s, string f, Snap q)
        {
            var u = Find(s.S("under")); double S = Q(u).Price, K = s.N("strike"), P = q.Price;
            var g = Bs(s, S, Years(s, Today, NowIdx)); bool call = s.N("call") == 1;
            double intrinsic = Math.Max(0, call ? S - K : K - S);
            switch (f)
            {
                case "ExercisePrice": return K;
                case "ExerciseDate": return (int)s.N("exp");
                case "RightType": return call ? 1 : 2;
                case "USAPrice": return g[0];
                case "Volatility": return s.N("iv") * 100;                 // percent, as the client shows it
                case "HistoricalVolatility": return s.N("iv") * 90;
                case "SensibilityPrice": return g[1];
                case "TwiceSensibilityPrice": return g[2];
                case "TimeSensibility": case "TimeLoss": return g[3];
                case "VolatilitySensibility": return g[4];
                case "FreeSensibilityPrice": case "RateRisked": return g[5];
                case "Lever": return S / P;
                case "ValidLever": return Math.Abs(g[1]) * S / P;
                case "PremiumRate": return 100 * (call ? (K + P) / S - 1 : 1 - (K - P) / S);
                case "TimeValue": return P - intrinsic;
                case "IntrinsicValue": return intrinsic;
                case "ValueType": return intrinsic > 0 ? 1 : Math.Abs(S - K) < K * 0.01 ? 2 : 3;
                case "VirtualValue": return (call ? S - K : K - S) / K;
                case "Maturity": return Math.Ceiling(Years(s, Today, NowIdx) * 365);
                case "FreeInterest": return s.N("rate");
                case "Step": return 1;
                case "TurnoverUnit": case "VolUnit": return s.N("unit", 10000);
            }
            return null;
        }
    }
}
