/*
 * Handles the WPF side of ViewModelManager: it creates a view for a view model by naming
 * convention, wraps that view in a Window of the chosen kind and closes windows. AttachView and
 * ShowWindow re-run themselves on the application dispatcher when called from another thread. A
 * window's Closed event routes back into ViewModelManager.Close, so a close by the user and a
 * close by code end in the same cleanup.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using WelbeVel.Core.Interface;

namespace WelbeVel.Core.ViewModels
{
    /// <summary>
    /// ViewModelManager的WPF部分：创建视图、放进窗口、关闭窗口。
    /// </summary>
    public static partial class ViewModelManager
    {
        private static void AttachView(IPluginViewModel viewModel, IPluginFlowFactory factory, string viewModelName)
        {
            var application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                // Invoke is synchronous, so View is set before CreateViewModelInstance continues.
                application.Dispatcher.Invoke(() => AttachView(viewModel, factory, viewModelName));
                return;
            }
            // Example: "BondListViewModel" gives "BondListView", which is looked up in the same
            // namespace with ".ViewModels" replaced by ".Views".
            string viewName = viewModelName.EndsWith("Model") ? viewModelName.Substring(0, viewModelName.Length - "Model".Length) : viewModelName;
            Type viewModelType = viewModel.GetType();
            Type viewType = viewModelType.Assembly.GetType(viewModelType.Namespace.Replace(".ViewModels", ".Views") + "." + viewName);
            // The retry passes the class name, which then equals viewModelName, so this recursion
            // happens at most once.
            if (viewType == null && viewModelType.Name != viewModelName)
            {
                // 以别名（契约名）打开的视图模型用其类的视图，如ChromePopupViewModel用ChromeView。
                AttachView(viewModel, factory, viewModelType.Name);
                return;
            }
            // With no view type, View stays null and Open shows no window. A factory is consulted
            // only when the convention type exists.
            if (viewType == null)
                return;
            object view = factory != null ? factory.CreateViewInstance(viewName) : Activator.CreateInstance(viewType);
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                // OnViewLoaded is looked up on the runtime type as a public parameterless instance
                // method. The handler removes itself, so the method runs only on the first Loaded
                // even if the view is later re-added to a tree.
                MethodInfo onViewLoaded = viewModelType.GetMethod("OnViewLoaded", BindingFlags.Public | BindingFlags.Instance, null, Type.EmptyTypes, null);
                if (onViewLoaded != null)
                {
                    RoutedEventHandler loaded = null;
                    loaded = (sender, e) =>
                    {
                        element.Loaded -= loaded;
                        onViewLoaded.Invoke(viewModel, null);
                    };
                    element.Loaded += loaded;
                }
            }
            viewModel.View = view;
        }

        private static void ShowWindow(OpenEntry entry, object owner, string theme, int width, int height, WindowKind kind)
        {
            var application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
            {
                application.Dispatcher.Invoke(() => ShowWindow(entry, owner, theme, width, height, kind));
                return;
            }
            var window = new Window { Content = entry.ViewModel.View, Title = entry.Id };
            // An owner that is not a loaded Window is ignored, and the window then centres on
            // screen.
            if (owner is Window ownerWindow && ownerWindow.IsLoaded)
                window.Owner = ownerWindow;
            // The size is fixed only when both values are positive; otherwise the window sizes to
            // its content.
            if (width > 0 && height > 0)
            {
                window.Width = width;
                window.Height = height;
            }
            else
            {
                window.SizeToContent = SizeToContent.WidthAndHeight;
            }
            if (theme == "white")
                window.Background = Brushes.White;
            if (kind == WindowKind.Popup)
            {
                window.WindowStyle = WindowStyle.ToolWindow;
                window.Topmost = true;
                window.ShowInTaskbar = false;
                window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Once Loaded gives the window an actual size, it moves to the bottom-right corner
                // of the work area.
                window.Loaded += (sender, e) =>
                {
                    window.Left = SystemParameters.WorkArea.Right - window.ActualWidth;
                    window.Top = SystemParameters.WorkArea.Bottom - window.ActualHeight;
                };
            }
            else
            {
                window.WindowStartupLocation = window.Owner != null ? WindowStartupLocation.CenterOwner : WindowStartupLocation.CenterScreen;
            }
            window.Closed += (sender, e) =>
            {
                // entry.Window is cleared first so that Close does not try to close this already
                // closing window. Close then removes the entry and calls ViewClose.
                entry.Window = null;
                Close(entry.ViewModel);
            };
            entry.Window = window;
            if (kind == WindowKind.Dialog)
                window.ShowDialog();
            else
                window.Show();
        }

        private static void CloseWindow(object window)
        {
            // The window is stored as object, and the close runs synchronously on the window's own
            // dispatcher.
            var wpfWindow = (Window)window;
            if (wpfWindow.Dispatcher.CheckAccess())
                wpfWindow.Close();
            else
                wpfWindow.Dispatcher.Invoke(wpfWindow.Close);
        }
    }
}
