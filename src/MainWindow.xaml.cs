/*
 * Hosts the app's navigation frame in a window with a custom transparent title bar and keeps the
 * frame sized to the window. It routes each navigation-menu selection to a page, a flyout, a
 * browser link or a dialog. InitializeComponent must run before ContentFrame is touched; the
 * constructor then exposes the frame through contenFrame and hooks resize and close. Pages for
 * caller ID and audio device are refused while ActiveCalls reports any call. Closing the window
 * calls Welbetix.Exit, while a confirmed Exit dialog ends active calls and quits the application
 * through the dispatcher queue.
 */
using System;
using System.IO;
using Microsoft.UI;

using Microsoft.UI.Windowing;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using WelbeTix.Code;
using WelbeTix.Flyouts;
using WelbeTix.Pages;
using VoipCommonCodeBase;
using Windows.Foundation;
using Windows.Graphics;
using Windows.Storage;
using Windows.System;
using Vsn.Ng.LogTrace;

namespace WelbeTix
{
    public sealed partial class MainWindow : Window
    {

        /// <summary>
        /// Public handle to the same Frame as ContentFrame so code outside the window can navigate
        /// it; it stays null until the end of the constructor.
        /// </summary>
        public Microsoft.UI.Xaml.Controls.Frame contenFrame;
        public MainWindow()
        {
            this.InitializeComponent();
            // Lets content draw into the title bar area, which is why the caption button
            // backgrounds below are made transparent.
            this.ExtendsContentIntoTitleBar = true;

            // Window handle, then window id, then AppWindow; if GetFromWindowId returns null, the
            // icon, title bar colours and initial frame size are all skipped.
            var hWnd = WinRT.Interop.WindowNative.GetWindowHandle(this);
            var id = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
            AppWindow? apw = AppWindow.GetFromWindowId(id);
            if (apw is not null)
            {
                apw.SetIcon(Path.Combine(AppContext.BaseDirectory, "Assets/WelbeTix.ico"));
                // Border and title bar settings are applied only when the presenter is an
                // OverlappedPresenter.
                if (apw.Presenter is OverlappedPresenter presenter)
                {
                    presenter.SetBorderAndTitleBar(true, true);
                    apw.TitleBar.BackgroundColor = Colors.Transparent;
                    apw.TitleBar.ButtonBackgroundColor = Colors.Transparent;
                    apw.TitleBar.ButtonInactiveBackgroundColor = Colors.Transparent;
                    apw.TitleBar.ButtonForegroundColor = Colors.White;
                    apw.TitleBar.ButtonInactiveForegroundColor = Colors.White;
                    // Alpha 51 of 255 is about 20% opaque white, a faint highlight behind the
                    // hovered caption button.
                    apw.TitleBar.ButtonHoverBackgroundColor = Windows.UI.Color.FromArgb(51, 255, 255, 255);
                    apw.TitleBar.ButtonHoverForegroundColor = Colors.White;
                }
                // Gives the frame the window's current size before any SizeChanged event arrives.
                ContentFrame.Width = apw.Size.Width;
                ContentFrame.Height = apw.Size.Height;

            }

            this.SizeChanged += MainWindow_SizeChanged;


            this.contenFrame = ContentFrame;
            Closed += MainWindow_Closed;

        }


        private void MainWindow_Closed(object sender, WindowEventArgs args)
        {
            Welbetix.Exit();

        }
        /// <summary>
        /// Keeps the frame matching the window on every resize, using the new size carried by the
        /// event.
        /// </summary>
        private void MainWindow_SizeChanged(object sender, WindowSizeChangedEventArgs args)
        {
            ContentFrame.Width = args.Size.Width;
            ContentFrame.Height = args.Size.Height;

        }

        /// <summary>
        /// Each menu item is identified by its Tag string; a tag that matches no case does nothing
        /// except clear the selection.
        /// </summary>
        private void NavView_SelectionChanged(NavigationView sender, NavigationViewSelectionChangedEventArgs args)
        {

            if (args.SelectedItem is NavigationViewItem selectedItem)
            {
                string item = selectedItem.Tag.ToString();

                switch (item)
                {
                    case "OptionsPage":
                        // A VoIP call or a callback call each block navigation; the user gets an
                        // information-only dialog instead.
                        if (ActiveCalls.Instance.ActiveVoipCall != null || ActiveCalls.Instance.ActiveCallBackCall != null)
                        {
                            MessageBoxRT("Call in progress", "You can not change the Caller ID during a call.", true);
                        }
                        else
                        {
                            ContentFrame.Navigate(typeof(OptionsPage));
                        }
                        break;

                    case "AudioPage":
                        if (ActiveCalls.Instance.ActiveVoipCall != null || ActiveCalls.Instance.ActiveCallBackCall != null)
                        {
                            MessageBoxRT("Call in progress", "You can not change the Audio device during a call.", true);
                        }
                        else
                        {
                            ContentFrame.Navigate(typeof(AudioPage));
                        }
                        break;

                    case "Feedback":
                        Flyouts.Flyout.Instance.ShowFeedback();
                        break;

                    case "PrivacyPolicy":
                        // The address is built from the application name, so it follows whatever
                        // name was passed to the framework at start-up.
                        Uri uri_privacy = new Uri(string.Format($"https://www.{vsn.ng.ApplicationName}.com/privacy"));
                        LaunchUrl(uri_privacy);
                        break;

                    case "ForgotUsername":
                        Uri uri_username = new Uri(string.Format($"https://www.{vsn.ng.ApplicationName}.com/retrieve_username"));
                        LaunchUrl(uri_username);
                        break;

                    case "ForgotPassword":
                        Uri uri_password = new Uri(string.Format($"https://www.{vsn.ng.ApplicationName}.com/retrieve_password"));
                        LaunchUrl(uri_password);
                        break;

                    case "About":
                        Flyouts.Flyout.Instance.ShowAbout();
                        break;

                     case "Exit":
                        // The lock is held only while the dialog is created and shown:
                        // MessageBoxRT is async void and returns at its first await, so the user's
                        // answer is handled later, outside the lock.
                        lock (vsn.ng.synchronization)
                        {
                             using (vsn.ng.logtrace.FunctionEntry())
                            {
                                string title = "Exit WelbeTix";
                                string message = "Are you sure you want to exit?";
                                MessageBoxRT(title,message,false);
                                break;
                            }
                        }
                }
            // Clearing the selection lets the same item be picked again, since choosing an already
            // selected item raises no SelectionChanged; it also keeps flyout, link and dialog
            // items from staying highlighted.
            NavView.SelectedItem = null;
            }
        }

        /// <summary>
        /// Fire-and-forget launch in the default handler for the URI; the bool result of
        /// LaunchUriAsync is not used.
        /// </summary>
        private async static void LaunchUrl(Uri uri)
        {
            await Windows.System.Launcher.LaunchUriAsync(uri);
        }

        /// <summary>
        /// With InfoOnly true the dialog has a single Ok button that just closes it; with false it
        /// becomes the Yes/No exit confirmation.
        /// </summary>
        private async void MessageBoxRT(string Title,string Content, bool InfoOnly = false)   //use the dialog box UWP control
        {
            ContentDialog dialog = new ContentDialog
            {
                Title = Title,
                Content = Content,
            };

            if (InfoOnly == true)
            {

                dialog.PrimaryButtonText = "Ok";
                dialog.SecondaryButtonClick += new TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>(delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args) { }); // empty event handler users don't know about, just used to fix widow layout.                      
    
            }
            else
            {
                dialog.PrimaryButtonText = "Yes";
                // Yes ends any active call first, so no call is left running when the application
                // quits.
                dialog.PrimaryButtonClick += new TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>(delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
                {
                    if (ActiveCalls.Instance.ActiveVoipCall != null || ActiveCalls.Instance.ActiveCallBackCall != null)
                    {
                        ActiveCalls.Instance.EndAllActiveCalls();
                    }

                    // Exit is queued on the current thread's dispatcher queue instead of being
                    // called inside the click handler, so it runs after the handler has returned.
                    var dispatcherQueue = Microsoft.UI.Dispatching.DispatcherQueue.GetForCurrentThread();
                    dispatcherQueue.TryEnqueue(() =>
                    {
                        Application.Current.Exit();
                    }
                    );
                });
                dialog.SecondaryButtonText = "No";

                dialog.SecondaryButtonClick += new TypedEventHandler<ContentDialog, ContentDialogButtonClickEventArgs>(delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args) { }); // empty event handler users don't know about, just used to fix widow layout.                      

            

            }
            // ContentDialog in a desktop window needs a XamlRoot before ShowAsync; here it comes
            // from this window's content.
            dialog.XamlRoot = this.Content.XamlRoot;

            // Awaiting keeps the dialog open until a button is pressed; the Yes handler above
            // carries the action.
            ContentDialogResult result = await dialog.ShowAsync();
        }
    }
}
