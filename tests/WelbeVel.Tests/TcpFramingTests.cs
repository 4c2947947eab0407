/*
 * Drives the data-access layer's TCP sessions against an in-process loopback server, to check
 * request-id numbering and how received bytes are split into frames. Each test opens sessions
 * under one key through the shared context and sends requests through the TcpSocketManager
 * singleton. The server collects complete request frames and hands them to a per-test reply
 * function, which decides what is echoed back and whether the bytes are sent in pieces. Disposing
 * the server closes that session, so the next test can open it again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using WelbeVel.Base.Exceptions;
using WelbeVel.DAL;
using WelbeVel.DAL.BRIVIFEN.Common;
using WelbeVel.Model;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 数据访问层的请求号规则与收包拆分：对端是测试自己的TCP服务，按测试的需要分段发回应答。
    /// </summary>
    [Collection("Start")]
    public class TcpFramingTests
    {
        /// <summary>
        /// One session key for every connection here; it is also passed where the session's second
        /// key is expected.
        /// </summary>
        private const string Key = "RawTest";
        private const short ServiceId = 9001;

        private readonly StartFixture start;

        public TcpFramingTests(StartFixture start)
        {
            this.start = start;
        }

        [Fact]
        public void RequestIdsSkipZeroBraceAndHAndWrapWhileMonitorAlwaysUsesOpenBrace()
        {
            var seen = new List<byte>();
            // Records the first byte of each received frame, the request id, and echoes every
            // frame unchanged.
            using (var server = new RawServer(frames => { lock (seen) seen.AddRange(frames.Select(f => f[0])); return frames; }))
            {
                Connect(server, ServiceTypeEnum.STKey);
                Connect(server, ServiceTypeEnum.Monitor);
                // 300 requests exceed the 255 non-zero byte values, so ids must wrap at least
                // once.
                for (int i = 0; i < 300; i++)
                    Assert.NotNull(Request(ServiceTypeEnum.STKey, new byte[0]));
                Assert.NotNull(Request(ServiceTypeEnum.Monitor, new byte[0]));
            }
            // Ids run over 1–255 without 'H' and '}', which leaves 253 values. So request index
            // 253, the 254th request, wraps back to 1.
            var plain = seen.Take(300).ToList();
            Assert.Equal(1, plain[0]);
            Assert.DoesNotContain((byte)0, plain);
            Assert.DoesNotContain((byte)'H', plain);
            Assert.DoesNotContain((byte)'}', plain);
            Assert.Equal(253, plain.Distinct().Count());
            Assert.Equal(1, plain[253]);
            // The Monitor request, sent after the 300 STKey ones, carries '{' rather than the next
            // id in sequence.
            Assert.Equal((byte)'{', seen[300]);
        }

        [Fact]
        public async Task FramesSplitAcrossReadsAndSharingOneReadReachTheirRequesters()
        {
            // The server holds replies until both frames have arrived, then sends them as one byte
            // run in three pieces. The client must join frames cut at a read boundary and separate
            // two frames that share one read.
            using (var server = new RawServer(frames => frames.Count < 2 ? new List<byte[]>() : frames, splitReplies: true))
            {
                Connect(server, ServiceTypeEnum.STKey);
                // Both requests run concurrently so they are outstanding together; each must get
                // back its own echoed body.
                var first = Task.Run(() => Request(ServiceTypeEnum.STKey, Encoding.ASCII.GetBytes("first body")));
                var second = Task.Run(() => Request(ServiceTypeEnum.STKey, Encoding.ASCII.GetBytes("second, longer body")));
                Assert.Equal("first body", Encoding.ASCII.GetString((await first).ResponseContent));
                Assert.Equal("second, longer body", Encoding.ASCII.GetString((await second).ResponseContent));
            }
        }

        [Fact]
        public void AReplyThatEndsInsideARecordIsAnErrorNotAHalfFilledRecord()
        {
            using (var server = new RawServer(frames => frames))
            {
                Connect(server, ServiceTypeEnum.STKey);
                // The echoed 5939 request holds only the code, so the reply ends before the name.
                var error = Assert.Throws<SocketResolutionException>(() => start.Context.DALServiceContext.Universal.QueryStockStaticData("SH600000", Key));
                // The reply ends before the record is complete, and the message shows the failure
                // came from the record decoder.
                Assert.StartsWith("BToObject", error.Message);
            }
        }

        [Fact]
        public void AHostNameThatDoesNotResolveGoesToTheSessionsExceptionHandler()
        {
            object reported = null;
            // A host under the .invalid domain never resolves, so connecting fails before any
            // socket opens.
            var host = new ServiceHost { Host = "no-such-host.invalid", Port = "1" };
            var status = start.Context.DALServiceContext.TcpSocketBase.InitClientSession(host, ServiceTypeEnum.STKey, Key, Key, 5000, 5000, s => reported = s);
            // Closes the session under the shared key so later tests can open it again.
            TcpSocketManager.Instance.CloseClientSession(Key, null);
            Assert.Equal(ConnectStatusEnum.ConnectException, status);
            Assert.Equal(Key, Assert.IsType<ClientSessionStatus>(reported).ServiceKey);
        }

        private void Connect(RawServer server, ServiceTypeEnum type)
        {
            var host = new ServiceHost { Host = "127.0.0.1", Port = server.Port.ToString() };
            // Timeouts of 5000 are passed for both arguments; no status callback is given here.
            Assert.Equal(ConnectStatusEnum.Connected, start.Context.DALServiceContext.TcpSocketBase.InitClientSession(host, type, Key, Key, 5000, 5000, null));
        }

        private static TcpSocketMsg Request(ServiceTypeEnum type, byte[] body)
        {
            return TcpSocketManager.Instance.TcpRequest(new TcpSocketMsg { ServiceId = ServiceId, RequestContent = body }, ServiceId, type, Key);
        }

        /// <summary>
        /// 收齐请求帧后交给reply决定回哪些帧（原样回显请求正文）；splitReplies时把应答拼在一起，分三次、
        /// 在帧头和正文中间断开发出。
        /// </summary>
        private sealed class RawServer : IDisposable
        {
            /// <summary>
            /// Port 0 lets the system choose a free port, which Port reads back after Start.
            /// </summary>
            private readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            /// <summary>
            /// Connections are kept so Dispose can close them, which ends each Serve loop's
            /// blocking read.
            /// </summary>
            private readonly List<TcpClient> clients = new List<TcpClient>();

            public RawServer(Func<List<byte[]>, List<byte[]>> reply, bool splitReplies = false)
            {
                listener.Start();
                Task.Factory.StartNew(() =>
                {
                    while (true)
                    {
                        TcpClient client;
                        // AcceptTcpClient throws once the listener is stopped, which ends the
                        // accept loop.
                        try { client = listener.AcceptTcpClient(); } catch (Exception) { return; }
                        lock (clients) clients.Add(client);
                        Task.Factory.StartNew(() => Serve(client.GetStream(), reply, splitReplies), TaskCreationOptions.LongRunning);
                    }
                }, TaskCreationOptions.LongRunning);
            }

            public int Port => ((IPEndPoint)listener.LocalEndpoint).Port;

            private static void Serve(NetworkStream stream, Func<List<byte[]>, List<byte[]>> reply, bool splitReplies)
            {
                // pending holds complete frames the reply function has not yet answered; buffer
                // holds bytes of a frame not yet complete.
                var pending = new List<byte[]>();
                var buffer = new List<byte>();
                var chunk = new byte[4096];
                try
                {
                    int read;
                    while ((read = stream.Read(chunk, 0, chunk.Length)) > 0)
                    {
                        buffer.AddRange(chunk.Take(read));
                        // A frame is a 7-byte header plus the body length stored in header bytes
                        // 5–6. A 10-byte body makes a 17-byte frame. The loop takes every complete
                        // frame out of the buffer.
                        while (buffer.Count >= 7 && buffer.Count >= 7 + BitConverter.ToUInt16(buffer.ToArray(), 5))
                        {
                            int length = 7 + BitConverter.ToUInt16(buffer.ToArray(), 5);
                            pending.Add(buffer.Take(length).ToArray());
                            buffer.RemoveRange(0, length);
                        }
                        var answers = reply(pending);
                        // An empty answer keeps pending for the next read, which lets a reply
                        // function wait for more frames.
                        if (answers.Count == 0)
                            continue;
                        byte[] bytes = answers.SelectMany(f => f).ToArray();
                        pending = new List<byte[]>();
                        if (!splitReplies)
                        {
                            stream.Write(bytes, 0, bytes.Length);
                            continue;
                        }
                        // For a 40-byte reply the writes cover 0–4, 4–37 and 37–40, so the cuts
                        // fall inside the first header and inside the last body. The sleeps make
                        // separate reads likely.
                        foreach (var (from, to) in new[] { (0, 4), (4, bytes.Length - 3), (bytes.Length - 3, bytes.Length) })
                        {
                            stream.Write(bytes, from, to - from);
                            Thread.Sleep(100);
                        }
                    }
                }
                catch (Exception)
                {
                }
            }

            /// <summary>
            /// The session is closed first, then the listener is stopped to end accepting, then
            /// each connection is closed to end its serving task.
            /// </summary>
            public void Dispose()
            {
                TcpSocketManager.Instance.CloseClientSession(Key, null);
                listener.Stop();
                lock (clients) clients.ForEach(c => c.Close());
            }
        }
    }
}
