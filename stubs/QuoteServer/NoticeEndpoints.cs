// Stand-in for the message-centre notice service and the new-share info service, answering from
// data/notices.json and data/newshares.json. A notice is published once the stand-in's clock (Market.Now)
// reaches its OTime.
//   GET  /notice                              popup notices (Popup "1"), newest first, content cut to a summary
//   GET  /notice/history[?pageNum=&pageSize=] one page of all notices, newest first, with NextPageUrl and IsHaveMoreData
//   GET  /notice/detail?id=                   one notice in full (404 when unknown); type-1 notices carry this address as Url
//   GET  /notice/page?id=                     a type-2 notice as an HTML page (their Url when the data gives none)
//   POST /notice/log                          records a read (AddNoticeLogRequest) in NoticeLogs, answers true
//   GET  /newshare/info                       {"header":{"vs":"yyyyMMdd"},"data":[{name,code,DSymbol}]}: the shares dated
//                                             the stand-in's today (vs is that date)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace WelbeVel.Stubs
{
    public sealed class NoticeEndpoints : IHttpEndpoints
    {
        public static readonly List<JObject> NoticeLogs = new List<JObject>();

        public void Register(HttpStub http)
        {
            http.Register("GET", "/notice", r => HttpResp.Json(Notices(r).Where(n => (string)n["Popup"] == "1").Select(Summary)));
            http.Register("GET", "/notice/history", History);
            http.Register("GET", "/notice/detail", r => Found(r, n => HttpResp.Json(n)));
            http.Register("GET", "/notice/page", r => Found(r, n => new HttpResp { ContentType = "text/html; charset=utf-8",
                Body = $"<html><head><meta charset=\"utf-8\"><title>{n["Title"]}</title></head><body><h1>{n["Title"]}</h1>{n["Content"]}</body></html>" }));
            http.Register("POST", "/notice/log", r => { lock (NoticeLogs) NoticeLogs.Add(JObject.Parse(r.Body)); return HttpResp.Json(true); });
            http.Register("GET", "/newshare/info", NewShares);
        }

        static HttpResp History(HttpReq r)
        {
            int num = Math.Max(1, Int(r.Query["pageNum"], 1)), size = Math.Max(1, Int(r.Query["pageSize"], 10));
            var all = Notices(r);
            bool more = all.Count > num * size;
            r.Note = $"page {num} of {size}";
            return HttpResp.Json(new JObject
            {
                ["Notices"] = new JArray(all.Skip((num - 1) * size).Take(size).Select(Summary)),
                ["IsHaveMoreData"] = more,
                ["NextPageUrl"] = more ? $"http://{r.Host}/notice/history?pageNum={num + 1}&pageSize={size}" : ""
            });
        }

        static HttpResp Found(HttpReq r, Func<JObject, HttpResp> answer)
        {
            var notice = Notices(r).FirstOrDefault(n => (string)n["ID"] == r.Query["id"]);
            return notice == null ? HttpResp.Text("no notice " + r.Query["id"], 404) : answer(notice);
        }

        static HttpResp NewShares(HttpReq r)
        {
            string date = r.Server.Market.Now.ToString("yyyyMMdd");
            var data = Read(r, "newshares.json").Where(s => (string)s["date"] == date).Select(s => new JObject { ["name"] = s["name"], ["code"] = s["code"], ["DSymbol"] = s["DSymbol"] });
            return HttpResp.Json(new JObject { ["header"] = new JObject { ["vs"] = date }, ["data"] = new JArray(data) });
        }

        /// <summary>The published notices newest first; type-1 notices get their detail address, type-2 ones without a Url their page.</summary>
        static List<JObject> Notices(HttpReq r)
        {
            var notices = Read(r, "notices.json").Where(n => Time(n) <= r.Server.Market.Now).OrderByDescending(Time).ToList();
            foreach (var n in notices)
            {
                if ((int?)n["Type"] == 1) n["Url"] = $"http://{r.Host}/notice/detail?id={n["ID"]}";
                else if ((int?)n["Type"] == 2 && string.IsNullOrEmpty((string)n["Url"])) n["Url"] = $"http://{r.Host}/notice/page?id={n["ID"]}";
            }
            return notices;
        }

        static DateTime Time(JObject notice) => DateTime.Parse((string)notice["OTime"], CultureInfo.InvariantCulture);

        static JObject Summary(JObject notice)
        {
            var item = (JObject)notice.DeepClone();
            string text = Regex.Replace((string)item["Content"] ?? "", "<[^>]*>", "");
            item["Content"] = text.Length > 40 ? text.Substring(0, 40) + "…" : text;
            return item;
        }

        static IEnumerable<JObject> Read(HttpReq r, string file)
        {
            string path = Path.Combine(r.Server.Market.Dir, file);
            return File.Exists(path)
                ? JsonConvert.DeserializeObject<JArray>(File.ReadAllText(path), new JsonSerializerSettings { DateParseHandling = DateParseHandling.None }).OfType<JObject>()
                : Enumerable.Empty<JObject>();
        }

        static int Int(string s, int def) => int.TryParse(s, out int v) ? v : def;
    }
}
