/*
 * Drives the start screen. It shows or hides the contact list based on how many contacts there
 * are, and binds recent-call history while the account is signed in. It also routes call, message,
 * history, sign-in and pin-to-Start requests to other pages, dialogs and the shell. Event
 * subscriptions made in pageRoot_Loaded are undone in pageRoot_Unloaded, and handlers that may be
 * raised off the UI thread queue their control updates through UIDispatcher.ExecuteAsync. Most
 * handlers take the ng.synchronization lock before touching account or contact state.
 * Frame_Navigating filters navigations using a flag set by mouse side buttons, and two right-tap
 * handlers share one timer and counter that open a debug page after a burst of taps.
 */
using System;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Media;
using Windows.System;
using Vsn.Ng.LogTrace;
using Windows.ApplicationModel.Email;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml.Input;
using System.Linq;
using Windows.UI.StartScreen;
using System.Collections.Generic;
using WelbeTix.Code;
using WelbeTix.Controls;
using Vsn.Vccb;

using WelbeTix.Common;
using Windows.UI.ViewManagement;
using Vsn.Ng.Connections.AutoLogin;
using Microsoft.UI.Xaml.Navigation;
using vsn;

namespace WelbeTix.Pages
{
    public sealed partial class StartPage : LayoutAwarePage
    {
        /// <summary>
        /// Bounds the tap burst that opens the debug page. The first tap starts it with a
        /// five-second interval, and its tick resets the count, so all taps of a burst must land
        /// within that window.
        /// </summary>
        private DispatcherTimer _Timer = new DispatcherTimer();
        /// <summary>
        /// Number of taps in the current burst. It is 0 when no burst is running and 1 right after
        /// the first tap.
        /// </summary>
        private int _NumberOfDebugTaps;
        /// <summary>
        /// Set when a mouse side button is pressed. Frame_Navigating clears it on the next
        /// navigation, so it marks only the navigation that directly follows the press.
        /// </summary>
        private bool NavigationFromMouseButtonClick;
        /// <summary>
        /// Contact most recently added to the contacts control's selection; the pin and unpin
        /// button acts on this contact.
        /// </summary>
        private WelbeTix.Code.Contact _Contact;
        /// <summary>
        /// Sign-in popup that is currently open, or null. ShowSignInPopUp uses it to close an older
        /// popup before opening a new one.
        /// </summary>
        private WelbeTix.Controls.ContentPopup popup;

        public StartPage()
        {
            this.InitializeComponent();
        }


        /// <summary>
        /// Populates the page with content passed during navigation.  Any saved state is also
        /// provided when recreating a page from a prior session.
        /// </summary>
        /// <param name="navigationParameter">The parameter value passed to
        /// <see cref="Frame.Navigate(Type, Object)"/> when this page was initially requested.
        /// </param>
        /// <param name="pageState">A dictionary of state preserved by this page during an earlier
        /// session.  This will be null the first time a page is visited.</param>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            // Re-enables focus on the settings control, which ShowSignInPopUp also does after its
            // popup closes.
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    theSettingsControl.FocusAllowed = true;
                }
            }
        }

        /// <summary>
        /// Preserves state associated with this page in case the application is suspended or the
        /// page is discarded from the navigation cache.  Values must conform to the serialization
        /// requirements of <see cref="SuspensionManager.SessionState"/>.
        /// </summary>
        /// <param name="pageState">An empty dictionary to be populated with serializable state.</param>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }

        #region Page level event handlers

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                // Each subscription made here has a matching removal in pageRoot_Unloaded. The
                // lock keeps the signed-in check and the history binding in step with
                // Account_StateChanged, which takes the same lock.
                ContactList.Instance.Changed += ContactList_Changed;
                vccb.account.StateChanged += Account_StateChanged;
                // If the account was already signed in before the page loaded, no SignedIn change
                // will arrive, so history is bound here directly.
                if (vccb.state.AccountState == State.AccountStateEnum.SignedIn)
                {
                    theRecentlyCalledContactsControl.BindHistory();
                }
            }
            _Timer.Tick += _Timer_Tick;
            theSettingsControl.TheCallControl = theCallControl;
            // The version info page is shown at most once per new application version. The stored
            // version is updated first, so later loads of the same version skip this block even
            // when the setting is on.
            if (Settings.LastStartedVersion != ng.ApplicationVersion)
            {
                Settings.LastStartedVersion = ng.ApplicationVersion;
                if (Settings.ShowVersionInfoOnStartUp)
                {
                    UIDispatcher.ExecuteAsync(() => Frame.Navigate(typeof(VersionInfoPage)));
                }
            }
            // The count is taken before queuing, so the queued update uses this snapshot. Zero
            // contacts hides both the heading and the list; any other count shows them.
            int Count = ContactList.Instance.Collection.Count();
            UIDispatcher.ExecuteAsync(() =>
            {
                if (Count == 0)
                {
                    tbAllContacts.Visibility = Visibility.Collapsed;
                    theContactsControl.Visibility = Visibility.Collapsed;
                }
                else
                {
                    tbAllContacts.Visibility = Visibility.Visible;
                    theContactsControl.Visibility = Visibility.Visible;
                }
            });
            // Registered on the frame so that every navigation from this page passes through
            // Frame_Navigating.
            Frame.Navigating += Frame_Navigating;
        }

        private void ContactList_Changed(object sender, EventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Same show/hide rule as pageRoot_Loaded, rerun whenever the contact list reports
                // a change. The count is read on the raising thread, and only the control updates
                // are queued.
                int Count = ContactList.Instance.Collection.Count();
                UIDispatcher.ExecuteAsync(() =>
                {
                    lock (ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            if (Count == 0)
                            {
                                tbAllContacts.Visibility = Visibility.Collapsed;
                                theContactsControl.Visibility = Visibility.Collapsed;
                            }
                            else
                            {
                                tbAllContacts.Visibility = Visibility.Visible;
                                theContactsControl.Visibility = Visibility.Visible;
                            }
                        }
                    }
                });
            }
        }

        /// <summary>
        /// Attached in Account_StateChanged while the last contact has not yet arrived, and
        /// detached on Idle, NotInitialized or unload. The body only traces entry.
        /// </summary>
        private void ContactList_LastContactReceived(object sender)
        {
            using (CLogTrace.FunctionEntry())
            {
            }
        }

        #endregion

        #region Event handlers

        public void MakeCall(Contact contact, String NumberToDial)
        {
            using (CLogTrace.FunctionEntry())
            {
                // A caller with no matching contact gets a placeholder: unknown type, with the
                // dialled number as both its only home number and its name. For example, dialling
                // 0123 yields a contact named 0123.
                if (contact == null)
                {
                    contact = new Contact();
                    contact.eContactType = EContactType.Unknown;
                    contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, NumberToDial));
                    contact.Name = NumberToDial;
                }
                // The call is never placed directly. The user confirms in a dialog first, and the
                // dialog method then also checks sign-in.
                String Title = "Other program initiated a call";
                String Content = NumberToDial + " will be called, are you sure?";
                MessageBoxRT_protocolStartCall(Title, Content, contact, NumberToDial);
            }
        }

        async private void MessageBoxRT_protocolStartCall(String Title, String Content, Contact contact, String NumberToDial)
        {
            // The frame is read from the main window before the await, and that frame, not this
            // page's Frame, receives the navigation.
            var rootFrame = ((MainWindow)App.m_window).contenFrame;

            // Stays false unless the primary button is pressed, so closing the dialog any other
            // way counts as cancel.
            bool ok = false;
            ContentDialog dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content,
                PrimaryButtonText = "OK",
                SecondaryButtonText = "Cancel"
            };
            dialog.PrimaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                ok = true;
            };

            dialog.SecondaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                ok = false;
            };
            // A ContentDialog needs a XamlRoot before it can be shown in a desktop window; here it
            // is taken from the main window's content.
            dialog.XamlRoot = App.m_window.Content.XamlRoot;

            await dialog.ShowAsync();
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Both conditions are checked after the dialog closes, so if the account
                    // leaves the signed-in state while the dialog is open, no call page opens.
                    if (ok && vccb.state.AccountState == State.AccountStateEnum.SignedIn)
                    {
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            // ActiveCallPage receives the contact and the dialled number. A
                            // refused navigation raises an exception inside the queued action.
                            if (!rootFrame.Navigate(typeof(WelbeTix.Pages.ActiveCallPage), new ActiveCallPage.NavigationParameter() { Contact = contact, Destination = NumberToDial }))
                            {
                                throw new Exception("Failed to create active call page");
                            }
                        });
                    }
                }
            }
        }



        public void SendSms(Contact contact, String NumberToDial)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Same placeholder rule as MakeCall: an unknown-type contact named after the
                // number, with that number as its home phone.
                if (contact == null)
                {
                    contact = new Contact();
                    contact.eContactType = EContactType.Unknown;
                    contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, NumberToDial));
                    contact.Name = NumberToDial;
                }
                // ContactDetailsPage receives a two-item list in this order: the contact, then the
                // number.
                List<object> NavigationParameters = new List<object>();
                NavigationParameters.Add(contact);
                NavigationParameters.Add(NumberToDial);
                UIDispatcher.ExecuteAsync(() =>
                {
                    if (!base.Frame.Navigate(typeof(WelbeTix.Pages.ContactDetailsPage), NavigationParameters))
                    {
                        throw new Exception("Failed to create contact detail page");
                    }
                });
            }
        }

        private void Account_StateChanged(object sender, CAccount.StateChangedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                // The handler may be raised off the UI thread, so the whole state switch runs in a
                // queued action, and that action takes the lock itself.
                UIDispatcher.ExecuteAsync(() =>
                {
                    lock (ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            // SignedIn binds history. If the contact list has not yet delivered
                            // its last contact, it also subscribes to that event.
                            if (e.NewState == CAccount.StateChangedEventArgs.StateEnum.SignedIn)
                            {
                                theRecentlyCalledContactsControl.BindHistory();
                                if (!ContactList.Instance.LastContactHasBeenReceived)
                                {
                                    ContactList.Instance.LastContactReceived += ContactList_LastContactReceived;
                                }
                            }
                            else if (e.NewState == CAccount.StateChangedEventArgs.StateEnum.Idle ||
                                        e.NewState == CAccount.StateChangedEventArgs.StateEnum.NotInitialized)
                            {
                                theRecentlyCalledContactsControl.UnBindHistory();
                                ContactList.Instance.LastContactReceived -= ContactList_LastContactReceived;
                                ContactList.Instance.LastContactHasBeenReceived = false;
                            }
                            else
                            {
                                theRecentlyCalledContactsControl.UnBindHistory();
                            }
                        }
                    }
                });
            }
        }

        #endregion

        #region BackButton and Unusual navigation

        void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // SourcePageType is the page being navigated to, so this blocks going back to the
            // splash page.
            if ((e.NavigationMode == NavigationMode.Back) && e.SourcePageType == Type.GetType("WelbeTix.Pages.SplashPage"))
                e.Cancel = true;

            // A side-button navigation to either active-call page is cancelled when there is
            // neither a VoIP call nor a call-back call; if either call is present, the navigation
            // goes ahead.
            if ((NavigationFromMouseButtonClick && e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallPage")) ||
                (NavigationFromMouseButtonClick && e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallBackPage")))
            {
                if (ActiveCalls.Instance.ActiveVoipCall == null && ActiveCalls.Instance.ActiveCallBackCall == null)
                    e.Cancel = true;                            // Don't show an active call page. There is no active call.
            }
            // The flag is cleared on every navigation, cancelled or not, so one button press
            // affects at most one navigation.
            NavigationFromMouseButtonClick = false;
        }

        #endregion

        #region Callerid add

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Mirrors the subscriptions made in pageRoot_Loaded and Account_StateChanged,
                    // so the contact list and account stop calling into this page once it is
                    // unloaded.
                    Frame.Navigating -= Frame_Navigating;
                    ContactList.Instance.Changed -= ContactList_Changed;
                    vccb.account.StateChanged -= Account_StateChanged;
                    ContactList.Instance.LastContactReceived -= ContactList_LastContactReceived;
                }
            }
        }

        /// <summary>
        /// Callback from SettingsControl when the hyperlink is clicked on
        /// </summary>
        void SettingsControl_CallerIdHyperlinkClick(Object sender)
        {
            Misc.Navigate(typeof(WelbeTix.Pages.OptionsPage), null);
        }

        private void hbCallHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // History is reachable only while signed in; otherwise a dialog explains why.
                    if (vccb.state.AccountState == State.AccountStateEnum.SignedIn)
                    {
                        base.Frame.Navigate(typeof(HistoryPage));
                    }
                    else
                    {
                        MessageBoxRT("Not signed in", "Please sign in to view the call history.");
                    }
                }
            }
        }

        /// <summary>
        /// Shows a one-button dialog without making callers wait. Because it is async void, callers
        /// continue at once and get no result back.
        /// </summary>
        private async void MessageBoxRT(String Title, String Content)
        {
            ContentDialog dialog = new ContentDialog()
            {
                Title = Title,
                Content = Content,
                CloseButtonText = "OK"
            };
            // Uses this page's XamlRoot, whereas MessageBoxRT_protocolStartCall uses the main
            // window's.
            dialog.XamlRoot = this.XamlRoot;
            await dialog.ShowAsync();
        }

        #endregion

        private void theContactsControl_ContactSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Removals are handled before additions. When one contact replaces another,
                    // the bar is first disabled and closed, then re-enabled and opened by
                    // ToggleAppBarButton.
                    if (e.RemovedItems.Count != 0)
                    {
                        PageAppBar.IsEnabled = false;
                        PageAppBar.IsOpen = false;
                    }

                    if (e.AddedItems.Count != 0)
                    {
                        // Only the first added item is kept, and the cast requires the control's
                        // items to be Contact objects.
                        _Contact = (Contact)e.AddedItems[0];
                        ToggleAppBarButton();
                    }
                }
            }
        }

        private void PageAppBar_Opened(object sender, object e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Together with PageAppBar_Closed, this ties the bar's open state to
                    // IsEnabled: a disabled bar is closed as soon as it opens, and an enabled bar
                    // is reopened when closed.
                    if (!PageAppBar.IsEnabled)
                    {
                        PageAppBar.IsOpen = false;
                    }
                }
            }
        }

        private void PageAppBar_Closed(object sender, object e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // If the user closes the bar while a contact is selected, it reopens. Code
                    // that wants the bar to stay closed sets IsEnabled to false first.
                    if (PageAppBar.IsEnabled)
                    {
                        PageAppBar.IsOpen = true;
                    }
                }
            }
        }
        private void btnPinAndUnPinToStart_Click(object sender, RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Nothing happens until a contact has been selected. The clicked button is
                    // passed on as the anchor for the shell's confirmation prompt.
                    if (_Contact != null)
                    {
                        HandleSecondaryTile(_Contact, sender);
                    }
                }
            }
        }

        private async void HandleSecondaryTile(Contact contact, object placement)
        {
            // The contact's PinHash is the tile id, so it decides both whether the contact counts
            // as pinned and which tile gets removed.
            if (!SecondaryTile.Exists(contact.PinHash))
            {
                Uri uri = new Uri("ms-appx:///Assets/ContactTile.png");
                Uri uriLogo = new Uri("ms-appx:///Assets/SmallLogo.png");
                SecondaryTile tile = new SecondaryTile(contact.PinHash, contact.Name, "contacttile", uri, TileSize.Default);
                // In a desktop app, the tile must be associated with the window handle before its
                // Request call can show the shell prompt.
                WinRT.Interop.InitializeWithWindow.Initialize(tile, WinRT.Interop.WindowNative.GetWindowHandle(App.m_window));
                tile.VisualElements.Square150x150Logo = uri;
                tile.VisualElements.ShowNameOnSquare150x150Logo = true;
                tile.VisualElements.ForegroundText = ForegroundText.Light;
                tile.VisualElements.Square44x44Logo = uriLogo;
                // Awaits the user's choice in a prompt placed above the button. Afterwards the bar
                // is disabled and closed and the selection cleared, whatever the user chose, so
                // pin state is re-read on the next selection.
                await tile.RequestCreateForSelectionAsync(GetElementRect((FrameworkElement)placement), Windows.UI.Popups.Placement.Above);
                PageAppBar.IsEnabled = false;
                PageAppBar.IsOpen = false;
                theContactsControl.ClearSelection();
            }
            else if (SecondaryTile.Exists(contact.PinHash))
            {
                SecondaryTile tileToDelete = new SecondaryTile(contact.PinHash);
                WinRT.Interop.InitializeWithWindow.Initialize(tileToDelete, WinRT.Interop.WindowNative.GetWindowHandle(App.m_window));
                // Same flow as pinning: the delete prompt is anchored above the button, and the
                // bar and selection are reset once it completes.
                await tileToDelete.RequestDeleteForSelectionAsync(GetElementRect((FrameworkElement)placement), Windows.UI.Popups.Placement.Above);
                PageAppBar.IsEnabled = false;
                PageAppBar.IsOpen = false;
                theContactsControl.ClearSelection();
            }
        }

        private void ToggleAppBarButton()
        {
            // Shows exactly one of the pin and unpin buttons, depending on whether a tile with
            // this contact's PinHash exists, then enables and opens the bar. _Contact must be set
            // before this call.
            bool isPinned = SecondaryTile.Exists(_Contact.PinHash);
            if (!isPinned)
            {
                btnPinToStart.Visibility = Visibility.Visible;
                btnUnPinToStart.Visibility = Visibility.Collapsed;
            }
            else
            {
                btnPinToStart.Visibility = Visibility.Collapsed;
                btnUnPinToStart.Visibility = Visibility.Visible;
            }
            PageAppBar.IsEnabled = true;
            PageAppBar.IsOpen = true;
        }

        public static Rect GetElementRect(FrameworkElement element)
        {
            // Maps the element's top-left corner to root coordinates and pairs it with the
            // element's rendered size. For example, a 40 by 30 button whose corner maps to (200,
            // 500) yields Rect(200, 500, 40, 30).
            GeneralTransform buttonTransform = element.TransformToVisual(null);
            Point point = buttonTransform.TransformPoint(new Point());
            return new Rect(point, new Size(element.ActualWidth, element.ActualHeight));
        }

        private void SettingsControl_LoginAttempted(object sender, RoutedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
            }
        }

        public void FromPeopleHubNotification(object navigationParameter)
        {
            using (CLogTrace.FunctionEntry())
            {
                // The popup is skipped while a connection attempt is in progress. In every other
                // account state, including signed in, it is shown.
                if (vccb.state.AccountState != State.AccountStateEnum.Connecting)
                {
                    ShowSignInPopUp();
                }
            }
        }

        public void FromContactTileNotification(object navigationParameter)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Same rule as FromPeopleHubNotification: any state except Connecting opens the
                // sign-in popup.
                if (vccb.state.AccountState != State.AccountStateEnum.Connecting)
                {
                    ShowSignInPopUp();
                }
            }
        }

        private async void ShowSignInPopUp()
        {
            using (CLogTrace.FunctionEntry())
            {
                // At most one sign-in popup is open at a time, because an existing one is closed
                // before the new one is created.
                if (popup != null)
                    popup.Close();
                // The new popup is held both in a local and in the field. After the await, this
                // call reads results from its own popup even if another call has replaced the
                // field in the meantime.
                ContentPopup thisPopup = popup = new ContentPopup(Settings.Username);
                await thisPopup.ShowAsync();
                // Focus returns to the settings control whatever the popup's result.
                theSettingsControl.FocusAllowed = true;
                theSettingsControl.SetFocus();
                if (thisPopup.Result == ContentPopup.EResult.Connect)
                {
                    Settings.Username = thisPopup.Username;
                    // An empty password keeps the previously stored hash; otherwise the stored
                    // value becomes the lowercase MD5 hash of the entry. Either way, logon uses
                    // the stored username and hash.
                    if (thisPopup.Password != "")
                    {
                        Settings.PasswordHash = ng.encryption.md5.Get(thisPopup.Password).Hash.ToLower();
                    }
                    vccb.account.Logon(Settings.Username, Settings.PasswordHash);
                    // The page switches to its Busy visual state once logon has been started.
                    VisualStateManager.GoToState(this, "Busy", true);
                    ng.logtrace.Trace("Connecting...");
                }
                else if (thisPopup.Result == ContentPopup.EResult.Cancel)
                {
                }
                // The field is cleared only if no newer popup took its place during the await.
                if (popup == thisPopup)
                    popup = null;
            }
        }

        public void SubscribeToKeyboard(bool subscribe)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Each call with true adds another pair of handlers, so it needs a matching call
                // with false to remove them.
                InputPane inputPane = InputPane.GetForCurrentView();
                if (subscribe)
                {
                    inputPane.Showing += ShowingHandler;
                    inputPane.Hiding += HidingHandler;
                }
                else
                {
                    inputPane.Showing -= ShowingHandler;
                    inputPane.Hiding -= HidingHandler;
                }
            }
        }

        private void ShowingHandler(InputPane sender, InputPaneVisibilityEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Tells the input pane that the app keeps the focused element visible, so the
                    // system does not shift the page content itself.
                    e.EnsuredFocusedElementInView = true;
                }
            }
        }

        private void HidingHandler(InputPane sender, InputPaneVisibilityEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }

        private void pageTitle_RightTapped(object sender, Microsoft.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Starts the debug gesture. The first right-tap opens a five-second window
                    // with the count at 1, and each later tap in that window logs the count and
                    // then increments it. Touch opens the page on the second tap and a mouse on
                    // the fifth; the timer is then stopped so the next tap starts a fresh burst.
                    if (_Timer.IsEnabled == false)
                    {
                        ng.logtrace.Trace(0, "First Tap");
                        _Timer.Interval = new TimeSpan(0, 0, 5);
                        _Timer.Start();
                        _NumberOfDebugTaps = 1;
                    }
                    else
                    {
                        // The logged value is the count before the increment. The second touch tap
                        // logs 1, then the count becomes 2 and the debug page opens.
                        ng.logtrace.Trace("Tap {0}", _NumberOfDebugTaps++);
                        if (e.PointerDeviceType == PointerDeviceType.Touch)
                        {
                            if (_NumberOfDebugTaps >= 2)
                            {
                                _Timer.Stop();
                                base.Frame.Navigate(typeof(DebugPage));
                            }
                        }
                        else //a mouse
                        {
                            // With a mouse, taps two to five log 1 to 4; the fifth tap raises the
                            // count to 5 and opens the page.
                            if (_NumberOfDebugTaps >= 5)
                            {
                                _Timer.Stop();
                                base.Frame.Navigate(typeof(DebugPage));
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Don't know why the StackPanel is adjusting the orientation.
        /// This is a work around.
        /// </summary>
        private void pageRoot_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Acts only when the size change flips the page into landscape, and then sets the main
            // panel horizontal. For example, going from 600x800 to 800x600 triggers it.
            bool isLandscapeNew = e.NewSize.Width > e.NewSize.Height;
            bool isLandscapeOld = e.PreviousSize.Width > e.PreviousSize.Height;

            if (isLandscapeNew != isLandscapeOld)
            {
                if (isLandscapeNew)
                    _MainStackPanel.Orientation = Orientation.Horizontal;
            }
        }

        private void Grid_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Right-taps outside the window-content region from 120 to 620 in X and 40 to
                    // 100 in Y are ignored; a tap at (300, 70) counts, one at (300, 150) does not.
                    // Inside the region, the same burst rules as pageTitle_RightTapped apply,
                    // sharing the same timer and count.
                    Point TappedPosition = e.GetPosition(App.m_window.Content);
                    if (TappedPosition.X < 120 || TappedPosition.X > 620 ||
                        TappedPosition.Y < 40 || TappedPosition.Y > 100)
                    {
                        return;
                    }

                    if (_Timer.IsEnabled == false)
                    {
                        ng.logtrace.Trace(0, "First Tap");
                        _Timer.Interval = new TimeSpan(0, 0, 5);
                        _Timer.Start();
                        _NumberOfDebugTaps = 1;
                    }
                    else
                    {
                        ng.logtrace.Trace("Tap {0}", _NumberOfDebugTaps++);
                        if (e.PointerDeviceType == PointerDeviceType.Touch)
                        {
                            if (_NumberOfDebugTaps >= 2)
                            {
                                _Timer.Stop();
                                base.Frame.Navigate(typeof(DebugPage));
                            }
                        }
                        else //a mouse
                        {
                            if (_NumberOfDebugTaps >= 5)
                            {
                                _Timer.Stop();
                                base.Frame.Navigate(typeof(DebugPage));
                            }
                        }
                    }
                }
            }
        }

        private void _Timer_Tick(object sender, object e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Ends the five-second window, so the next tap on either handler starts a new
                    // burst from 1.
                    _Timer.Stop();
                    _NumberOfDebugTaps = 0;
                }
            }
        }

        private void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    PointerPoint pt = e.GetCurrentPoint(null);

                    // Only the extra mouse buttons set the flag; an ordinary press leaves it
                    // unchanged.
                    if (pt.Properties.IsXButton1Pressed || pt.Properties.IsXButton2Pressed)
                    {
                        NavigationFromMouseButtonClick = true;
                    }
                }
            }
        }

        private void autologin_AutoLoginCompleted(object sender, AutoLogin.AutoLoginEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                // A non-empty URL is parsed as an absolute URI and opened. The Uri constructor
                // with UriKind.Absolute throws UriFormatException if the text is not an absolute
                // address.
                if (e.AutoLoginUrl != string.Empty)
                {
                    Uri uri = new Uri(String.Format("{0}", e.AutoLoginUrl), UriKind.Absolute);
                    OpenBrowserForAddCallerId(uri);
                }
                else
                {
                    MessageBoxRT("Error", "The 'add caller id' web address could not be resolved. Please try again later.");
                }
            }
        }

        private async static void OpenBrowserForAddCallerId(Uri uri)
        {
            // Hands the address to the system's default handler for its scheme and awaits the
            // launch.
            bool success = await Launcher.LaunchUriAsync(uri);
        }

    }
}
