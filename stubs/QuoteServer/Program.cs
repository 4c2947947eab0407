// Stand-in for the quote server and HTTP services: console entry point. Usage:
//   mono WelbeVel.Stubs.QuoteServer.exe [--data DIR] [--tcp PORT] [--http PORT]
using System;
using System.IO;
using System.Threading;

namespace WelbeVel.Stubs
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string data = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data");
            int tcp = 18000, http = 18080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data": data = args[i + 1]; break;
                    case "--tcp": tcp = int.Parse(args[i + 1]); break;
                    case "--http": http = int.Parse(args[i + 1]); break;
                    default: Console.Error.WriteLine("usage: [--data DIR] [--tcp PORT] [--http PORT]"); return 2;
                }
            }
            var s = StubServer.Start(data, tcp, http);
            Console.WriteLine($"stand-in quote server: tcp 127.0.0.1:{s.TcpPort}, http http://127.0.0.1:{s.HttpPort}/, data {data}");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
