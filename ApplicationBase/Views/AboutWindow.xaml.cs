/*
 * Code-behind for the about window. On load it takes the view model from DataContext, and each
 * button opens one of that model's URLs through Helpers.OpenWebPage, which ignores blank values.
 */
using System.Windows;
using ApplicationBase.ViewModels;

namespace ApplicationBase.Views
{
    /// <summary>
    /// Interaction logic for AboutWindow.xaml
    /// </summary>
    public partial class AboutWindow
    {
        private AboutViewModel _viewModel;

        public AboutWindow()
        {
            InitializeComponent();
        }

        private void AboutWindow_OnLoaded(object sender, RoutedEventArgs e)
        {
            // The cast needs DataContext to be an AboutViewModel by the time Loaded fires, because
            // the click handlers read this field.
            _viewModel = (AboutViewModel)DataContext;
        }

        private void btnLogo_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.BusinessWebUrl);
        }

        private void btnProductPage_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.ProductPageUrl);
        }

        private void btnEULA_Click(object sender, RoutedEventArgs e)
        {
            Helpers.OpenWebPage(_viewModel.EulaUrl);
        }

        private void Window_Unloaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
