// Stand-in for the HTTP services the DAL calls (information, marquee, log upload): an HttpListener on
// 127.0.0.1 with a small route registry. Endpoint sets are classes implementing IHttpEndpoints; any such
// class in this assembly is picked up, so new endpoints can live in their own file.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace WelbeVel.Stubs
{
    public sealed class HttpReq
    {
        public string Method, Path, Body, Host;
        public NameValueCollection Query, Headers;
        public StubServer Server;
        public string Note = "";
    }

    public sealed class HttpResp
    {
        public int Status = 200; public string ContentType = "application/json; charset=utf-8"; public string Body = "";
        public static HttpResp Json(object o, int status = 200) => new HttpResp { Status = status, Body = Newtonsoft.Json.JsonConvert.SerializeObject(o) };
        public static HttpResp Text(string t, int status) => new HttpResp { Status = status, Body = t, ContentType = "text/plain; charset=utf-8" };
    }

    /// <summary>A set of HTTP endpoints; registered when the stand-in starts.</summary>
    public interface IHttpEndpoints { void Register(HttpStub http); }

    public sealed class HttpStub
    {
        readonly StubServer server;
        readonly Dictionary<string, Func<HttpReq, HttpResp>> routes = new Dictionary<string, Func<HttpReq, HttpResp>>(StringComparer.OrdinalIgnoreCase);
        HttpListener listener;

        public HttpStub(StubServer s)
        {
            server = s;
            foreach (var t in typeof(HttpStub).Assembly.GetTypes().Where(t => typeof(IHttpEndpoints).IsAssignableFrom(t) && !t.IsInterface && !t.IsAbstract))
                ((IHttpEndpoints)Activator.CreateInstance(t)).Register(this);
        }

        public void Register(string method, string path, Func<HttpReq, HttpResp> handler) => routes[method.ToUpperInvariant() + " " + path] = handler;

        public int Start(int port)
        {
            if (port == 0) { var t = new TcpListener(IPAddress.Loopback, 0); t.Start(); port = ((IPEndPoint)t.LocalEndpoint).Port; t.Stop(); }
            listener = new HttpListener();
            listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            listener.Start();
            new Thread(Loop) { IsBackground = true, Name = "stub-http" }.Start();
            return port;
        }

        public void Stop() { try { listener?.Stop(); listener?.Close(); } catch { } }

        void Loop()
        {
            while (listener != null && listener.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = listener.GetContext(); } catch { break; }
                ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
            }
        }

        void Serve(HttpListenerContext ctx)
        {
            var rq = ctx.Request;
            var req = new HttpReq
            {
                Method = rq.HttpMethod, Path = rq.Url.AbsolutePath, Query = rq.QueryString, Headers = rq.Headers, Server = server,
                Host = rq.Headers["Host"] ?? rq.Url.Authority,
                Body = rq.HasEntityBody ? new StreamReader(rq.InputStream, Encoding.UTF8).ReadToEnd() : ""
            };
            HttpResp resp;
            try { resp = routes.TryGetValue(req.Method + " " + req.Path, out var h) ? h(req) : HttpResp.Text("no such endpoint", 404); }
            catch (Exception e) { resp = HttpResp.Text("error: " + e.Message, 500); }
            try
            {
                var bytes = Encoding.UTF8.GetBytes(resp.Body ?? "");
                ctx.Response.StatusCode = resp.Status;
                ctx.Response.ContentType = resp.ContentType;
                ctx.Response.ContentLength64 = bytes.Length;
                ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
                ctx.Response.Close();
            }
            catch { }
            server.Log($"[http] {req.Method} {req.Path}{rq.Url.Query} -> {resp.Status} {req.Note}");
        }
    }
}
