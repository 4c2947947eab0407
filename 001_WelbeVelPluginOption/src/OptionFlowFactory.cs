/*
 * Exported to MEF as one shared IPluginFlowFactory under the name "OptionFlowFactory", this
 * factory creates option-plugin view models and views from type names by reflection.
 * InitModuleServices fills the client context's OptionService from the Caliburn.Micro container.
 */
using System;
using System.ComponentModel.Composition;
using WelbeVel.Core.Interface;
using WelbeVel.Core.FlowFactory;
namespace WelbeVel.Plugin.Option
{
    [Export("OptionFlowFactory", typeof(IPluginFlowFactory))]
    [PartCreationPolicy(System.ComponentModel.Composition.CreationPolicy.Shared)]
    public class OptionFlowFactory : FlowFactoryBase, IPluginFlowFactory
    {
        public IPluginViewModel CreateViewModelInstance(string viewModelName, object[] args = null)
        {
            // Type.GetType with a namespace-qualified name and no assembly name searches only the
            // calling assembly and mscorlib. An unknown name yields null, which CreateInstance
            // rejects with an exception.
            return (IPluginViewModel)Activator.CreateInstance(Type.GetType("WelbeVel.Plugin.Option.ViewModels." + viewModelName), args);
        }
        public IPluginView CreateViewInstance(string viewName)
        {
            return (IPluginView)Activator.CreateInstance(Type.GetType("WelbeVel.Plugin.Option.Views." + viewName));
        }
        public void InitModuleServices()
        {
            // 因为服务接口定义在core模块中，因此OptionFlowFactory只能从core中获得OptionService
            this.clientAppContext.OptionService = Caliburn.Micro.IoC.Get<IOptionService>("OptionService");
        }
    }
}
