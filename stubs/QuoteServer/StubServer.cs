// Stand-in for the quote server: one TCP port that answers dispatch (1000) and every market service id
// the DAL sends, plus the HTTP services. Frames both ways are RequestId u8, ServiceId i16, MsgAttrs i16,
// body length u16 (little-endian), body. Binds and advertises 127.0.0.1 by default.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;

namespace WelbeVel.Stubs
{
    /// <summary>One request as the handlers see it.</summary>
    public sealed class Req
    {
        public short Sid; public byte Rid; public short Attrs;
        public R Body; public Conn Conn; public Market M; public StubServer Server;
        public string Note = "";
    }

    /// <summary>One client connection: framing, send lock, subscriptions.</summary>
    public sealed class Conn
    {
        public readonly Socket Sock;
        readonly object sendLock = new object();
        public readonly Dictionary<byte, Sub> Subs = new Dictionary<byte, Sub>();
        public string[] SortCodes = new string[0];
        public volatile bool Open = true;
        public Conn(Socket s) { Sock = s; }

        public void Send(short sid, byte rid, short attrs, byte[] body)
        {
            body = body ?? new byte[0];
            if (body.Length > 0xFFFF) { Console.WriteLine($"[tcp] {sid} reply of {body.Length} bytes is over 65535: sent empty"); body = new byte[0]; }
            var f = new byte[7 + body.Length];
            f[0] = rid;
            BitConverter.GetBytes(sid).CopyTo(f, 1);
            BitConverter.GetBytes(attrs).CopyTo(f, 3);
            BitConverter.GetBytes((ushort)body.Length).CopyTo(f, 5);
            body.CopyTo(f, 7);
            lock (sendLock)
            {
                try { Sock.Send(f); } catch { Open = false; }
            }
        }
    }

    public sealed class Sub { public byte Rid; public int FirstAttn, Attn; public string[] Codes; public int Pushes; }

    public sealed class StubServer
    {
        public Market Market { get; private set; }
        public int TcpPort { get; private set; }
        public int HttpPort { get; private set; }
        public string AdvertisedHost { get; private set; }
        public Action<string> Log = Console.WriteLine;
        public TimeSpan KeepAlive = TimeSpan.FromSeconds(20), PushEvery = TimeSpan.FromSeconds(3);

        TcpListener listener;
        HttpStub http;
        volatile bool running;
        readonly List<Conn> conns = new List<Conn>();
        readonly Dictionary<short, Func<Req, byte[]>> handlers = new Dictionary<short, Func<Req, byte[]>>();
        Timer ticker;

        public static StubServer Start(string dataDirectory, int tcpPort = 18000, int httpPort = 18080, string advertisedHost = "127.0.0.1")
        {
            var s = new StubServer { AdvertisedHost = advertisedHost };
            s.Market = new Market(dataDirectory);
            var svc = new Services(s);
            foreach (var m in typeof(Services).GetMethods(BindingFlags.Instance | BindingFlags.Public))
                if (m.Name[0] == 'S' && short.TryParse(m.Name.Substring(1), out var id))
                    s.handlers[id] = (Func<Req, byte[]>)Delegate.CreateDelegate(typeof(Func<Req, byte[]>), svc, m);
            s.listener = new TcpListener(IPAddress.Loopback, tcpPort);
            s.listener.Start();
            s.TcpPort = ((IPEndPoint)s.listener.LocalEndpoint).Port;
            s.http = new HttpStub(s);
            s.HttpPort = s.http.Start(httpPort);
            s.running = true;
            new Thread(s.AcceptLoop) { IsBackground = true, Name = "stub-accept" }.Start();
            s.ticker = new Timer(_ => s.Tick(), null, 1000, 1000);
            return s;
        }

        public void Stop()
        {
            running = false;
            ticker?.Dispose();
            try { listener.Stop(); } catch { }
            http?.Stop();
            lock (conns) { foreach (var c in conns) { c.Open = false; try { c.Sock.Close(); } catch { } } conns.Clear(); }
        }

        void AcceptLoop()
        {
            while (running)
            {
                Socket s;
                try { s = listener.AcceptSocket(); } catch { break; }
                var c = new Conn(s);
                lock (conns) conns.Add(c);
                new Thread(() => ReadLoop(c)) { IsBackground = true, Name = "stub-conn" }.Start();
            }
        }

        void ReadLoop(Conn c)
        {
            var buf = new byte[65536]; var pending = new MemoryStream();
            try
            {
                while (running && c.Open)
                {
                    int n = c.Sock.Receive(buf);
                    if (n <= 0) break;
                    pending.Write(buf, 0, n);
                    var data = pending.ToArray(); int p = 0;
                    while (data.Length - p >= 7)
                    {
                        int len = BitConverter.ToUInt16(data, p + 5);
                        if (data.Length - p < 7 + len) break;
                        var body = new byte[len]; Array.Copy(data, p + 7, body, 0, len);
                        Handle(c, data[p], BitConverter.ToInt16(data, p + 1), BitConverter.ToInt16(data, p + 3), body);
                        p += 7 + len;
                    }
                    pending = new MemoryStream(); pending.Write(data, p, data.Length - p);
                }
            }
            catch (Exception e) { if (running && c.Open) Log("[tcp] connection closed: " + e.Message); }
            c.Open = false;
            try { c.Sock.Close(); } catch { }
            lock (conns) conns.Remove(c);
        }

        void Handle(Conn c, byte rid, short sid, short attrs, byte[] body)
        {
            var q = new Req { Sid = sid, Rid = rid, Attrs = attrs, Body = new R(body), Conn = c, M = Market, Server = this };
            byte[] reply;
            try
            {
                reply = handlers.TryGetValue(sid, out var h) ? h(q) : new byte[0];
                if (!handlers.ContainsKey(sid)) q.Note = "not served: empty body";
            }
            catch (Exception e) { reply = new byte[0]; q.Note = "error: " + e.Message; }
            if (reply != null) { c.Send(sid, rid, 0, reply); q.Note += " (" + reply.Length + " bytes)"; }
            Log($"[tcp] {sid} rid={rid} {q.Note}");
        }

        DateTime lastKeepAlive = DateTime.Now;
        void Tick()
        {
            List<Conn> list; lock (conns) list = conns.ToList();
            bool ka = DateTime.Now - lastKeepAlive >= KeepAlive;
            if (ka) lastKeepAlive = DateTime.Now;
            foreach (var c in list)
            {
                if (ka) c.Send(0, 0x48, 0, null);
                List<Sub> subs; lock (c.Subs) subs = c.Subs.Values.ToList();
                foreach (var s in subs)
                    if (s.Pushes > 0 && DateTime.Now.Second % Math.Max(1, (int)PushEvery.TotalSeconds) == 0) Push(c, s);
            }
        }

        /// <summary>Sends one 5978 snapshot for a subscription (first with FieldAttnFirst, then FieldAttn).</summary>
        public void Push(Conn c, Sub s)
        {
            var w = new W(); int attn = s.Pushes == 0 ? s.FirstAttn : s.Attn;
            var rows = s.Codes.Select(Market.Find).Where(x => x != null).ToList();
            w.I32(attn).I16(rows.Count).I16(rows.Count);
            foreach (var x in rows) w.Rec("StockLabel:t" + W.Masked(attn & 0xFFFFFFFFL, Services.Bits5978), Market.Getter(x), x.Digit);
            s.Pushes++;
            c.Send(5978, s.Rid, 0, w.ToArray());
        }
    }
}
