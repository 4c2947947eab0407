// Stand-in for the watch-list (self-selected stock) services: 3021 JSON sub-messages 101-110 (quote
// service flavour), 3003 sub-messages 201-208 (trader flavour) and the 5090 sort values. Groups are kept
// in memory per user name and shared by both flavours.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed class WatchGroup
    {
        public long Id; public int Ver = 1; public bool Sys; public string Name, Create, Update;
        public List<JObject> Stocks = new List<JObject>();   // {code, top, date}
        public List<string> Codes => Stocks.Select(x => (string)x["code"]).ToList();
        public void Touch() { Ver++; Update = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"); }
    }

    public sealed partial class Services
    {
        readonly Dictionary<string, List<WatchGroup>> watch = new Dictionary<string, List<WatchGroup>>();
        long nextGroupId = 100;

        List<WatchGroup> Groups(string user)
        {
            if (!watch.TryGetValue(user ?? "", out var l))
            {
                var sys = new WatchGroup { Id = 1, Sys = true, Name = "自选股", Create = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
                sys.Update = sys.Create;
                foreach (var c in (M.Settings["defaultStocks"] as JArray ?? new JArray())) sys.Stocks.Add(StockEntry((string)c, 0));
                watch[user ?? ""] = l = new List<WatchGroup> { sys };
            }
            return l;
        }

        static JObject StockEntry(string code, int top) => new JObject { ["code"] = code, ["top"] = top, ["date"] = DateTime.Now.ToString("yyyyMMdd") };

        static JObject GroupInfo(WatchGroup g) => new JObject
        {
            ["id"] = g.Id, ["ver"] = g.Ver.ToString(), ["sys"] = g.Sys ? 1 : 0, ["name"] = g.Name, ["number"] = g.Stocks.Count,
            ["create"] = g.Create, ["update"] = g.Update, ["Stocks"] = new JArray(g.Codes)
        };

        int maxGroups => (int?)M.Settings["maxGroups"] ?? 20;
        int maxStocks => (int?)M.Settings["maxGroupStocks"] ?? 200;

        WatchGroup NewGroup(List<WatchGroup> l, string name, IEnumerable<string> codes, out string err)
        {
            err = string.IsNullOrWhiteSpace(name) ? "empty group name" : l.Any(g => g.Name == name) ? "group name exists"
                : l.Count >= maxGroups ? "too many groups" : codes.Count() > maxStocks ? "too many stocks" : null;
            if (err != null) return null;
            var n = new WatchGroup { Id = ++nextGroupId, Name = name, Create = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            n.Update = n.Create;
            foreach (var c in codes.Distinct()) n.Stocks.Add(StockEntry(c, 0));
            l.Add(n); return n;
        }

        /// <summary>Edits the stocks of a group: 0 add (in front), 1 remove, 2 replace.</summary>
        string Edit(WatchGroup g, int action, List<string> codes)
        {
            if (action == 0)
            {
                var add = codes.Where(c => !g.Codes.Contains(c)).Distinct().ToList();
                if (g.Stocks.Count + add.Count > maxStocks) return "too many stocks";
                g.Stocks.InsertRange(0, add.Select(c => StockEntry(c, 0)));
            }
            else if (action == 1) g.Stocks.RemoveAll(x => codes.Contains((string)x["code"]));
            else { if (codes.Count > maxStocks) return "too many stocks"; g.Stocks = codes.Distinct().Select(c => StockEntry(c, 0)).ToList(); }
            g.Touch(); return null;
        }

        public byte[] S3021(Req q)
        {
            var j = SubMsg(q, out var sub); var o = new JObject { ["errCode"] = 0, ["errMsg"] = "" };
            string err = null;
            lock (watch)
            {
                var l = Groups((string)j["userName"]);
                WatchGroup g = j["grpID"] != null ? l.FirstOrDefault(x => x.Id == (long)j["grpID"]) : null;
                bool needGroup = sub == 103 || sub == 104 || sub == 108 || sub == 109 || sub == 110;
                if (needGroup && g == null) err = "no such group";
                else switch (sub)
                {
                    case 101: o["grpsInfo"] = new JArray(l.Select(GroupInfo)); break;
                    case 102: g = NewGroup(l, (string)j["grpName"], new string[0], out err); if (g != null) { o["grpID"] = g.Id.ToString(); o["grpVer"] = g.Ver.ToString(); } break;
                    case 103: if (g.Sys) err = "system group"; else l.Remove(g); break;
                    case 104:
                        if (l.Any(x => x.Name == (string)j["grpNewName"] && x != g)) err = "group name exists";
                        else { g.Name = (string)j["grpNewName"]; g.Touch(); o["grpID"] = g.Id.ToString(); o["grpVer"] = g.Ver.ToString(); }
                        break;
                    case 105:
                        var order = (j["grpsInfo"] as JArray ?? new JArray()).ToDictionary(x => (long)x["grpID"], x => (int)x["iShowOrder"]);
                        var sorted = l.OrderBy(x => order.TryGetValue(x.Id, out var v) ? v : int.MaxValue).ToList(); l.Clear(); l.AddRange(sorted);
                        break;
                    case 106: case 107:
                        var ids = (j["grpsID"] as JArray ?? new JArray()).Select(x => (long)x).ToList(); var codes = (j["stksCode"] as JArray ?? new JArray()).Select(x => (string)x).ToList();
                        var gs = l.Where(x => ids.Contains(x.Id)).ToList();
                        if (gs.Count == 0) err = "no such group";
                        foreach (var x in gs) err = err ?? Edit(x, sub == 106 ? 0 : 1, codes);
                        o["grpsInfo"] = new JArray(gs.Select(GroupInfo));
                        break;
                    case 108:
                        var tops = (j["stksCode"] as JArray ?? new JArray()).Select(x => (string)x).ToList(); int top = (int?)j["top"] ?? 1;
                        foreach (var x in g.Stocks.Where(x => tops.Contains((string)x["code"]))) x["top"] = top;
                        g.Stocks = g.Stocks.OrderByDescending(x => (int)x["top"]).ToList(); g.Touch();
                        o["grpID"] = g.Id.ToString(); o["grpVer"] = g.Ver.ToString();
                        break;
                    case 109:
                        var want = (j["grpStksInfo"] as JArray ?? new JArray()).Select(x => (string)x["code"]).ToList();
                        g.Stocks = g.Stocks.OrderBy(x => { int i = want.IndexOf((string)x["code"]); return i < 0 ? int.MaxValue : i; }).ToList(); g.Touch();
                        o["grpID"] = g.Id.ToString(); o["grpVer"] = g.Ver.ToString();
                        break;
                    case 110: o["grpID"] = g.Id.ToString(); o["grpStksInfo"] = new JArray(g.Stocks.Select(x => x.DeepClone())); break;
                    default: err = "unknown sub-message"; break;
                }
            }
            if (err != null) { o["errCode"] = 1; o["errMsg"] = err; }
            q.Note = $"sub {sub} user={(string)j["userName"]} -> {(err ?? "ok")}";
            return SubReply(sub, o);
        }

        public byte[] S3003(Req q)
        {
            var j = SubMsg(q, out var sub); var o = new JObject { ["Code"] = "0", ["Msg"] = "" };
            string err = null;
            lock (watch)
            {
                var l = Groups((string)j["Uname"]);
                WatchGroup g = j["GrpID"] != null ? l.FirstOrDefault(x => x.Id == (long)j["GrpID"]) : null;
                if ((sub == 203 || sub == 204 || sub == 206 || sub == 207) && g == null) err = "no such group";
                else switch (sub)
                {
                    case 201:
                        o["Groups"] = new JArray(l.Select((x, i) => new JArray(x.Sys ? "0" : i.ToString(), x.Id.ToString(), x.Name, x.Ver.ToString())));
                        o["MaxGrpNum"] = maxGroups; o["MGrpMaxStkNum"] = maxStocks;
                        break;
                    case 202: case 208:
                        g = NewGroup(l, (string)j["GrpName"], (j["Stocks"] as JArray ?? new JArray()).Select(x => (string)x), out err);
                        if (g != null) { o["GrpID"] = g.Id.ToString(); o["GrpVer"] = g.Ver.ToString(); }
                        break;
                    case 203: if (g.Sys) err = "system group"; else l.Remove(g); break;
                    case 204:
                        if (l.Any(x => x.Name == (string)j["NewGrpName"] && x != g)) err = "group name exists";
                        else { g.Name = (string)j["NewGrpName"]; g.Touch(); o["GrpID"] = g.Id.ToString(); o["GrpVer"] = g.Ver.ToString(); }
                        break;
                    case 206:
                        err = Edit(g, (int?)j["Action"] ?? 0, (j["Stocks"] as JArray ?? new JArray()).Select(x => (string)x).ToList());
                        o["GrpID"] = g.Id.ToString(); o["GrpVer"] = g.Ver.ToString(); o["Stocks"] = new JArray(g.Codes);
                        break;
                    case 207: o["GrpID"] = g.Id.ToString(); o["GrpVer"] = g.Ver.ToString(); o["Stocks"] = new JArray(g.Codes); break;
                    default: err = "unknown sub-message"; break;
                }
            }
            if (err != null) { o["Code"] = "1"; o["Msg"] = err; }
            q.Note = $"sub {sub} user={(string)j["Uname"]} -> {(err ?? "ok")}";
            return SubReply(sub, o);
        }

        /// <summary>5090: sort value (x10000) of one field for the uploaded codes; an empty list reuses the connection's last list.</summary>
        public byte[] S5090(Req q)
        {
            var r = q.Body; int field = r.I16(), crc = r.I32(); var codes = r.StrArr();
            if (codes.Length > 0) q.Conn.SortCodes = codes; else codes = q.Conn.SortCodes;
            string name = SortIds.TryGetValue(field, out var f) ? f : "NewPrice";
            var w = new W().I16(field).I32(crc).I16(codes.Length);
            foreach (var c in codes)
            {
                var s = M.Find(c);
                w.Str(c); if (s == null) w.I64(long.MinValue); else w.I64((long)Math.Round(Convert.ToDouble(M.Get(s, name, M.Q(s))) * 10000));
            }
            q.Note = $"field={field}({name}) -> {codes.Length} values";
            return w.ToArray();
        }
    }
}
