/*
 * Creates the bond plugin's view models, views and windows from a bare class name by building a
 * full type name under a fixed namespace and instantiating it by reflection, and stores the bond
 * service in the shared client context. MEF exports one shared IPluginFlowFactory under the
 * contract name "BondFlowFactory".
 */
using Caliburn.Micro;
using WelbeVel.Common;
using WelbeVel.Core;
using WelbeVel.Core.Interface;
using System;
using System.ComponentModel.Composition;
using System.Windows;

namespace WelbeVel.Plugin.Bond
{
    using FlowFactory = WelbeVel.Core.FlowFactory;

    [Export("BondFlowFactory", typeof(IPluginFlowFactory))]
    [PartCreationPolicy(CreationPolicy.Shared)]
    public class BondFlowFactory : FlowFactory.FlowFactoryBase,IPluginFlowFactory
    {
        const string moduleName = "WelbeVel.Plugin.Bond";

        /// <summary>
        /// When args is null the parameterless constructor is used; otherwise the arguments must
        /// match one constructor's parameters.
        /// </summary>
        public IPluginViewModel CreateViewModelInstance(string viewModelName, object[] args = null)
        {

            // Type.GetType without an assembly qualifier searches only the executing assembly and
            // mscorlib, so an unknown name yields null and CreateInstance then throws.
            Type outType2 = Type.GetType($"WelbeVel.Plugin.Bond.ViewModels.{viewModelName}");
            IPluginViewModel result = (IPluginViewModel)Activator.CreateInstance(outType2, args);
            return result;
        }


        public IPluginView CreateViewInstance(string viewName)
        {

            Type outType2= Type.GetType($"WelbeVel.Plugin.Bond.Views.{viewName}");
            IPluginView result = (IPluginView)Activator.CreateInstance(outType2);
            return result;
        }

        public object CreateWindowInstance(string viewName)
        {
            Type outType2 = Type.GetType($"WelbeVel.Plugin.Bond.Views.{viewName}");
            // The cast throws when the named view is not a Window.
            Window result = (Window)Activator.CreateInstance(outType2);
            return result;
        }

        public IPluginViewModel CreateWindowModelInstance(string viewModelName)
        {

            Type outType2 = Type.GetType($"WelbeVel.Plugin.Bond.ViewModels.{viewModelName}");
            IPluginViewModel result = (IPluginViewModel)Activator.CreateInstance(outType2);
            return result;
        }
        /// <summary>
        /// 初始化该模块需要的服务
        /// </summary>
        public void InitModuleServices()
        {
            // Resolves the service registered as "BondService" from the Caliburn container.
            clientAppContext.BondService = IoC.Get<IBondService>("BondService");
        }
    }
}
