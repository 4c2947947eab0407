/*
 * Gives plugin factories the ClientAppContext taken from the Caliburn IoC container at
 * construction, so the container must be ready first.
 */
using Caliburn.Micro;
using WelbeVel.Core.Business;

namespace WelbeVel.Core.FlowFactory
{
    /// <summary>
    /// 插件工厂基类。
    /// </summary>
    public abstract class FlowFactoryBase
    {
        protected FlowFactoryBase()
        {
            clientAppContext = IoC.Get<ClientAppContext>();
        }

        protected ClientAppContext clientAppContext { get; private set; }
    }
}
