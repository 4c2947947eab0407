using WelbeVel.DAL.Base;
using WelbeVel.DAL.Bond;
using WelbeVel.DAL.Fund;
using WelbeVel.DAL.Future;
using WelbeVel.DAL.Information;
using WelbeVel.DAL.Option;
using WelbeVel.DAL.StockOptional;
using WelbeVel.DAL.StockSHSZ;
using WelbeVel.DAL.TcpSocketBase;
using WelbeVel.DAL.Universal;

namespace WelbeVel.DAL
{
    /// <summary>
    /// Single entry point that exposes each service area of the data-access layer.
    /// InitConnServiceContext sets up the outbound connection channel, so call it before using the
    /// services that go over TCP.
    /// </summary>
    public interface IDALServiceContext
    {
        /// <summary>
        /// 建立上下文主动链接通道
        /// </summary>
        void InitConnServiceContext();

        /// <summary>
        /// TCP  
        /// </summary>
        ITcpSocketBase TcpSocketBase { get; }

        /// <summary>
        /// Base
        /// </summary>
        IBase BaseService { get; }

        /// <summary>
        /// Universal
        /// </summary>
        IUniversal Universal { get; }

        /// <summary>
        /// StockSHSZ
        /// </summary>
        IStockSHSZ StockSHSZ { get; }

        /// <summary>
        /// Information
        /// </summary>
        IInformation Information { get; }

        /// <summary>
        /// StockOptional
        /// </summary>
        IStockOptional StockOptional { get; }

        /// <summary>
        /// Fund
        /// </summary>
        IFund Fund { get; }

        /// <summary>
        /// Bond
        /// </summary>
        IBond Bond { get; }

        /// <summary>
        /// Option
        /// </summary>
        IOption Option { get; }

        /// <summary>
        /// Future
        /// </summary>
        IFuture Future { get; }
    }
}
