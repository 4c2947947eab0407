/*
 * Exported through MEF as the IDALServiceContext, this class builds one instance of each
 * data-access service and exposes them through read-only properties. The constructor only resolves
 * ClientAppContext from IoC. InitConnServiceContext then creates the services, choosing the
 * stock-optional implementation from configuration. Because the services sit in static fields,
 * every DALServiceContext instance shares the set from the latest InitConnServiceContext call, and
 * each property returns null until that method has run.
 */
using System.ComponentModel.Composition;
using WelbeVel.Common;
using WelbeVel.Core.Business;
using System;
using System.Text;
using WelbeVel.DAL;
using WelbeVel.DAL.Base;
using WelbeVel.DAL.Bond;
using WelbeVel.DAL.Fund;
using WelbeVel.DAL.BRIVIFEN.Base;
using WelbeVel.DAL.BRIVIFEN.Bond;
using WelbeVel.DAL.BRIVIFEN.Fund;
using WelbeVel.DAL.BRIVIFEN.TcpSocketBase;
using WelbeVel.DAL.Future;
using WelbeVel.DAL.Information;
using WelbeVel.DAL.Option;
using WelbeVel.DAL.StockOptional;
using WelbeVel.DAL.StockSHSZ;
using WelbeVel.DAL.TcpSocketBase;
using WelbeVel.DAL.Universal;
using WelbeVel.DAL.BRIVIFEN.Future;
using WelbeVel.DAL.BRIVIFEN.Information;
using WelbeVel.DAL.BRIVIFEN.Option;
using WelbeVel.DAL.BRIVIFEN.StockOptional;
using WelbeVel.DAL.BRIVIFEN.StockSHSZ;
using WelbeVel.DAL.BRIVIFEN.Universal;
using WelbeVel.Base.Utils;
using Caliburn.Micro;

namespace WelbeVel.DAL.BRIVIFEN
{
    [Export(typeof(IDALServiceContext))]
    public class DALServiceContext : IDALServiceContext
    {
        /// <summary>
        /// 创建通信实体定义服务实体
        /// </summary>
        private static ITcpSocketBase tcpSocketBase;
        private static IBase baseService;
        private static IUniversal universal;
        private static IStockSHSZ stockSHSZ;
        private static IInformation information;
        private static IStockOptional stockOptional;
        private static IFund fund;
        private static IBond bond;
        private static IOption option;
        private static IFuture future;

        public DALServiceContext()
        {
            clientAppContext = IoC.Get<ClientAppContext>();
        }

        public void InitConnServiceContext()
        {
            // Each call replaces every previously created service with a new instance, and all
            // context instances then see the replacements.
            tcpSocketBase = new TcpSocketBaseService();
            baseService = new BaseService();
            universal = new UniversalService();
            stockSHSZ = new StockSHSZService();
            information = new InformationService();

            // ToLower makes the match case-insensitive, so "Trader" or "TRADER" both select
            // StockOptTraderService. Any other configured value selects StockOptionalService.
            if (clientAppContext.ConfigService.GetString(ConfigKeys.USER_STOCK_OPTIONAL_GROUP_SERVICE_TYPE).ToLower() == "trader")
            {
                stockOptional = new StockOptTraderService();
            }
            else
            {
                stockOptional = new StockOptionalService();
            }

            fund = new FundService();
            bond = new BondService();
            option = new OptionService();
            future = new FutureService();
        }

        protected ClientAppContext clientAppContext { get; private set; }

        /// <summary>
        /// Each property reads the shared static field, so it reflects whatever
        /// InitConnServiceContext last assigned.
        /// </summary>
        public ITcpSocketBase TcpSocketBase => tcpSocketBase;

        public IBase BaseService => baseService;

        public IUniversal Universal => universal;

        public IStockSHSZ StockSHSZ => stockSHSZ;

        public IInformation Information => information;

        public IStockOptional StockOptional => stockOptional;

        public IFund Fund => fund;

        public IBond Bond => bond;

        public IOption Option => option;

        public IFuture Future => future;
    }
}
