// Stand-in for the information, marquee and log-upload HTTP services: items come from data/news.json,
// lists are filtered by category and stock, sorted by time and paged; marquee calls check the MD5 sign,
// the login log is AES-decrypted with the key of data/settings.json.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed class InfoEndpoints : IHttpEndpoints
    {
        public static readonly List<JObject> LoginLogs = new List<JObject>();

        public void Register(HttpStub http)
        {
            http.Register("POST", "/marquee/list", MarqueeList);
            http.Register("POST", "/marquee/detail", MarqueeDetail);
            http.Register("GET", "/info/market", InfoMarket);
            http.Register("GET", "/info/stock", InfoStock);
            http.Register("GET", "/info/detail", InfoDetail);
            http.Register("POST", "/info/optional", InfoOptional);
            http.Register("POST", "/log/login", LogLogin);
        }

        static JObject Body(HttpReq r) { try { return JObject.Parse(string.IsNullOrEmpty(r.Body) ? "{}" : r.Body); } catch { return new JObject(); } }

        static string Md5(string s) => string.Concat(MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(s)).Select(b => b.ToString("x2")));

        /// <summary>Checks header sign = md5("nonce:N,timestamp:T,key:K"); null when it matches, else the 403 reply.</summary>
        static HttpResp CheckSign(HttpReq r, JObject b)
        {
            var key = (string)r.Server.Market.Settings["signKey"];
            var want = Md5($"nonce:{(string)b["nonce"]},timestamp:{(string)b["timestamp"]},key:{key}");
            if (string.Equals(r.Headers["sign"], want, StringComparison.OrdinalIgnoreCase)) return null;
            r.Note = "bad sign";
            return HttpResp.Json(new { code = "403", msg = "sign mismatch", data = (object)null, result = (object)null }, 403);
        }

        static IEnumerable<JObject> Marquee(HttpReq r) => (r.Server.Market.News["marquee"] as JArray ?? new JArray()).Cast<JObject>().OrderByDescending(m => (string)m["operateTime"]);

        HttpResp MarqueeList(HttpReq r)
        {
            var b = Body(r); var bad = CheckSign(r, b); if (bad != null) return bad;
            int n = int.TryParse((string)b["number"], out var x) && x > 0 ? x : 10;
            var items = new JArray(Marquee(r).Take(n).Select(m => new JObject { ["checkTime"] = m["checkTime"], ["id"] = m["id"], ["source"] = m["source"], ["title"] = m["title"], ["operateTime"] = m["operateTime"] }));
            r.Note = $"{items.Count} items";
            return HttpResp.Json(new JObject { ["code"] = "0", ["msg"] = "ok", ["data"] = items, ["result"] = items });
        }

        HttpResp MarqueeDetail(HttpReq r)
        {
            var b = Body(r); var bad = CheckSign(r, b); if (bad != null) return bad;
            var m = Marquee(r).FirstOrDefault(x => (string)x["id"] == (string)b["id"]);
            r.Note = "id " + (string)b["id"] + (m == null ? " unknown" : "");
            if (m == null) return HttpResp.Json(new { code = "404", msg = "no such item", data = "", result = "" });
            return HttpResp.Json(new { code = "0", msg = "ok", data = (string)m["content"], result = (string)m["content"] });
        }

        static List<JObject> News(HttpReq r) => (r.Server.Market.News["news"] as JArray ?? new JArray()).Cast<JObject>().OrderByDescending(x => (string)x["time"]).ThenByDescending(x => (string)x["id"]).ToList();

        static bool CateIs(JObject n, string cate) => string.IsNullOrEmpty(cate) || (string)n["cate"] == cate || string.Equals((string)n["code"], cate, StringComparison.OrdinalIgnoreCase);

        static bool HasStock(JObject n, IEnumerable<string> stocks) => n["stocks"].Any(s => stocks.Contains((string)s, StringComparer.OrdinalIgnoreCase));

        /// <summary>InformationDAL as the client reads it; the Url points at this server's detail endpoint.</summary>
        static JObject Item(HttpReq r, JObject n, bool full)
        {
            var code = n["stocks"].Select(x => (string)x).FirstOrDefault() ?? "";
            var sec = r.Server.Market.Find(code);
            return new JObject
            {
                ["Summary"] = n["summary"], ["Stockname"] = sec?.Name ?? "", ["Img"] = n["img"] ?? "", ["UNum"] = n["unum"] ?? "0", ["Id"] = n["id"],
                ["Source"] = n["source"], ["Title"] = n["title"], ["Type"] = n["code"], ["Content"] = full ? n["content"] : "", ["Otime"] = n["time"],
                ["Url"] = $"http://{r.Host}/info/detail?id={(string)n["id"]}", ["Stockcode"] = code
            };
        }

        static JArray Page(HttpReq r, List<JObject> all, List<JObject> page, int size, int pageNo, string next)
        {
            int pages = Math.Max(1, (all.Count + size - 1) / size);
            var header = new JObject
            {
                ["totalsize"] = all.Count, ["pagesize"] = size, ["first"] = page.Count > 0 ? (string)page[0]["id"] : "", ["next"] = next,
                ["pre"] = pageNo > 1 ? (pageNo - 1).ToString() : "0", ["last"] = page.Count > 0 ? (string)page[page.Count - 1]["id"] : "",
                ["totalpage"] = pages, ["firstPage"] = "1", ["lastPage"] = pages.ToString(), ["nextPage"] = next
            };
            r.Note = $"{page.Count}/{all.Count} items, next='{next}'";
            return new JArray(new JObject { ["header"] = header, ["data"] = new JArray(page.Select(n => Item(r, n, false))) });
        }

        static int Int(string s, int d) => int.TryParse(s, out var v) && v > 0 ? v : d;

        HttpResp InfoMarket(HttpReq r)
        {
            var all = News(r).Where(n => CateIs(n, r.Query["cateId"])).ToList();
            int size = Int(r.Query["pageSize"], 20), from = 0;
            var startId = r.Query["startId"];
            if (!string.IsNullOrEmpty(startId) && startId != "0") { int i = all.FindIndex(n => (string)n["id"] == startId); from = i < 0 ? all.Count : i + 1; }
            var page = all.Skip(from).Take(size).ToList();
            bool more = from + page.Count < all.Count;
            return HttpResp.Json(Page(r, all, page, size, from / size + 1, more ? (string)page[page.Count - 1]["id"] : "0"));
        }

        HttpResp InfoStock(HttpReq r)
        {
            var stocks = (r.Query["stocks"] ?? "").Split(',').Where(s => s.Length > 0).ToList();
            var all = News(r).Where(n => CateIs(n, r.Query["cate"]) && HasStock(n, stocks)).ToList();
            int size = Int(r.Query["pageSize"], 20), pageNo = Int(r.Query["page"], 1);
            var page = all.Skip((pageNo - 1) * size).Take(size).ToList();
            return HttpResp.Json(Page(r, all, page, size, pageNo, pageNo * size < all.Count ? (pageNo + 1).ToString() : "0"));
        }

        HttpResp InfoDetail(HttpReq r)
        {
            var n = News(r).FirstOrDefault(x => (string)x["id"] == r.Query["id"]);
            r.Note = "id " + r.Query["id"] + (n == null ? " unknown" : "");
            return n == null ? HttpResp.Json(new JArray(), 404) : HttpResp.Json(new JArray(Item(r, n, true)));
        }

        HttpResp InfoOptional(HttpReq r)
        {
            var b = Body(r); var stocks = ((string)b["stocks"] ?? "").Split(',').Where(s => s.Length > 0).ToList();
            var all = News(r).Where(n => HasStock(n, stocks) && CateIs(n, (string)b["cate"])).ToList();
            if ((string)b["sort"] == "1") all.Reverse();
            int size = Int((string)b["pageSize"], 20), pageNo = Int((string)b["pageNum"], 1);
            var page = all.Skip((pageNo - 1) * size).Take(size).Select(n => Item(r, n, false)).ToList();
            r.Note = $"stocks={stocks.Count} -> {page.Count}/{all.Count}";
            return HttpResp.Json(new JObject
            {
                ["Data"] = new JArray(page.Select(i => new JObject { ["Id"] = i["Id"], ["Title"] = i["Title"], ["Source"] = i["Source"], ["Summary"] = i["Summary"], ["Stockcode"] = i["Stockcode"], ["Stockname"] = i["Stockname"], ["Otime"] = i["Otime"], ["Url"] = i["Url"] })),
                ["NextStatus"] = pageNo * size < all.Count, ["Total"] = all.Count
            });
        }

        static readonly string[] LogFields = { "accountNo", "deviceNo", "merchantNo", "platform", "product", "requestTime", "versionNo" };

        /// <summary>AES/ECB/PKCS7 with the key's UTF-8 bytes zero-padded to 16/24/32; success is an empty body.</summary>
        HttpResp LogLogin(HttpReq r)
        {
            var b = Body(r); JObject log;
            try
            {
                var key = Encoding.UTF8.GetBytes((string)r.Server.Market.Settings["logAesKey"] ?? "");
                Array.Resize(ref key, key.Length <= 16 ? 16 : key.Length <= 24 ? 24 : 32);
                using (var aes = Aes.Create())
                {
                    aes.Mode = CipherMode.ECB; aes.Padding = PaddingMode.PKCS7; aes.Key = key;
                    var data = Convert.FromBase64String((string)b["param"] ?? "");
                    log = JObject.Parse(Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(data, 0, data.Length)));
                }
            }
            catch (Exception e) { r.Note = "bad param"; return HttpResp.Text("bad param: " + e.GetType().Name, 400); }
            var missing = LogFields.Where(f => log[f] == null).ToList();
            if (missing.Count > 0) { r.Note = "missing " + string.Join(",", missing); return HttpResp.Text("missing fields: " + string.Join(",", missing), 400); }
            lock (LoginLogs) LoginLogs.Add(log);
            r.Note = $"login log account={(string)log["accountNo"]} device={(string)log["deviceNo"]} platform={(string)b["platform"]}";
            return new HttpResp { Body = "", ContentType = "text/plain" };
        }
    }
}
