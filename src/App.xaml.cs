/*
 * Hosts the application object: it creates the single main window, restores its size and position
 * from local settings at launch and saves them again on close, and routes launches and later
 * activations to pages. A fresh launch shows SplashPage. A pinned contact tile opens that
 * contact's details, and a protocol activation carrying a phone number asks to confirm a call or
 * opens a details page. If the account is not registered, both go to StartPage instead. Every
 * handler reads the static m_window, so OnLaunched must have run first. Unhandled exceptions from
 * XAML, the AppDomain and the task scheduler are written to a crash log and the trace.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Diagnostics;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Windows.ApplicationModel.Core;
using Windows.UI.ViewManagement;
using Windows.Storage;
using Windows.ApplicationModel.Background;
using Windows.UI.Popups;
using WelbeTix.Code;
using WelbeTix.Pages;
using Vsn.Ng.LogTrace;
using System.Threading.Tasks;
using Vsn.Vccb;
using static Vsn.Vccb.State;
using System.Collections.Generic;
using Windows.Graphics.Display;
using Microsoft.UI.Xaml.Media;
using Microsoft.Windows.AppLifecycle;

namespace WelbeTix
{
    using global::WelbeTix.Pages;
    using Windows.Graphics.Display;
    /// <summary>
    /// Provides application-specific behavior to supplement the default Application class.
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// Cache behind AppName; it stays null until the first read of AppName fills it.
        /// </summary>
        private static string _AppName;

        /// <summary>
        /// Reads the product name from the assembly's AssemblyProductAttribute on first access and
        /// caches it, so later reads skip the reflection; the value is passed to Welbetix.Init at
        /// launch.
        /// </summary>
        public static string AppName
        {
            get
            {
                if (_AppName == null)
                {
                    var ass = typeof(App).GetTypeInfo().Assembly;

                    var attrib = (AssemblyProductAttribute)ass.GetCustomAttribute(typeof(AssemblyProductAttribute));
                    _AppName = attrib.Product;
                }

                return _AppName;
            }
        }

        #region for pre Win 10.0.2
        
        /// <summary>
        /// Holds the first three numeric parts of the assembly file version as integers, built once
        /// by AppVersion.
        /// </summary>
        public class Version
        {
            public int Major;
            public int Minor;
            public int Build;
        }

        /// <summary>
        /// Cache for AppVersion; null until the first read parses the file version.
        /// </summary>
        private static Version _Version;
        #endregion

        /// <summary>
        /// Initializes the singleton application object.  This is the first line of authored code
        /// executed, and as such is the logical equivalent of main() or WinMain().
        /// </summary>
        public App()
        {
                // The three exception handlers are attached here, before OnLaunched runs, so
                // failures during launch and window setup are logged as well.
                InitializeComponent();

            this.UnhandledException += App_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
        }

        public static App.Version AppVersion
        {
            get
            {
                if (_Version == null)
                {
                        var ass = typeof(App).GetTypeInfo().Assembly;

                    var attrib = (AssemblyFileVersionAttribute)ass.GetCustomAttribute (typeof(AssemblyFileVersionAttribute));
                        string[] versions = attrib.Version.Split('.');

                        App._Version = new App.Version
                        {
                                Major = Convert.ToInt32(versions[0]),
                                Minor = Convert.ToInt32(versions[1]),
                                Build = Convert.ToInt32(versions[2])
                        };
                }

                return _Version;
            }
        }

        #region for post Win 10.0.1
        /// <summary>
        /// The one main window, set in OnLaunched and read by every handler, dialog and activation
        /// path below; none of them can run usefully before launch has assigned it.
        /// </summary>
        public static Microsoft.UI.Xaml.Window m_window { get; private set; }

        /// <summary>
        /// Written by the dispatcher callback at the end of OnLaunched. It keeps its earlier value
        /// when no CoreWindow is available and becomes None when the read throws a COMException.
        /// </summary>
        public static DisplayOrientations orientation { get; private set; }
        #endregion

        /// <summary>
        /// Formats the HResult as eight uppercase hex digits, so an HResult of 0x1F is traced as
        /// 0x0000001F, followed by the exception message.
        /// </summary>
        private static void LogComException(string operation, COMException ex) =>
            CLogTrace.Instance.Trace($"{operation}: COMException 0x{ex.HResult:X8} - {ex.Message}");

        /// <summary>
        /// Invoked when the application is launched normally by the end user.  Other entry points
        /// will be used such as when the application is launched to open a specific file.
        /// </summary>
        /// <param name="e">Details about the launch request and process.</param>
        protected override void OnLaunched(LaunchActivatedEventArgs e)
        {
                // Activations redirected to this running instance arrive through this event,
                // handled by OnActivatedEvent, which depends on m_window being set just below.
                var appInstance = AppInstance.GetCurrent();
                appInstance.Activated += OnActivatedEvent;
            App.m_window = new MainWindow();
            App.m_window.Closed += OnWindowClosed;

            // Bounds are restored only when all four keys written by OnWindowClosed exist. If the
            // window was closed at 1200x800 with its corner at (100, 50), the next launch resizes
            // to 1200x800 and moves to (100, 50); on a first run nothing is stored and the default
            // size applies.
            var localSettings = ApplicationData.Current.LocalSettings;

            if (localSettings.Values.TryGetValue("WindowWidth", out var w) &&
                localSettings.Values.TryGetValue("WindowHeight", out var h) &&
                localSettings.Values.TryGetValue("WindowX", out var x) &&
                localSettings.Values.TryGetValue("WindowY", out var y))
            {
                var width = Convert.ToInt32(w);
                var height = Convert.ToInt32(h);
                var left = Convert.ToInt32(x);
                var top = Convert.ToInt32(y);

                // Resize and Move live on AppWindow, so the XAML window is mapped to its native
                // handle, then to a WindowId, then to its AppWindow.
                var hWnd = WinRT.Interop.WindowNative.GetWindowHandle(App.m_window);
                var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
                var appWindow = Microsoft.UI.Windowing.AppWindow.GetFromWindowId(windowId);

                appWindow.Resize(new Windows.Graphics.SizeInt32(width, height));
                appWindow.Move(new Windows.Graphics.PointInt32(left, top));
            }
            
            // The window is activated before Welbetix.Init so it is visible while initialization
            // runs; it is activated again further down after the first page is in place.
            App.m_window.Activate();

            // Initialization runs only when the previous execution state is not Running, so a
            // launch that reaches an instance still running does not initialize the library a
            // second time.
            if (e.UWPLaunchActivatedEventArgs.PreviousExecutionState != Windows.ApplicationModel.Activation.ApplicationExecutionState.Running)
            {
                Welbetix.Init(App.AppName, App.AppVersion.Major, App.AppVersion.Minor, App.AppVersion.Build);
            }

            // Reuses the frame that MainWindow already provides. A new frame, with the
            // navigation-failure log attached, is made and set as window content only when
            // MainWindow has none.
            var rootFrame = (m_window as MainWindow).contenFrame;
            if (rootFrame == null)
            {
                                rootFrame = new Frame();
                                rootFrame.NavigationFailed += OnNavigationFailed;
                                var previousExecutionState = e.UWPLaunchActivatedEventArgs.PreviousExecutionState;

                                // Place the frame in the current Window
                                m_window.Content = rootFrame;
            }

            // An empty frame means a first start, which shows SplashPage with the launch
            // arguments. A frame with content means the app is already showing pages, so only a
            // contact-tile launch is acted on, and it returns before the second Activate.
            if (rootFrame.Content == null)
            {
                                    if (!rootFrame.Navigate(typeof(SplashPage), e))
                                        {
                                            CLogTrace.Instance.Log("Failed to create initial page");
                                        }
            }
            else
            {
                if (HandleContactTile(e.UWPLaunchActivatedEventArgs.Arguments, e.UWPLaunchActivatedEventArgs.TileId, e, rootFrame))
                {
                    return;
                }
            }

            // Ensure the current window is active
            m_window.Activate();

            // The orientation read is queued on the UI dispatcher because
            // DisplayInformation.GetForCurrentView needs a view on the calling thread; it is
            // attempted only when Window.Current exposes a CoreWindow.
            UIDispatcher.ExecuteAsync(() =>
            {
                try
                {
                    if (Window.Current?.CoreWindow != null)
                    {
                        orientation = DisplayInformation.GetForCurrentView().CurrentOrientation;
                    }
                }
                catch (COMException)
                {
                    orientation = DisplayOrientations.None;
                }
            });
        }

        /// <summary>
        /// Opens the contact of a pinned contact tile (or the sign-in when not signed in).
        /// </summary>
        private bool HandleContactTile(string arguments, string tileId, object args, Frame rootFrame)
        {
            // Lowercasing makes the check case-insensitive, so "ContactTile" also matches. Any
            // other argument returns false, and OnLaunched then carries on with its normal
            // activation.
            if (arguments.ToLower() != "contacttile")
            {
                return false;
            }
            // For a registered account, the tile id is used as the key to look up the pinned
            // contact.
            if (vccb.state.AccountState == AccountStateEnum.Registered)
            {
                Contact c = ContactList.Instance.Get(tileId);

                if (c != null)
                {
                    // The list holds the contact first and a destination string second, the same
                    // shape OnActivated builds for a dialed number; here the destination is left
                    // blank.
                    var parameters = new List<Object>();
                    parameters.Add(c);
                    parameters.Add("");

                    // If the page on top already shows this same contact, GoBack pops it first, so
                    // the navigation below replaces it rather than stacking a second copy of the
                    // same contact on the back stack.
                    if(rootFrame.CurrentSourcePageType == typeof(ContactDetailsPage) && ((ContactDetailsPage) rootFrame.Content).CurrentContact == c)
                    {
                        rootFrame.GoBack();
                    }
                    if(rootFrame.CurrentSourcePageType == typeof(NonContactDetailsPage) && ((NonContactDetailsPage) rootFrame.Content).CurrentContact == c)
                    {
                        rootFrame.GoBack();
                    }

                    if (!rootFrame.Navigate(typeof(ContactDetailsPage), parameters))
                    {
                        CLogTrace.Instance.Log("Failed to create contact detail page");
                    }
                }
                else
                {
                    CLogTrace.Instance.Log("No contact belongs to the clicked tile");
                }
            }
            else
            {
                // Without a registered account, the activation arguments go to the sign-in flow:
                // an open StartPage receives them directly, otherwise StartPage is navigated to
                // with them.
                var page = rootFrame.Content as StartPage;
                if (page != null)
                {
                    page.FromContactTileNotification(args);
                }
                else
                {
                    if (!rootFrame.Navigate(typeof(StartPage), args))
                    {
                        CLogTrace.Instance.Log("Failed to create start page");
                    }
                }
            }
            // Returns true for every contact-tile launch, including when no contact matched the
            // tile id, so OnLaunched returns without its later Activate.
            return true;
        }

        /// <summary>
        /// Saves the window's outer size and screen position under the four LocalSettings keys that
        /// OnLaunched reads back. A COMException while reaching the AppWindow is logged and leaves
        /// the earlier values in place.
        /// </summary>
        private void OnWindowClosed(object sender, WindowEventArgs args)
        {
            if (m_window != null)
            {
                try
                {
                    var hWnd = WinRT.Interop.WindowNative.GetWindowHandle(m_window);
                    var windowId = Microsoft.UI.Win32Interop.GetWindowIdFromWindow(hWnd);
                    var appWindow = Microsoft.UI.Windowing.AppWindow.GetFromWindowId(windowId);

                    var size = appWindow.Size;
                    var position = appWindow.Position;

                    var localSettings = ApplicationData.Current.LocalSettings;
                    // The values are stored as integers and read back with Convert.ToInt32, so all
                    // four keys must be written together for the restore to apply.
                    localSettings.Values["WindowWidth"] = size.Width;
                    localSettings.Values["WindowHeight"] = size.Height;
                    localSettings.Values["WindowX"] = position.X;
                    localSettings.Values["WindowY"] = position.Y;
                }
                catch (COMException comEx)
                {
                    LogComException("OnWindowClosed.AppWindow", comEx);
                }
            }
        }

        /// <summary>
        /// Handles exceptions raised on the XAML UI thread. Because async void returns at the
        /// await, the handler finishes logging before the dialog is closed.
        /// </summary>
        private async void App_UnhandledException(object sender, Microsoft.UI.Xaml.UnhandledExceptionEventArgs e)
        {
            e.Handled = true; // the app stays up to show the apology below
            // The crash log and the trace are written before any UI work, so the exception is
            // recorded even when the dialog below cannot be shown.
            Welbetix.WriteCrashLog("App UnhandledException", e.Exception);
            CLogTrace.Instance.Trace("App_UnhandledException: {0} \n\n", e.Exception);
            var dialog = new ContentDialog
            {
                Title = "Oops, the application ran into a problem",
                Content = "We are very sorry to see this but it seems something went wrong.\n" +
                    "We are working hard to fix all problems.\n\r\n" +
                    "If the problem persist, please take a minute to contact the helpdesk of your VOIP provider.",
                CloseButtonText = "OK"
            };
            try
            {
                // A ContentDialog in WinUI needs the XamlRoot of the window content; when the
                // window has no content yet, the apology is skipped and only traced.
                var xamlRoot = App.m_window?.Content?.XamlRoot;
                if (xamlRoot == null)
                {
                    CLogTrace.Instance.Trace("App_UnhandledException.ShowDialog: XamlRoot is null");
                    return;
                }
                dialog.XamlRoot = xamlRoot;

                var result = await dialog.ShowAsync();
            }
            catch (COMException comEx)
            {
                LogComException("App_UnhandledException.ShowDialog", comEx);
            }
            catch (Exception ex)
            {
                CLogTrace.Instance.Trace("App_UnhandledException.ShowDialog: {0}", ex);
            }
        }


        /// <summary>
        /// ExceptionObject is passed to the crash log as it is; the cast with "as" gives null for a
        /// thrown object that is not an Exception, and the trace then receives null.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e)
        {
            Welbetix.WriteCrashLog("CurrentDomain UnhandledException", e.ExceptionObject);
            CLogTrace.Instance.Trace("UnhandledException: {0} \n\n", e.ExceptionObject as Exception);
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
              // Logs exceptions from faulted tasks whose exceptions were never observed, to both
              // the crash log and the trace.
              Welbetix.WriteCrashLog("TaskScheduler UnobservedTaskException", e.Exception);
            CLogTrace.Instance.Trace("UnobservedTaskException: {0} \n\n", e.Exception);
        }

        private void CurrentDomain_FirstChanceException(object sender, System.Runtime.ExceptionServices.FirstChanceExceptionEventArgs e)
        {
            if (e.Exception is COMException comEx)
            {
                string errorDescription = $"0x{comEx.HResult:X}";
                string fullDetails = (!string.IsNullOrEmpty(comEx.Message) ? comEx.Message : "No message") + "\nStackTrace: " + comEx.StackTrace;

                // Common HRESULT codes with descriptions
                if (comEx.HResult == unchecked((int)0x80070490)) errorDescription = "Element not found";
                else if (comEx.HResult == unchecked((int)0x80070002)) errorDescription = "File not found";
                else if (comEx.HResult == unchecked((int)0x80070005)) errorDescription = "Access denied";
                else if (comEx.HResult == unchecked((int)0x8007001F)) errorDescription = "Device not functioning";
                else if (comEx.HResult == unchecked((int)0x80040154)) errorDescription = "Class not registered";
                else if (comEx.HResult == unchecked((int)0x8007000E)) errorDescription = "Out of memory";

                CLogTrace.Instance.Trace("CurrentDomain_FirstChanceException: COMException " + errorDescription + " - " + fullDetails);
                return;
            }

            CLogTrace.Instance.Trace("CurrentDomain_FirstChanceException: {0} \n\n", e.Exception);
        }

        /// <summary>
        /// Invoked when Navigation to a certain page fails
        /// </summary>
        /// <param name="sender">The Frame which failed navigation</param>
        /// <param name="e">Details about the navigation failure</param>
        void OnNavigationFailed(Object sender, NavigationFailedEventArgs e)
        {
            // Traces the full type name of the page that failed to load, e.g.
            // WelbeTix.Pages.SplashPage.
            CLogTrace.Instance.Trace("Failed to load Page " + e.SourcePageType.FullName);
        }

        void OnActivatedEvent(object sender, AppActivationArguments args)
        {
            // Raised in the running instance (Welbetix.Init has run), on a background thread, for an activation
            // redirected by Program.Main. args reads from the redirecting process, which exits once this returns:
            // wait until OnActivated has read it on the UI thread.
            using (var handled = new System.Threading.ManualResetEventSlim())
            {
                // The finally sets the event even when OnActivated throws, so the background
                // thread never waits forever. If TryEnqueue returns false, nothing was queued and
                // the handler returns at once without waiting.
                if (m_window.DispatcherQueue.TryEnqueue(() => { try { OnActivated(args); } finally { handled.Set(); } }))
                {
                    handled.Wait();
                }
            }
        }

        void OnActivated(AppActivationArguments args)
        {
            // Runs on the UI thread through OnActivatedEvent and repeats OnLaunched's frame logic.
            // An empty frame shows SplashPage; a frame with content handles Launch and Protocol
            // activations.
            var rootFrame = (m_window as MainWindow).contenFrame;
            // Do not repeat app initialization when the Window already has content
            if (rootFrame == null)
            {
                rootFrame = new Frame();
                m_window.Content = rootFrame;
            }

            if (rootFrame.Content == null)
            {
                // When the navigation stack isn't restored navigate to the first page,
                // configuring the new page by passing required information as a navigation
                // parameter
                if (!rootFrame.Navigate(typeof(WelbeTix.Pages.SplashPage), args))
                {
                    CLogTrace.Instance.Trace("Failed to create initial page");
                }
            }
            else
            {
                // the running window comes forward (the paths below return before the Activate at the end)
                m_window.Activate();

                // For a Launch activation, Data is cast to the launch arguments so the tile id and
                // arguments can be passed to HandleContactTile; its result is ignored because the
                // method returns anyway at the end of this branch.
                if (args.Kind == ExtendedActivationKind.Launch)
                {
                    var launchArgs = (Windows.ApplicationModel.Activation.ILaunchActivatedEventArgs)args.Data;
                    HandleContactTile(launchArgs.Arguments, launchArgs.TileId, args, rootFrame);
                }
                if (args.Kind == ExtendedActivationKind.Protocol)
                {
                    var protocolArgs = (Windows.ApplicationModel.Activation.ProtocolActivatedEventArgs)args.Data;
                    if (protocolArgs != null)
                    {
                        // The first three characters of the URI are taken as the scheme and
                        // everything after the fourth character, unescaped, as the number. For
                        // "tel:%2B3120" this gives scheme "tel" and number "+3120".
                        string scheme = protocolArgs.Uri.AbsoluteUri.Substring(0, 3).ToLower();
                        string NumberToDial = Uri.UnescapeDataString(protocolArgs.Uri.AbsoluteUri.Substring(4));

                        // An empty number skips both the tel path and the generic path, ending at
                        // the return below.
                        if (!string.IsNullOrEmpty(NumberToDial))
                        {
                            var contact = ContactList.Instance.GetByPhoneNr(NumberToDial);

                            // A tel URI asks to call right away: with a registered account,
                            // MakeCall shows a confirmation first; without one, the activation is
                            // handed to StartPage. The return keeps the generic path below from
                            // running as well.
                            if (scheme == "tel")
                            {
                                // The shared synchronization lock is held while the account state
                                // is read and pages are navigated; MessageBoxRT_protocolStartCall
                                // takes the same lock after its dialog.
                                lock (vsn.ng.synchronization)
                                {
                                    using (CLogTrace.FunctionEntry())
                                    {
                                        if (vccb.state.AccountState == AccountStateEnum.Registered)
                                        {
                                            var destination = Uri.UnescapeDataString(protocolArgs.Uri.AbsoluteUri.Substring(4));

                                            if (!string.IsNullOrEmpty(destination))
                                            {
                                                var targetContact = ContactList.Instance.GetByPhoneNr(destination);
                                                MakeCall(targetContact,destination);
                                            }
                                            else
                                            {
                                                CLogTrace.Instance.Log("The number we are supposed to call is empty.");
                                            }
                                        }
                                        else
                                        {
                                            var page = rootFrame.Content as StartPage;
                                            if (page != null)
                                            {
                                                page.FromPeopleHubNotification(args);
                                            }
                                            else
                                            {
                                                if (!rootFrame.Navigate(typeof(StartPage), args))
                                                {
                                                    CLogTrace.Instance.Trace("Failed to create start page");
                                                }
                                            }
                                        }

                                        return;
                                    }
                                }
                            }

                            // Any other protocol opens a page for the number instead of calling
                            // it, again only for a registered account.
                            lock (vsn.ng.synchronization)
                            {
                                using (CLogTrace.FunctionEntry())
                                {
                                    // When someone clicks on a contact in the contact card or if someone starts an app with a number to call, this code is executed

                                    if (vccb.state.AccountState == AccountStateEnum.Registered)
                                    {
                                       string destination = Uri.UnescapeDataString(protocolArgs.Uri.AbsoluteUri.Substring(4));

                                        Contact targetContact = null;
                                        if (!string.IsNullOrEmpty(destination))
                                        {
                                            targetContact = ContactList.Instance.GetByPhoneNr(destination);
                                        }
                                        else
                                        {
                                            CLogTrace.Instance.Log("The number we are supposed to call is empty.");
                                        }

                                        // As in HandleContactTile, a details page already showing
                                        // the same contact is popped first, so the new navigation
                                        // replaces it.
                                        if (rootFrame.CurrentSourcePageType == typeof(ContactDetailsPage) && ((ContactDetailsPage) rootFrame.Content).CurrentContact == targetContact)
                                        {
                                            rootFrame.GoBack();
                                        }
                                        if (rootFrame.CurrentSourcePageType == typeof(NonContactDetailsPage) && ((NonContactDetailsPage) rootFrame.Content).CurrentContact == targetContact)
                                        {
                                            rootFrame.GoBack();
                                        }

                                        // A number found in the contact list opens
                                        // ContactDetailsPage with the contact and the number, so
                                        // the page can show which number was requested. An unknown
                                        // number opens NonContactDetailsPage with only the number
                                        // string.
                                        if (targetContact != null)
                                        {
                                            // tel number belongs to a contact
                                            // open contactdetail page and modify phone number (if so)
                                            var parameters = new List<object>();
                                            parameters.Add(targetContact);
                                            parameters.Add(destination);
                                            if (!rootFrame.Navigate(typeof(ContactDetailsPage), parameters))
                                            {
                                                CLogTrace.Instance.Log("Failed to create start page");
                                            }
                                        }
                                        else
                                        {
                                            // tel number is new to the system

                                            // open new contact detail page, with only edit possible
                                            // use contact "lite" page
                                            // and set phone number
                                            if (!rootFrame.Navigate(typeof(NonContactDetailsPage), NumberToDial))
                                            {
                                                CLogTrace.Instance.Log("Failed to create contact detail page");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Without a registered account, the activation is passed
                                        // to StartPage, reusing an open one through
                                        // FromPeopleHubNotification.
                                        var page = rootFrame.Content as StartPage;
                                        if (page != null)
                                        {
                                            page.FromPeopleHubNotification(args);
                                        }
                                        else
                                        {
                                            if (!rootFrame.Navigate(typeof(StartPage), args))
                                            {
                                                CLogTrace.Instance.Log("Failed to create start page");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                return;
            }

            // Ensure the current window is active
            m_window.Activate();
        }

        /// <summary>
        /// makes a call to the destination specified. This will either open the contact detail page
        /// for the respective contact, or for a new contact, and automatically dial the NumberTodial
        /// </summary>
        /// <param name="contact">The Contact to dial</param>
        /// <param name="NumberToDial">The Phone number to dial</param>
        
        public void MakeCall(Contact contact, string NumberToDial)
        {
            using (CLogTrace.FunctionEntry())
            {
                // An unknown number gets a throwaway contact of type Unknown whose single Home
                // number and display name are both the number, so the confirmation and the call
                // page have a contact to show.
                if (contact == null)
                {
                    contact = new Contact();
                    contact.eContactType = EContactType.Unknown;
                    contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, NumberToDial));
                    contact.Name = NumberToDial;
                }

                // The dialog shows the raw number, e.g. "+3120 will be called, are you sure?".
                string Title = "Other program initiated a call";
                string Content = NumberToDial + " will be called, are you sure?";

                MessageBoxRT_protocolStartCall(Title, Content, contact, NumberToDial);
            }
        }

        /// <summary>
        /// Shows the confirmation dialog and, only after it closes, starts the call. If the dialog
        /// cannot be shown, it is logged and no call is made.
        /// </summary>
        private async void MessageBoxRT_protocolStartCall(string Title, string Content, Contact contact, string NumberToDial)
        {
            var dialog = new ContentDialog
            {
                Title = Title,
                Content = Content
            };

            dialog.PrimaryButtonText = "OK";
            
            // Set to true only by the OK button; Cancel or any other way of closing the dialog
            // leaves it false, and no call is placed.
            Boolean ok = false;
            dialog.PrimaryButtonClick += delegate
            {
                ok = true;  
            };

            dialog.SecondaryButtonText = "Cancel";
            dialog.SecondaryButtonClick += delegate
            {
                ok = false;
            };

            // The frame is read before the await so the call page is navigated in the frame that
            // existed when the dialog opened.
            var rootFrame = (App.m_window as MainWindow)?.contenFrame;

            try
            {
                var xamlRoot = App.m_window?.Content?.XamlRoot;
                if (xamlRoot == null)
                {
                    CLogTrace.Instance.Trace("MessageBoxRT_protocolStartCall.ShowDialog: XamlRoot is null");
                    return;
                }
                dialog.XamlRoot = xamlRoot;

                var result = await dialog.ShowAsync();
            }
            catch (COMException comEx)
            {
                LogComException("MessageBoxRT_protocolStartCall.ShowDialog", comEx);
                return;
            }
            catch (Exception ex)
            {
                CLogTrace.Instance.Trace("MessageBoxRT_protocolStartCall.ShowDialog: {0}", ex);
                return;
            }

            // The account state is checked again after the dialog, under the shared lock, because
            // registration can change while the user is still deciding.
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (ok && vccb.state.AccountState == AccountStateEnum.Registered)
                    {
                        if (rootFrame == null)
                        {
                            CLogTrace.Instance.Log("MessageBoxRT_protocolStartCall: rootFrame is null");
                            return;
                        }

                        // Navigation is queued on the UI dispatcher with a NavigationParameter
                        // carrying both the contact and the number to dial, which ActiveCallPage
                        // reads to start the call.
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            if (!rootFrame.Navigate(typeof(ActiveCallPage), new ActiveCallPage.NavigationParameter() { Contact = contact, Destination = NumberToDial }))
                            {
                                CLogTrace.Instance.Log("Failed to create active call page");
                            }
                        });
                    }
                }
            }
        }
    }
}
