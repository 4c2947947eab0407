/*
 * Creates plugin view models by name and tracks which of them are shown in windows.
 * CreateViewModelInstance resolves a view model, initialises it and attaches its view. The Show
 * methods then call Open, which registers an entry under an id and shows the window. Close removes
 * the entry, closes the window and calls ViewClose, while IsOpen and FindWindow look entries up by
 * id. The entry list is locked on every access.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using Caliburn.Micro;
using WelbeVel.Base.Log;
using WelbeVel.Core.Interface;
using WelbeVel.Model;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// 按名称创建视图模型并放进窗口。视图模型先按契约名从MEF容器中找，找不到时交给模块的插件工厂
    /// （模块名+"FlowFactory"）；视图由工厂创建，或按约定取同一程序集中Views命名空间下的同名视图。
    /// 窗口部分在ViewModelManager.Window.cs中。
    /// </summary>
    public static partial class ViewModelManager
    {
        /// <summary>
        /// Links a view model to its id and its window. Window is null when no window was shown and
        /// after the window has closed.
        /// </summary>
        private class OpenEntry
        {
            public IPluginViewModel ViewModel;
            public string Id;
            public object Window;
        }

        private static readonly List<OpenEntry> openEntries = new List<OpenEntry>();

        public static IPluginViewModel CreateViewModelInstance(string moduleName, string viewModelName, string vmGroup = null, object[] args = null)
        {
            var container = IoC.Get<CompositionContainer>();
            // A MEF export with the contract name wins. In that case factory stays null, so
            // AttachView creates the view by convention.
            IPluginViewModel viewModel = container.GetExportedValues<IPluginViewModel>(viewModelName).FirstOrDefault();
            IPluginFlowFactory factory = null;
            if (viewModel == null)
            {
                factory = container.GetExportedValues<IPluginFlowFactory>(moduleName + "FlowFactory").FirstOrDefault();
                if (factory == null)
                    throw new InvalidOperationException($"找不到视图模型{viewModelName}（模块{moduleName}）");
                viewModel = factory.CreateViewModelInstance(viewModelName, args);
            }
            // Without an explicit group the module name is used. Init runs before AttachView, so
            // the arguments are in place when the view's DataContext is set.
            viewModel.VMGroup = string.IsNullOrEmpty(vmGroup) ? moduleName : vmGroup;
            viewModel.Init(args);
            try
            {
                AttachView(viewModel, factory, viewModelName);
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException || ex is InvalidOperationException)
            {
                // 没有WPF（如在Mono下）时只有视图模型，没有视图。
                Logger.Warn($"{viewModelName}未能创建视图：{ex.Message}");
            }
            return viewModel;
        }

        public static void ShowDialog(string moduleName, string viewModelName, object[] args, string id = "", object owner = null)
        {
            var viewModel = CreateViewModelInstance(moduleName, viewModelName, null, args);
            // For a dialog this returns only after the window has closed.
            Open(viewModel, IdOf(viewModelName, id), owner, null, 0, 0, WindowKind.Dialog);
        }

        /// <summary>
        /// 右下角弹出提示。
        /// </summary>
        public static void ShowMessagePromptPopup(string viewModelName, object[] args, string id, MessageSourceTypeEnum sourceType, bool isModal)
        {
            // The enum name of the source type serves as the module name.
            var viewModel = CreateViewModelInstance(sourceType.ToString(), viewModelName, null, args);
            Open(viewModel, IdOf(viewModelName, id), null, null, 0, 0, isModal ? WindowKind.Dialog : WindowKind.Popup);
        }

        public static void ShowWithOwnerSizeTheme(string viewModelName, object owner, string theme, int width, int height, object[] args = null, string id = null)
        {
            // The module is "MainFrame", and id doubles as VMGroup, so a null id puts the view
            // model in the "MainFrame" group.
            var viewModel = CreateViewModelInstance("MainFrame", viewModelName, id, args);
            Open(viewModel, IdOf(viewModelName, id), owner, theme, width, height, WindowKind.Window);
        }

        /// <summary>
        /// 关闭视图模型所在窗口，并通知视图模型关闭（只通知一次）。
        /// </summary>
        public static void Close(IPluginViewModel viewModel)
        {
            OpenEntry entry;
            // Only the list is locked, and the window close and ViewClose run outside the lock. A
            // second Close finds no entry and returns, so ViewClose is called once per Open.
            lock (openEntries)
            {
                entry = openEntries.FirstOrDefault(e => e.ViewModel == viewModel);
                if (entry != null)
                    openEntries.Remove(entry);
            }
            if (entry == null)
                return;
            if (entry.Window != null)
                CloseWindow(entry.Window);
            viewModel.ViewClose(null);
        }

        /// <summary>
        /// 是否有该标识的窗口打开着。
        /// </summary>
        public static bool IsOpen(string id)
        {
            lock (openEntries)
            {
                return openEntries.Any(e => e.Id == id);
            }
        }

        internal static object FindWindow(string id)
        {
            lock (openEntries)
            {
                return openEntries.FirstOrDefault(e => e.Id == id)?.Window;
            }
        }

        private static string IdOf(string viewModelName, string id)
        {
            // Example: "BondListViewModel" with no id gives "BondList", while an explicit id is
            // used as given. Open does not check ids for uniqueness, and IsOpen and FindWindow
            // take the first match.
            if (!string.IsNullOrEmpty(id))
                return id;
            return viewModelName.EndsWith("ViewModel") ? viewModelName.Substring(0, viewModelName.Length - "ViewModel".Length) : viewModelName;
        }

        private static void Open(IPluginViewModel viewModel, string id, object owner, string theme, int width, int height, WindowKind kind)
        {
            // The entry is registered even when there is no view, so IsOpen reports it and Close
            // still calls ViewClose.
            var entry = new OpenEntry { ViewModel = viewModel, Id = id };
            lock (openEntries)
            {
                openEntries.Add(entry);
            }
            if (viewModel.View == null)
                return;
            try
            {
                // If showing fails with one of these exceptions, the entry stays registered
                // without a window.
                ShowWindow(entry, owner, theme, width, height, kind);
            }
            catch (Exception ex) when (ex is FileNotFoundException || ex is TypeLoadException || ex is InvalidOperationException)
            {
                Logger.Warn($"{id}未能显示窗口：{ex.Message}");
            }
        }

        private enum WindowKind
        {
            Window,
            Dialog,
            Popup
        }
    }
}
