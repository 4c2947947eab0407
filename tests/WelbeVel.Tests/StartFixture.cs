using System;
using System.IO;
using WelbeVel.Core;
using WelbeVel.Core.Business;
using WelbeVel.Stubs;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 启动一次程序：在进程内起替身行情服务（空闲端口），把程序自带的配置改指向它，再走程序自己的启动。
    /// 用到它的测试类都在"Start"集合中，依次运行。
    /// </summary>
    public sealed class StartFixture : IDisposable
    {
        private readonly string workDirectory = Path.Combine(Path.GetTempPath(), "welbevel-tests-" + Guid.NewGuid().ToString("N"));

        public StartFixture()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Stub = StubServer.Start(Path.Combine(baseDirectory, "data"), 0, 0);
            ConfigDirectory = Path.Combine(workDirectory, "Config");
            Directory.CreateDirectory(ConfigDirectory);
            foreach (string file in Directory.GetFiles(Path.Combine(baseDirectory, "Config")))
            {
                string text = File.ReadAllText(file)
                    .Replace("127.0.0.1:18080", "127.0.0.1:" + Stub.HttpPort)
                    .Replace("\"Port\": \"18000\"", "\"Port\": \"" + Stub.TcpPort + "\"");
                File.WriteAllText(Path.Combine(ConfigDirectory, Path.GetFileName(file)), text);
            }
            Bootstrapper = AppStartup.Run(baseDirectory, ConfigDirectory, Path.Combine(workDirectory, "User"));
        }

        public StubServer Stub { get; }

        public string ConfigDirectory { get; }

        public Bootstrapper Bootstrapper { get; }

        public ClientAppContext Context => Bootstrapper.ClientAppContext;

        public void Dispose()
        {
            Context.DALServiceContext.TcpSocketBase.CloseAllClientSession();
            Stub.Stop();
            try
            {
                Directory.Delete(workDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }

    [CollectionDefinition("Start")]
    public class StartCollection : ICollectionFixture<StartFixture>
    {
    }
}
