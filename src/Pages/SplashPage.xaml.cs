/*
 * Acts as a stateless splash screen that hands off to StartPage as soon as its Loaded event fires;
 * OnNavigatedTo does nothing.
 */
using System.Runtime.InteropServices.WindowsRuntime;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.UI.Core;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Pages
{
    public sealed partial class SplashPage : Page
    {
        public SplashPage()
        {
            this.InitializeComponent();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        private void Page_Loaded(object sender, RoutedEventArgs e)
        {
            // Navigating from Loaded rather than OnNavigatedTo means the splash content is already
            // in the visual tree when the frame moves on.
            Frame.Navigate(typeof(StartPage));
        }
    }
}
