/*
 * Holds the bond and option services, which stay null until something assigns them, plus one
 * DataContext created with the context.
 */
using WelbeVel.Core.Interface;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 插件服务与行情数据缓存：债券、期权服务由各插件工厂在启动时放入。
    /// </summary>
    public partial class ClientAppContext
    {
        public IBondService BondService { get; set; }

        public IOptionService OptionService { get; set; }

        public DataContext DataContext { get; } = new DataContext();
    }
}
