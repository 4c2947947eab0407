using System;
using System.IO;
using WelbeVel.Core;
using WelbeVel.Core.Business;
using WelbeVel.DAL;
using WelbeVel.DAL.Bond;
using WelbeVel.DAL.Option;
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
        /// <summary>
        /// A new GUID per fixture keeps the config and user files of separate runs apart.
        /// </summary>
        private readonly string workDirectory = Path.Combine(Path.GetTempPath(), "welbevel-tests-" + Guid.NewGuid().ToString("N"));

        public StartFixture()
        {
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            // The stub serves from the data folder next to the tests; its HttpPort and TcpPort are
            // read back below.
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
            // The user folder also lies under the work folder, so Dispose removes it.
            Bootstrapper = AppStartup.Run(baseDirectory, ConfigDirectory, Path.Combine(workDirectory, "User"));
        }

        public StubServer Stub { get; }

        public string ConfigDirectory { get; }

        public Bootstrapper Bootstrapper { get; }

        public ClientAppContext Context => Bootstrapper.ClientAppContext;

        /// <summary>
        /// call期间程序的数据访问层中只有给定的债券或期权接口换成预设应答，其余不变。
        /// </summary>
        public T WithDal<T>(Func<T> call, IBond bond = null, IOption option = null)
        {
            // The real context is restored in finally, so a throwing call still leaves the real
            // DAL in place for the next test.
            var real = Context.DALServiceContext;
            Context.DALServiceContext = new SwappedDalContext(real, bond, option);
            try
            {
                return call();
            }
            finally
            {
                Context.DALServiceContext = real;
            }
        }

        public void Dispose()
        {
            // Client sessions are closed before the stub stops.
            Context.DALServiceContext.TcpSocketBase.CloseAllClientSession();
            Stub.Stop();
            try
            {
                // An IOException while deleting is swallowed so disposal completes, leaving the
                // folder behind.
                Directory.Delete(workDirectory, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// 程序的数据访问层，换掉其中的债券或期权接口（给定时）。
    /// </summary>
    internal sealed class SwappedDalContext : IDALServiceContext
    {
        private readonly IDALServiceContext real;
        private readonly IBond bond;
        private readonly IOption option;

        public SwappedDalContext(IDALServiceContext real, IBond bond, IOption option)
        {
            this.real = real;
            this.bond = bond;
            this.option = option;
        }

        /// <summary>
        /// A null swap falls through to the real interface, as do all other members.
        /// </summary>
        public IBond Bond => bond ?? real.Bond;
        public IOption Option => option ?? real.Option;
        public void InitConnServiceContext() => real.InitConnServiceContext();
        public DAL.TcpSocketBase.ITcpSocketBase TcpSocketBase => real.TcpSocketBase;
        public DAL.Base.IBase BaseService => real.BaseService;
        public DAL.Universal.IUniversal Universal => real.Universal;
        public DAL.StockSHSZ.IStockSHSZ StockSHSZ => real.StockSHSZ;
        public DAL.Information.IInformation Information => real.Information;
        public DAL.StockOptional.IStockOptional StockOptional => real.StockOptional;
        public DAL.Fund.IFund Fund => real.Fund;
        public DAL.Future.IFuture Future => real.Future;
    }

    /// <summary>
    /// xUnit creates one StartFixture for all classes marked with the Start collection and disposes
    /// it after the last of them.
    /// </summary>
    [CollectionDefinition("Start")]
    public class StartCollection : ICollectionFixture<StartFixture>
    {
    }
}
