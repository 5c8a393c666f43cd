using System;
using System.Collections.Generic;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Navigation;
using WelbeTix.Common;
using WelbeTix.Controls;

namespace WelbeTix.Pages
{
    public sealed partial class VersionInfoPage : LayoutAwarePage, Microsoft.UI.Xaml.Markup.IComponentConnector
    {
        /// <summary>
        /// Nothing is kept across suspension or navigation: LoadState and SaveState are empty, so
        /// the page always opens in the state its markup defines.
        /// </summary>
        public VersionInfoPage()
        {
            // Builds the element tree declared in the page's XAML and connects named elements; it
            // must run before any of those elements are used.
            this.InitializeComponent();
        }

        /// <summary>
        /// Populates the page with content passed during navigation.  Any saved state is also
        /// provided when recreating a page from a prior session.
        /// </summary>
        /// <param name="navigationParameter">The parameter value passed to
        /// <see cref="Frame.Navigate(Type, object)"/> when this page was initially requested.
        /// </param>
        /// <param name="pageState">A dictionary of state preserved by this page during an earlier
        /// session.  This will be null the first time a page is visited.</param>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        /// <summary>
        /// Preserves state associated with this page in case the application is suspended or the
        /// page is discarded from the navigation cache.  Values must conform to the serialization
        /// requirements of <see cref="SuspensionManager.SessionState"/>.
        /// </summary>
        /// <param name="pageState">An empty dictionary to be populated with serializable state.</param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
        }

        /// <summary>
        /// Invoked when this page is about to be displayed in a Frame.
        /// </summary>
        /// <param name="e">Event data that describes how this page was reached.  The Parameter
        /// property is typically used to configure the page.</param>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // Keep this call first so the base page's navigation handling still runs before
            // anything is added here.
            base.OnNavigatedTo(e);
        }

    }
}
