/*
 * Code-behind for the audio page: it subscribes to the hosting frame's Navigating event when the
 * page loads and removes it on unload, holding the shared vsn.ng.synchronization lock for the
 * removal. The wheel, navigation and pointer-press handlers take that same lock and wrap their
 * bodies in a trace scope. A press with extra button 2 held sets a page flag, and MessageBoxRT
 * shows a one-button dialog over this page.
 */
using WelbeTix.Common;
using WelbeTix.Controls;
using System;
using Windows.Foundation;
using Windows.System;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Media;
using Vsn.Ng.LogTrace;
using Microsoft.UI.Xaml.Input;

namespace WelbeTix.Pages
{
    public sealed partial class AudioPage : LayoutAwarePage
    {
        /// <summary>
        /// Becomes true on a pointer press with extra button 2 held; nothing on this page resets
        /// it.
        /// </summary>
        private bool NavigationFromMouseButtonClick;

        public AudioPage()
        {
            InitializeComponent();
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with the removal in pageRoot_Unloaded, so the frame stops calling into this
            // page once it is unloaded.
            Frame.Navigating += Frame_Navigating;
        }

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                // Holding the lock the handlers use keeps this removal from interleaving with a
                // running handler body.
                Frame.Navigating -= Frame_Navigating;
            }
        }

        private void Grid_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                // Disposing the trace scope at the end of the using block logs both entry and exit
                // around the body.
                using (CLogTrace.FunctionEntry(0))
                {
                    // Passing null gives the point relative to the app window rather than to an
                    // element.
                    PointerPoint currentPoint = e.GetCurrentPoint(null);
                    int wheelDelta = currentPoint.Properties.MouseWheelDelta;
                    return;

                }

            }

        }

        private void Frame_Navigating(object sender, Microsoft.UI.Xaml.Navigation.NavigatingCancelEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    return;

                }

            }

        }

        private async void MessageBoxRT(string Title, string Content)
        {
            bool ok = false;

            ContentDialog dialog = new ContentDialog
            {
                Title = Title,
                Content = Content
            };

            dialog.PrimaryButtonText = "OK";
            dialog.PrimaryButtonClick += (sender, args) =>
            {
                ok = true;
            };

            // A WinUI ContentDialog needs its XamlRoot set before ShowAsync, and using the page's
            // root places it over this page.
            dialog.XamlRoot = this.XamlRoot;

            // Because the method is async void, callers cannot await the dialog closing or catch
            // its exceptions.
            ContentDialogResult btnResult = await dialog.ShowAsync();

        }

        private void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {

                    PointerPoint currentPoint = e.GetCurrentPoint(null);

                    // Only this button sets the flag; presses of other buttons leave it as it was.
                    if (currentPoint.Properties.IsXButton2Pressed)
                    {
                        this.NavigationFromMouseButtonClick = true;
                    }

                    return;
                }

            }

        }
    }
}
