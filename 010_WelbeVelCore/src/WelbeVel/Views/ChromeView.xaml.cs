/*
 * Code-behind of the browser view: it installs the scripting object and listens to whichever view
 * model is its data context. It navigates the browser once when the context changes and again
 * whenever that model's Url changes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using WelbeVel.ViewModels;

namespace WelbeVel.Views
{
    /// <summary>
    /// 内嵌浏览器：视图模型的Url变化时导航。
    /// </summary>
    public partial class ChromeView : UserControl
    {
        public ChromeView()
        {
            InitializeComponent();
            Browser.ObjectForScripting = new ChromeScriptingObject();
            DataContextChanged += OnDataContextChanged;
        }

        private void OnDataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Unhooking the old model stops a replaced view model from still driving this browser.
            if (e.OldValue is INotifyPropertyChanged oldViewModel)
                oldViewModel.PropertyChanged -= OnViewModelPropertyChanged;
            if (e.NewValue is INotifyPropertyChanged newViewModel)
                newViewModel.PropertyChanged += OnViewModelPropertyChanged;
            Navigate();
        }

        private void OnViewModelPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(ChromeViewModel.Url))
                Dispatcher.Invoke(Navigate);
        }

        private void Navigate()
        {
            // A null or empty address, or a context of another type, leaves the page as it is.
            if (DataContext is ChromeViewModel viewModel && !string.IsNullOrEmpty(viewModel.Url))
                Browser.Navigate(viewModel.Url);
        }
    }
}
