/*
 * Run keeps a fixed order because each step needs the one before: the ClientAppContext exists
 * before the container so it can be exported, Caliburn's IoC points at the container before any
 * IoC.Get, and the data-access context is stored on ClientAppContext before Connect reads its
 * TcpSocketBase. A failed connection only leaves IsConnected false; plugin services and
 * TradeService are still initialised. Session statuses from startup and from later disconnects
 * share ConnectStatusDic under StatusKey keys.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.ComponentModel.Composition.Primitives;
using System.IO;
using System.Linq;
using System.Reflection;
using Caliburn.Micro;
using WelbeVel.Base.Encrypt;
using WelbeVel.Base.Helpers;
using WelbeVel.Base.Log;
using WelbeVel.Common;
using WelbeVel.Core.Business;
using WelbeVel.Core.Interface;
using WelbeVel.DAL;
using WelbeVel.DAL.Entity;
using WelbeVel.Model;

namespace WelbeVel.Core
{
    /// <summary>
    /// 程序启动（不涉及WPF，Mono下也能运行）：建立各部分程序集的MEF容器并交给Caliburn的IoC，
    /// 创建唯一的ClientAppContext，读取Config目录下的配置，初始化数据访问层，经调度服务连接行情
    /// 服务并为数据访问层用到的每种服务类型开一个会话，校准业务时间，初始化各插件的服务，最后启动交易服务。
    /// </summary>
    public class Bootstrapper
    {
        /// <summary>
        /// 服务地址配置文件（ServerConfig列表）。
        /// </summary>
        public const string ServerConfigFileName = "ipconfig.json";

        /// <summary>
        /// Both wait limits go together to every session Connect opens; the multi-part limit is
        /// twice the ordinary one.
        /// </summary>
        public const int RequestWaitTime = 10000;

        public const int MultiPartRequestWaitTime = 20000;

        /// <summary>
        /// 数据访问层的请求所用的服务类型，每种在行情服务地址上各开一个会话。
        /// </summary>
        public static readonly ServiceTypeEnum[] DataServiceTypes =
        {
            ServiceTypeEnum.STKey, ServiceTypeEnum.MarketDataService, ServiceTypeEnum.ProductDataService, ServiceTypeEnum.Options,
            ServiceTypeEnum.Level2, ServiceTypeEnum.TcpPush, ServiceTypeEnum.BrivifenMarket, ServiceTypeEnum.SDM, ServiceTypeEnum.TcpStp,
            ServiceTypeEnum.ServiceTypeMain, ServiceTypeEnum.Stock, ServiceTypeEnum.QuoteService, ServiceTypeEnum.Trade
        };

        /// <summary>
        /// Exported into itself in Run, so MEF parts can import the container.
        /// </summary>
        public CompositionContainer Container { get; private set; }

        /// <summary>
        /// Also exported into the container, so any part importing ClientAppContext receives this
        /// same instance.
        /// </summary>
        public ClientAppContext ClientAppContext { get; private set; }

        /// <summary>
        /// 行情服务是否已连上。
        /// </summary>
        public bool IsConnected { get; private set; }

        /// <summary>
        /// 启动。baseDirectory为程序目录（各部分的程序集所在），配置目录缺省为其下的Config，
        /// 用户数据目录缺省为用户应用数据目录下的品牌目录。
        /// </summary>
        public static Bootstrapper Start(string baseDirectory, string configDirectory = null, string userDataDirectory = null)
        {
            var bootstrapper = new Bootstrapper();
            bootstrapper.Run(baseDirectory, configDirectory ?? Path.Combine(baseDirectory, "Config"), userDataDirectory);
            return bootstrapper;
        }

        private void Run(string baseDirectory, string configDirectory, string userDataDirectory)
        {
            ClientAppContext = CreateContext(configDirectory, userDataDirectory);

            Container = new CompositionContainer(CreateCatalog(baseDirectory));
            var batch = new CompositionBatch();
            batch.AddExportedValue(Container);
            batch.AddExportedValue(ClientAppContext);
            Container.Compose(batch);
            // IoC is wired before the IoC.Get calls below; Caliburn's default delegates cannot
            // resolve anything.
            IoC.GetInstance = GetInstance;
            IoC.GetAllInstances = GetAllInstances;
            IoC.BuildUp = instance => Container.SatisfyImportsOnce(instance);

            // Must be initialised and stored before Connect, which reads TcpSocketBase from
            // ClientAppContext.DALServiceContext.
            var dalServiceContext = IoC.Get<IDALServiceContext>();
            dalServiceContext.InitConnServiceContext();
            ClientAppContext.DALServiceContext = dalServiceContext;
            ClientAppContext.UniversalService = new UniversalQuoteService();
            ClientAppContext.MainFrameModuleService = new MainFrameModuleService();
            ClientAppContext.AppModuleConfigLst = AppModuleConfig.Load(configDirectory);

            IsConnected = Connect(configDirectory);
            if (IsConnected)
            {
                // SetBusinessTime is called only when connected and the server returned a value.
                DateTime? businessTime = dalServiceContext.BaseService.GetServiceBusinessDateTime();
                if (businessTime.HasValue)
                    ClientAppContext.SetBusinessTime(businessTime.Value);
            }

            // GetAllInstances creates every IPluginFlowFactory export up front, whatever its
            // contract name, and each InitModuleServices runs in the order returned.
            foreach (IPluginFlowFactory factory in GetAllInstances(typeof(IPluginFlowFactory)))
                factory.InitModuleServices();

            // Resolved by the contract name TradeService; if no such export exists, GetInstance
            // throws InvalidOperationException and startup ends.
            IoC.Get<ITradeService>("TradeService").InitTradeService();
        }

        private static ClientAppContext CreateContext(string configDirectory, string userDataDirectory)
        {
            // TerminalCode is the first 16 characters of EncryptHelper.Md5 over the machine name,
            // upper-cased, so it is stable on one machine; Substring requires at least 16
            // characters.
            var context = new ClientAppContext(new ConfigService(configDirectory))
            {
                Brand = "WelbeVel",
                Version = typeof(Bootstrapper).Assembly.GetName().Version.ToString(),
                TerminalCode = EncryptHelper.Md5(Environment.MachineName).Substring(0, 16).ToUpperInvariant(),
                UserSettingInfo = new UserSettingInfo()
            };
            string userDirectory = Path.Combine(userDataDirectory ?? SystemDirectory.GetAppDataDirectory(context.Brand), "Guest");
            Directory.CreateDirectory(userDirectory);
            context.CurUserInfo = new CurUserInfo { UserType = UserTypeEnum.TouristUser, UserId = "", UserDataFilePath = userDirectory };
            return context;
        }

        /// <summary>
        /// 连接以"Base"开头的服务配置：经调度服务取得行情地址，开行情主会话，再为每种数据服务类型开会话。
        /// </summary>
        private bool Connect(string configDirectory)
        {
            string path = Path.Combine(configDirectory, ServerConfigFileName);
            // A missing file and a list with no ServiceKey starting with Base both give null;
            // several matches use the first in file order, and null keys are skipped.
            var serverConfig = File.Exists(path)
                ? NewtonJsonHelper.ToObject<List<ServerConfig>>(File.ReadAllText(path))?.FirstOrDefault(s => s.ServiceKey != null && s.ServiceKey.StartsWith("Base"))
                : null;
            if (serverConfig == null)
            {
                Logger.Error("没有以Base开头的服务配置：" + path);
                return false;
            }
            var tcpSocketBase = ClientAppContext.DALServiceContext.TcpSocketBase;
            var request = new TcpSocket1000Request
            {
                Version = ClientAppContext.Version,
                TerminalCode = ClientAppContext.TerminalCode,
                TerminalType = "PC",
                ServiceIds = new int[0]
            };
            TcpSocket1000Response response = null;
            // response is filled through ref; on failure Connect returns before recording any
            // status, so ConnectStatusDic stays empty.
            if (!tcpSocketBase.InitServiceSessionBaseMarket(serverConfig, request, RequestWaitTime, MultiPartRequestWaitTime, null, OnSessionException, ref response))
                return false;

            // Every derived host reuses the first configured host's APITimeOut; First throws if
            // ServiceHosts is empty.
            int apiTimeOut = serverConfig.ServiceHosts.First().APITimeOut;
            // Per type, market addresses are tried in order, stopping at the first Success; if
            // none succeed that type gets no session.
            foreach (ServiceTypeEnum serviceType in DataServiceTypes)
            {
                foreach (string address in response.MarketServiceHost)
                {
                    // Splits at the last colon, so "quote-a:8000" gives host quote-a and port 8000
                    // and IPv6 text keeps inner colons; each address needs a colon or Substring
                    // throws.
                    int colon = address.LastIndexOf(':');
                    var host = new ServiceHost { Host = address.Substring(0, colon), Port = address.Substring(colon + 1), APITimeOut = apiTimeOut };
                    if (tcpSocketBase.InitClientSession(host, serviceType, serverConfig.ServiceKey, serverConfig.ServiceTitle, RequestWaitTime, MultiPartRequestWaitTime, OnSessionException) == ConnectStatusEnum.Success)
                        break;
                }
            }
            // Stores every session status under this ServiceKey, replacing entries with the same
            // key, then calls SetConnectStatus.
            foreach (ClientSessionStatus status in tcpSocketBase.GetSelectedClientSessionStatus(serverConfig.ServiceKey))
                ClientAppContext.ConnectStatusDic[StatusKey(status)] = status;
            ClientAppContext.SetConnectStatus();
            return true;
        }

        private void OnSessionException(object sessionStatus)
        {
            if (sessionStatus is ClientSessionStatus status)
            {
                Logger.Warn($"会话断开：{StatusKey(status)} {status.ConnectStatus} {status.LostConnectException?.Message}");
                // Uses the same key as Connect, so a disconnect replaces that session's startup
                // entry instead of adding one.
                ClientAppContext.ConnectStatusDic[StatusKey(status)] = status;
                ClientAppContext.SetConnectStatus();
            }
        }

        private static string StatusKey(ClientSessionStatus status)
        {
            // Joins key and type with a hyphen, e.g. Base1 and a type whose text is Stock give
            // Base1-Stock; each key and type pair has one entry.
            return status.ServiceKey + "-" + status.ServiceType;
        }

        /// <summary>
        /// 目录下WelbeVel开头的程序集中的MEF部件。加载或反射不了的类型（如Mono下引用WPF的类型）略过。
        /// </summary>
        private static ComposablePartCatalog CreateCatalog(string baseDirectory)
        {
            var catalog = new AggregateCatalog();
            // Only WelbeVel*.dll files directly in baseDirectory are scanned; subfolders are not
            // searched.
            foreach (string file in Directory.GetFiles(baseDirectory, "WelbeVel*.dll"))
            {
                Type[] assemblyTypes;
                try
                {
                    assemblyTypes = Assembly.LoadFrom(file).GetTypes();
                }
                catch (ReflectionTypeLoadException ex)
                {
                    // The exception still lists the types that loaded, with null for each failure,
                    // so nulls are dropped and the rest kept.
                    assemblyTypes = ex.Types.Where(t => t != null).ToArray();
                }
                foreach (Type type in assemblyTypes)
                {
                    try
                    {
                        var typeCatalog = new TypeCatalog(type);
                        // A type is added only if its catalog has a part with at least one export,
                        // so types without exports add nothing.
                        if (typeCatalog.Parts.Any(part => part.ExportDefinitions.Any()))
                            catalog.Catalogs.Add(typeCatalog);
                    }
                    catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException)
                    {
                        Logger.Debug($"略过类型{type.FullName}：{ex.Message}");
                    }
                }
            }
            return catalog;
        }

        private object GetInstance(Type serviceType, string key)
        {
            // An empty key falls back to the contract name MEF derives from the type, so
            // IoC.Get<T>() finds exports declared by type while a key matches an export name.
            string contractName = string.IsNullOrEmpty(key) ? AttributedModelServices.GetContractName(serviceType) : key;
            var export = Container.GetExports(CreateImport(serviceType, contractName)).FirstOrDefault();
            if (export == null)
                throw new InvalidOperationException($"容器中没有{contractName}");
            return export.Value;
        }

        /// <summary>
        /// 该类型的全部导出，不论契约名。
        /// </summary>
        private IEnumerable<object> GetAllInstances(Type serviceType)
        {
            // ToList reads every Value now, so all matching parts are created before the caller
            // iterates.
            return Container.GetExports(CreateImport(serviceType, null)).Select(e => e.Value).ToList();
        }

        private static ImportDefinition CreateImport(Type serviceType, string contractName)
        {
            string typeIdentity = serviceType == null || serviceType == typeof(object) ? null : AttributedModelServices.GetTypeIdentity(serviceType);
            // An export passes when the name matches or none was asked for, and its type-identity
            // metadata is missing or equal; ZeroOrMore makes GetExports return an empty list
            // rather than throw.
            return new ImportDefinition(
                export => (contractName == null || export.ContractName == contractName)
                    && (typeIdentity == null || !export.Metadata.ContainsKey(CompositionConstants.ExportTypeIdentityMetadataName)
                        || (string)export.Metadata[CompositionConstants.ExportTypeIdentityMetadataName] == typeIdentity),
                contractName, ImportCardinality.ZeroOrMore, false, false);
        }
    }
}
