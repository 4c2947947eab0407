/*
 * Host-side entry point into a plugin: name-based creation plus one service setup call.
 */
namespace WelbeVel.Core.Interface
{
    /// <summary>
    /// 插件工厂：按名称创建本插件的视图模型与视图，并在启动时初始化本插件的服务。
    /// </summary>
    public interface IPluginFlowFactory
    {
        IPluginViewModel CreateViewModelInstance(string viewModelName, object[] args = null);

        IPluginView CreateViewInstance(string viewName);

        void InitModuleServices();
    }
}
