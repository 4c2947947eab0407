/*
 * Derived services take the shared context from the container when constructed, so it must be
 * registered first.
 */
using Caliburn.Micro;

namespace WelbeVel.Core.Business
{
    /// <summary>
    /// 业务服务基类。
    /// </summary>
    public abstract class ServiceBase
    {
        protected ServiceBase()
        {
            clientAppContext = IoC.Get<ClientAppContext>();
        }

        protected ClientAppContext clientAppContext { get; private set; }
    }
}
