/*
 * A dial pad that lets the user type a number and start a VoIP call, a callback call, or a message
 * view, each only when the account is authorized. Loaded copies the last dialed number into the
 * box, refreshes button states and the verified-number list, and subscribes to account state
 * changes. Unloaded removes that subscription, and state changes repeat the same refresh on the UI
 * dispatcher. The verified numbers from the account profile fill the callback drop-down and decide
 * which number the callback rings back. Most handlers take the shared vsn.ng.synchronization lock
 * before reading account state.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using WelbeTix.Code;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Windows.System;

namespace WelbeTix.Controls
{
    public sealed partial class CallControl : UserControl
    {
        /// <summary>
        /// Verified account numbers, rebuilt by UpdateVerifiedNumberList. Callback logic checks
        /// LastCallbackSelected against this list, so it is only as current as the last refresh.
        /// </summary>
        private List<string> VerifiedNumbers = new List<string>();

        public CallControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            tbPhoneNumber.Text = Settings.LastDialed;

            UpdateUIButtons();
            UpdateVerifiedNumberList();

            // Subscribed under the shared lock. UserControl_Unloaded removes the handler under the
            // same lock, so the two events must stay paired.
            lock (vsn.ng.synchronization)
            {
                Vsn.Vccb.vccb.account.StateChanged += account_StateChanged;
            }
        }

        private void ClearButton_Click(object sender, RoutedEventArgs e)
        {
            tbPhoneNumber.Text = string.Empty;
        }

        private void account_StateChanged(object sender, CAccount.StateChangedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                // The refresh writes to controls, so it is handed to UIDispatcher.ExecuteAsync. It
                // also overwrites the text box with Settings.LastDialed, which discards digits
                // typed but not yet dialed.
                UIDispatcher.ExecuteAsync(() =>
                {
                    tbPhoneNumber.Text = Settings.LastDialed;

                    UpdateUIButtons();
                    UpdateVerifiedNumberList();
                });
            }
        }

        private void UpdateVerifiedNumberList()
        {
            // Cleared first so that numbers which lost verification drop out instead of lingering.
            VerifiedNumbers.Clear();

            foreach (Vsn.Vccb.Account.Profile.PhoneNrInfo phoneNr in Vsn.Vccb.vccb.account.PhoneNrs)
            {
                if (phoneNr.Verified)
                {
                    VerifiedNumbers.Add(phoneNr.PhoneNr);
                }
            }

            // UpdateUIButtons runs after the list is rebuilt, so its VerifiedNumbers.Count check
            // enables CallbackSelector from current data. With no verified numbers, the list is
            // disabled and emptied.
            if (VerifiedNumbers.Count > 0)
            {
                lvPhoneNumbers.IsEnabled = true;
                UpdateUIButtons();

                lvPhoneNumbers.Items.Clear();

                foreach (string phoneNr in VerifiedNumbers)
                {
                    lvPhoneNumbers.Items.Add(phoneNr);
                }
            }
            else
            {
                lvPhoneNumbers.IsEnabled = false;
                UpdateUIButtons();

                lvPhoneNumbers.Items.Clear();
            }

            // The subtitle shows the saved callback number only while it is still verified. For
            // example, a saved number that was removed from the profile falls back to "No number".
            if (Settings.LastCallbackSelected != "" && VerifiedNumbers.Contains(Settings.LastCallbackSelected))
            {
                btnCallback.SubTitle = Settings.LastCallbackSelected;
            }
            else
            {
                btnCallback.SubTitle = "No number";
            }
        }

        /// <summary>
        /// Clicking and holding a key both append it and re-evaluate the buttons.
        /// </summary>
        private void KeyPadControl_KeyClick(object sender, string key)
        {
            tbPhoneNumber.Text += key;
            UpdateUIButtons();
        }

        private void KeyPadControl_KeyHold(object sender, string key)
        {
            tbPhoneNumber.Text += key;
            UpdateUIButtons();
        }

        /// <summary>
        /// The microphone check awaits, and C# forbids await inside a lock block, so it runs before
        /// the lock is taken.
        /// </summary>
        private async void CallButton_Click(object sender, RoutedEventArgs e)
        {
            bool hasMicPermission = await RequestMicrophoneAccessAsync();
            if (!hasMicPermission)
                return;

            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    StartCall();
                }
            }
        }

        /// <summary>
        /// The checks run in this order: empty number, then sign-in state, then an existing VoIP or
        /// callback call. Only when all pass is LastDialed saved and ActiveCallPage opened. The
        /// contact is passed exactly as the lookup returns it, unlike the callback path, which
        /// builds a placeholder.
        /// </summary>
        public void StartCall()
        {
            using (CLogTrace.FunctionEntry())
            {
                if (tbPhoneNumber.Text == "")
                {
                    MessageBoxRT("Phonenumber empty", "Please enter a phonenumber.");
                    return;
                }

                if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                {
                    if (ActiveCalls.Instance.ActiveVoipCall != null ||
                        ActiveCalls.Instance.ActiveCallBackCall != null)
                    {
                        MessageBoxRT("Call already in progress", "Please end the current call before starting a new call.");
                    }
                    else
                    {
                        Settings.LastDialed = tbPhoneNumber.Text;

                        Contact contact = ContactList.Instance.GetByPhoneNr(tbPhoneNumber.Text);

                        Misc.Navigate(typeof(Pages.ActiveCallPage),
                            new Pages.ActiveCallPage.NavigationParameter()
                            {
                                Contact = contact,
                                Destination = tbPhoneNumber.Text
                            });
                    }
                }
                else
                {
                    MessageBoxRT("Not signed in", "Please sign in first in order to make calls.");
                }
            }
        }

        /// <summary>
        /// Starts a callback from a verified number of the user's (aNr) to the dialed number (bNr)
        /// after the same microphone, sign-in and busy checks as StartCall.
        /// </summary>
        private async void CallbackButton_Click(object sender, RoutedEventArgs e)
        {
            bool hasMicPermission = await RequestMicrophoneAccessAsync();
            if (!hasMicPermission)
                return;

            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        string aNr = "";
                        if (Settings.LastCallbackSelected != "" && (VerifiedNumbers.Contains(Settings.LastCallbackSelected)))
                        {
                            aNr = Settings.LastCallbackSelected;
                        }

                        // With no valid saved callback number, the drop-down is opened so the user
                        // can pick one, and the click ends there. Clearing SelectedItem makes any
                        // pick, even a repeat of the old one, raise SelectionChanged.
                        if ((aNr == null || aNr == "") && CallbackSelector.IsEnabled)
                        {
                            lvPhoneNumbers.SelectedItem = null;
                            buttonDropDown.IsOpen = true;
                            CallbackSelector.IsChecked = true;
                            return;
                        }

                        // Reached when the selector is disabled; with zero verified numbers there
                        // is nothing to ring back.
                        if (VerifiedNumbers.Count == 0)
                        {
                            MessageBoxRT("No verified number", "Please add and verify a Caller ID to receive the callback on.");
                            return;
                        }

                        // The subtitle, not aNr, is sent. UpdateVerifiedNumberList and
                        // lvPhoneNumbers_SelectionChanged both set it from a verified
                        // LastCallbackSelected.
                        aNr = btnCallback.SubTitle;

                        string bNr = tbPhoneNumber.Text;

                        Contact contact = ContactList.Instance.GetByPhoneNr(bNr);
                        // An unknown number gets a placeholder contact of type Unknown, named
                        // after the number and holding it as a Home number, so the callback page
                        // always receives a contact.
                        if (contact == null)
                        {
                            contact = new Contact();
                            contact.eContactType = EContactType.Unknown;
                            contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, tbPhoneNumber.Text));
                            contact.Name = tbPhoneNumber.Text;
                        }

                        if (ActiveCalls.Instance.ActiveVoipCall != null ||
                            ActiveCalls.Instance.ActiveCallBackCall != null)
                        {
                            MessageBoxRT("Call already in progress", "Please end the current call before starting a new call.");
                        }
                        else
                        {
                            // LastDialed is saved only when the callback actually proceeds.
                            Settings.LastDialed = tbPhoneNumber.Text;

                            Misc.Navigate(typeof(Pages.ActiveCallBackPage),
                                new Pages.ActiveCallBackPage.NavigationParameter()
                                {
                                    ANr = aNr,
                                    contact = contact,
                                    BNr = bNr
                                });
                        }
                    }
                    else
                    {
                        MessageBoxRT("Not signed in", "Please sign in first in order to make calls.");
                    }
                }
            }
        }

        /// <summary>
        /// async void with no awaiting caller, so callers carry on at once and the dialog result is
        /// ignored. A WinUI ContentDialog needs a XamlRoot, taken here from this control.
        /// </summary>
        private async void MessageBoxRT(string Title, string Content)
        {
            ContentDialog contentDialog = new ContentDialog
            {
                Title = Title,
                Content = Content,
                CloseButtonText = "OK"
            };
            contentDialog.XamlRoot = this.XamlRoot;
            ContentDialogResult result = await contentDialog.ShowAsync();
        }

        /// <summary>
        /// Probes microphone permission by initializing an audio-only MediaCapture. Success returns
        /// true. UnauthorizedAccessException shows a notice and opens the microphone privacy
        /// settings, and any other exception propagates to the caller.
        /// </summary>
        public async Task<bool> RequestMicrophoneAccessAsync()
        {
            try
            {
                // The capture object only triggers the permission check and is disposed when the
                // method returns.
                using var capture = new Windows.Media.Capture.MediaCapture();
                var settings = new Windows.Media.Capture.MediaCaptureInitializationSettings
                {
                    StreamingCaptureMode = Windows.Media.Capture.StreamingCaptureMode.Audio
                };

                await capture.InitializeAsync(settings);
                return true;
            }
            catch (UnauthorizedAccessException)
            {
                // MessageBoxRT is not awaited, so the settings page launches without waiting for
                // OK.
                MessageBoxRT("Microphone Access Denied",
                    "Your app doesn't have permission to access the microphone.\nClick OK to open the microphone settings.");

                await Windows.System.Launcher.LaunchUriAsync(new Uri("ms-settings:privacy-microphone"));
                return false;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    Vsn.Vccb.vccb.account.StateChanged -= account_StateChanged;
                }
            }
        }

        /// <summary>
        /// Enter starts a call only when the box is non-empty, so StartCall's empty-number dialog
        /// never appears from the keyboard.
        /// </summary>
        private void tbPhoneNumber_KeyUp(object sender, Microsoft.UI.Xaml.Input.KeyRoutedEventArgs e)
        {
            if (!string.IsNullOrEmpty(tbPhoneNumber.Text))
            {
                if (e.Key == VirtualKey.Enter)
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            StartCall();
                        }
                    }
                }
            }
        }

        private void tbPhoneNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            UpdateUIButtons();
        }

        public void FocusCallButton()
        {
            // Keyboard focus state makes the focus visual show on the VoIP call button.
            btnVoipCall.Focus(Microsoft.UI.Xaml.FocusState.Keyboard);
        }

        private void CallerID_Click(object sender, RoutedEventArgs e)
        {
            Misc.Navigate(typeof(Pages.OptionsPage), null);
        }

        /// <summary>
        /// Opens the message view for the typed number after checking sign-in, provider SMS support
        /// and a non-empty number. LastDialed is saved before navigating.
        /// </summary>
        private void SMS_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        if (Vsn.Vccb.vccb.account.SupportedFeatures.SMS)
                        {
                            if (tbPhoneNumber.Text == "")
                            {
                                MessageBoxRT("Phone number empty", "Please enter a phonenumber.");
                            }
                            else
                            {
                                Settings.LastDialed = tbPhoneNumber.Text;

                                Contact contact = ContactList.Instance.GetByPhoneNr(tbPhoneNumber.Text);
                                if (contact != null)
                                {
                                    // ContactDetailsPage receives a two-item list in this order:
                                    // the contact, then the dialed number.
                                    List<object> list = new List<object>();
                                    list.Add(contact);
                                    list.Add(tbPhoneNumber.Text);
                                    Misc.Navigate(typeof(Pages.ContactDetailsPage), list);
                                }
                                else
                                {
                                    // Numbers with no matching contact go to NonContactDetailsPage
                                    // as a plain string.
                                    Misc.Navigate(typeof(Pages.NonContactDetailsPage), tbPhoneNumber.Text);
                                }
                            }
                        }
                        else
                        {
                            MessageBoxRT("Not supported", "This feature is not supported by your provider.");
                        }
                    }
                    else
                    {
                        MessageBoxRT("Not signed in", "Please sign in first in order to send messages.");
                    }
                }
            }
        }

        /// <summary>
        /// When authorized, the call, callback and SMS buttons follow whether a number is typed,
        /// and the selector also needs a verified number. When not authorized, those three stay
        /// enabled so a click shows the sign-in message, and the selector is disabled. Called from
        /// handlers already holding the lock; C# lock is reentrant on the same thread.
        /// </summary>
        private void UpdateUIButtons()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Vsn.Vccb.vccb.state.AccountState == Vsn.Vccb.State.AccountStateEnum.Authorized)
                    {
                        bool hasPhoneNumber = !string.IsNullOrEmpty(tbPhoneNumber.Text);

                        if (hasPhoneNumber)
                        {
                            btnVoipCall.IsEnabled = true;
                            btnCallback.IsEnabled = true;

                            if (VerifiedNumbers.Count > 0)
                            {
                                CallbackSelector.IsEnabled = true;
                            }
                            else
                            {
                                CallbackSelector.IsEnabled = false;
                            }

                            btnSMS.IsEnabled = true;
                        }
                        else
                        {
                            btnSMS.IsEnabled = false;
                            btnVoipCall.IsEnabled = false;
                            btnCallback.IsEnabled = false;
                            CallbackSelector.IsEnabled = false;
                        }
                    }
                    else
                    {
                        btnSMS.IsEnabled = true;
                        btnVoipCall.IsEnabled = true;
                        btnCallback.IsEnabled = true;
                        CallbackSelector.IsEnabled = false;
                    }
                }
            }
        }

        private void CallbackSelector_Click(object sender, RoutedEventArgs e)
        {
            // Clearing the selection raises SelectionChanged, which closes the drop-down. The
            // drop-down is therefore opened only afterwards, and this order must be kept.
            lvPhoneNumbers.SelectedItem = null;
            buttonDropDown.IsOpen = true;
        }

        /// <summary>
        /// Closes the drop-down on every change. A non-null pick becomes the callback subtitle and
        /// is persisted as LastCallbackSelected; the null raised by clearing changes nothing else.
        /// </summary>
        private void lvPhoneNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    buttonDropDown.IsOpen = false;

                    if (lvPhoneNumbers.SelectedItem != null)
                    {
                        string aNr = lvPhoneNumbers.SelectedItem as string;
                        btnCallback.SubTitle = aNr;
                        Settings.LastCallbackSelected = aNr;
                    }
                }
            }
        }

        /// <summary>
        /// Unchecks the selector toggle so it does not stay checked once the drop-down loses focus.
        /// </summary>
        private void buttonDropDown_LostFocus(object sender, RoutedEventArgs e)
        {
            CallbackSelector.IsChecked = false;
        }
    }
}
