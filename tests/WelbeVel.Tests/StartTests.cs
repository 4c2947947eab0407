/*
 * Checks the state left by the shared start fixture. The bootstrapper must be connected, every
 * data service type and the market service must have a connected session with no dispatch session,
 * and the business clock must match the server's.
 */
using System;
using System.Linq;
using WelbeVel.Model;
using Xunit;

namespace WelbeVel.Tests
{
    /// <summary>
    /// 程序的启动：经调度连上替身行情服务，每种服务类型各有会话，业务时间取自服务端。
    /// </summary>
    [Collection("Start")]
    public class StartTests
    {
        private readonly StartFixture start;

        public StartTests(StartFixture start)
        {
            this.start = start;
        }

        [Fact]
        public void StartConnectsEveryServiceTypeAndTakesTheServerClock()
        {
            Assert.True(start.Bootstrapper.IsConnected);
            var sessions = start.Context.DALServiceContext.TcpSocketBase.GetAllClientSessionStatus();
            // The expected list is the bootstrapper's data service types plus the market service,
            // and each needs at least one Connected session.
            var expected = Core.Bootstrapper.DataServiceTypes.Concat(new[] { ServiceTypeEnum.MarketService });
            Assert.All(expected, type => Assert.Contains(sessions, s => s.ServiceType == type && s.ConnectStatus == ConnectStatusEnum.Connected));
            Assert.DoesNotContain(sessions, s => s.ServiceType == ServiceTypeEnum.DispatchService);

            DateTime? serverTime = start.Context.DALServiceContext.BaseService.GetServiceBusinessDateTime();
            Assert.NotNull(serverTime);
            // A signed gap within five seconds passes, so a business time 3 s behind the server
            // gives -3 and passes.
            Assert.InRange((start.Context.BusinessTime - serverTime.Value).TotalSeconds, -5, 5);
        }
    }
}
