/*
 * Shows the details of a phone number that has no matching contact. The number passed at
 * navigation becomes a one-entry phone list, its call history is requested from the history
 * database, and an SMS control is set up for it. Database requests are asynchronous and report
 * back through the IGet and IDelete callbacks this page implements. _SysRef and _SysRefDel hold
 * the handles of requests still in flight until a callback clears them. Removing one call or the
 * whole history needs a confirmed dialog, and a successful call deletion reloads the history on
 * the UI dispatcher.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using System.Collections.Generic;

using Windows.Foundation;

using WelbeTix.Code;
using WelbeTix.Common;
using WelbeTix.Controls;
using static vsn.ng;
using Vsn.Ng.LogTrace;
using Vsn.Ng.NetTrace;

using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Input;

using WBTs = vsn.Vcc.Winrt.BackgroundTasks.Shared;

namespace WelbeTix.Pages
{
    /// <summary>
    /// Details page for a phone number that is not in the contacts.
    /// </summary>
    public sealed partial class NonContactDetailsPage : LayoutAwarePage,
            Dbs.History.Call.IGet,
            Dbs.History.Call.IDelete,
            Dbs.History.Sms.IDelete
    {
        /// <summary>
        /// Phone number entry last tapped in lbPhoneNumbers; its number becomes the call
        /// destination.
        /// </summary>
        private ContactPhoneNumber _SelectedItem;
        /// <summary>
        /// Number received as the navigation parameter; it is the key for the history query, the
        /// page title and the placeholder contact.
        /// </summary>
        private string _PhoneNumber;
        /// <summary>
        /// Placeholder contact of type Unknown built in pageRoot_Loaded. It is passed to the SMS
        /// control and the call pages, and its name and type select the records to delete when the
        /// whole history is removed.
        /// </summary>
        private Contact _Contact;
        /// <summary>
        /// Handle of the pending history Get request; non-null only while a load is outstanding, so
        /// UnbindHistory can cancel it.
        /// </summary>
        private object _SysRef;
        /// <summary>
        /// Handle of the pending delete request; while it is non-null, btnDeleteCallHistory_Click
        /// returns without opening another dialog.
        /// </summary>
        private object _SysRefDel;
        /// <summary>
        /// Set when the X2 mouse button was pressed, and read and reset by the next
        /// Frame_Navigating.
        /// </summary>
        private bool NavigationFromMouseButtonClick;

#pragma warning disable CS1591 // Missing XML comment for publicly visible type or member
        /// <summary>
        /// Exposes the placeholder contact; it is null until pageRoot_Loaded has run.
        /// </summary>
        public Contact CurrentContact => _Contact;
#pragma warning restore CS1591 // Missing XML comment for publicly visible type or member

        public NonContactDetailsPage()
        {
            InitializeComponent();
            // Right-tapping an entry in the call history offers to delete that single call.
            theCallHistoryControl.RightTapped += HistoryControl_RightTapped;
        }

        /// <summary>
        /// Removes call from call history
        /// </summary>
        private void HistoryControl_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            // Marks the event handled so the right tap is not routed further up the element tree.
            e.Handled = true;
            
            var originalSource = e.OriginalSource as FrameworkElement;
            // The tapped element's DataContext identifies the history row; taps on anything not
            // bound to a CallItem are ignored.
            if (originalSource?.DataContext is CallHistoryControl.CallItem callItem)
            {
                lock (Ref.synchronization)
                {
                    using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                    {
                        Dbs.History.Call.Record callInfo = callItem.Call;
                        string title = "Remove call info from history";
                        string message = "Are you sure you want to remove this call?\n";
                        // Passing the record makes the dialog append its details and, on Yes,
                        // delete only that call by its id.
                        MessageBoxRT(title, message, callInfo);
                    }
                }
            }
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
            // The cast yields null when the parameter is not a string, and the phone list, history
            // query and title then all use null.
            _PhoneNumber = navigationParameter as string;

            // The number has no stored type, so it is shown as Home.
            ContactPhoneNumber phoneNumber = new ContactPhoneNumber(EPhoneNumberType.Home, _PhoneNumber);

            List<ContactPhoneNumber> phoneNumbers = new List<ContactPhoneNumber>();
            phoneNumbers.Add(phoneNumber);

            // The list becomes the list box data context; tapping its only entry starts a call to
            // this number.
            lbPhoneNumbers.DataContext = phoneNumbers;

            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    // Starts the asynchronous history load; the records arrive later in
                    // IGet.Success.
                    BindHistory();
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
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    // Reads the number stored by LoadState.
                    pageTitle.Text = _PhoneNumber;
                    // Builds a contact of type Unknown named after the number, so the SMS control
                    // and call pages can treat the number like a contact.
                    _Contact = new Contact();
                    _Contact.eContactType = EContactType.Unknown;
                    _Contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, _PhoneNumber));
                    _Contact.Name = _PhoneNumber;
                    
                    theSmsControl.InitSmsControl(_Contact, _PhoneNumber);

                    // Subscribed on load and removed in pageRoot_Unloaded, so the page vets
                    // navigations only while it is loaded.
                    Frame.Navigating += Frame_Navigating;
                }
            }
        }

        private void lbPhoneNumbers_Tapped(object sender, TappedRoutedEventArgs e)
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    ListBox lb = sender as ListBox;

                    // Both checks guard against a tap that did not select an entry.
                    if (lb.SelectedItem != null && lb.SelectedIndex != -1)
                    {
                        _SelectedItem = lb.SelectedItem as ContactPhoneNumber;

                        // The destination is the tapped entry's number; with the single entry
                        // built in LoadState this is the page's own number.
                        ActiveCallPage.NavigationParameter navParam = new ActiveCallPage.NavigationParameter()
                        {
                            Contact = _Contact,
                            Destination = _SelectedItem.sPhoneNumber
                        };

                        // Navigate to the call page and perform the call
                        Misc.Navigate(typeof(ActiveCallPage), navParam);
                    }
                }
            }
        }

        /// <summary>
        /// Call button was pressed.
        /// </summary>
        private void CallButton_Click(object sender, RoutedEventArgs e)
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    // Calls the page's own number directly, whatever entry is selected in the
                    // list.
                    ActiveCallPage.NavigationParameter navParam = new ActiveCallPage.NavigationParameter()
                    {
                        Contact = _Contact,
                        Destination = _PhoneNumber
                    };

                    // Navigate to the call page and perform the call
                    Misc.Navigate(typeof(ActiveCallPage), navParam);
                }
            }
        }

        /// <summary>
        /// Shows a confirmation dialog box before removing call history.
        /// </summary>
        /// <param name="title">Title of dialog box</param>
        /// <param name="content">Text information</param>
        /// <param name="call">Call record to remove, or null to remove the whole history</param>
        private async void MessageBoxRT(string title, string content, object call)
        {
            // On Button Yes -> DeleteHistory
            Dbs.History.Call.Record callInfo = call as Dbs.History.Call.Record;
            // A record is present only for a single-call deletion; its other party, formatted
            // start time and duration in seconds are appended to the question.
            if (callInfo != null)
            {
                // update content
                content += "\n  - " + callInfo.OtherParty + "\n  - " + ConvertDate(callInfo.CallStart) + "\n  - Duration: " + callInfo.Duration + " sec.";
            }

            ContentDialog dialog = new ContentDialog
            {
                Title = title,
                Content = content,
                PrimaryButtonText = "Yes",
                SecondaryButtonText = "No",
            };
            // The deletion starts only when Yes is pressed; No does nothing.
            dialog.PrimaryButtonClick += (sender, args) =>
            {
                // clear call history or selected item
                if (callInfo != null)
                {
                    // The page is passed as the IDelete callback, and the new handle is stored in
                    // _SysRefDel until Success or Failed clears it.
                    Dbs.History.Call.Delete.Start(null, this, out _SysRefDel, callInfo.CallId);
                }
                else
                {
                    // Without a record the whole history is deleted, selected by the placeholder
                    // contact's name, which is the phone number, and its type cast to short.
                    Dbs.History.Call.Delete.Start(null, this, out _SysRefDel, _Contact.Name, (short)_Contact.eContactType);
                }
            };
            dialog.SecondaryButtonClick += (sender, args) =>
            {
            };
            // The dialog must be given the page's XamlRoot to be shown in WinUI.
            dialog.XamlRoot = this.XamlRoot;
            // The result is not used; the button handlers above do the work.
            ContentDialogResult result = await dialog.ShowAsync();
        }

        /// <summary>
        /// Convert given date into formatted string.
        /// </summary>
        /// <param name="value">Date to convert</param>
        /// <returns>Converted Datetime</returns>
        private static string ConvertDate(DateTime value)
        {
            DateTime dt = value;
            DateTime dtNow = DateTime.Now;

            // Compares calendar dates only, so the difference counts midnights crossed and is a
            // whole number of days.
            double dtDiff = (dtNow.Date - dt.Date).TotalDays;

            if (dtDiff == 0)
            {
                // A call at 09:30 today gives dtDiff 0 and "Today 09:30".
                return string.Format("Today {0}", dt.ToString("HH:mm"));
            }
            else if (dtDiff == 1)
            {
                return string.Format("Yesterday {0}", dt.ToString("HH:mm"));
            }
            else if (dtDiff < 7)
            {
                // Calls two to six days back show the abbreviated weekday; for example a call two
                // calendar days ago at 14:05 gives dtDiff 2 and the weekday name followed by
                // 14:05.
                return string.Format("{0} {1}", dt.ToString("ddd"), dt.ToString("HH:mm"));
            }
            else
            {
                // From seven days back only the date is shown, without the time.
                return dt.ToString("dd-MM-yyyy");
            }
        }

#pragma warning disable CS0169 // private field is never used

        public void BindHistory()
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                // Asks for the records of this number with contact type Unknown; the page is the
                // IGet callback and _SysRef holds the request handle.
                Dbs.History.Call.Get.Start(this, null, out _SysRef, _PhoneNumber, Convert.ToInt16(EContactType.Unknown));
            }
        }

        public void UnbindHistory()
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                // A load still pending is cancelled before the list is cleared.
                if (_SysRef != null)
                {
                    Dbs.History.Call.Get.Cancel(_SysRef);
                    _SysRef = null;
                }

                // Clears the displayed history until the next BindHistory delivers new records.
                theCallHistoryControl.Calls = null;
            }
        }

        void Dbs.History.Call.IGet.Failed(object systemReference, object clientReference, string error)
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                // Clearing the handle marks the load as finished; the displayed history is left as
                // it was.
                _SysRef = null;
            }
        }

        void Dbs.History.Call.IGet.Success(object systemReference, object clientReference, List<Dbs.History.Call.Record> historyRecords)
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            { 
                _SysRef = null;

                // Replaces the whole list shown by the call history control.
                theCallHistoryControl.Calls = historyRecords;
            }
        }

        #region Message

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    // Cancels SMS work still pending in the SMS control when the page is unloaded.
                    theSmsControl.CancelAllSms();

                    // Matches the subscription in pageRoot_Loaded, so an unloaded page no longer
                    // cancels frame navigations.
                    Frame.Navigating -= Frame_Navigating;
                }
            }
        }

        private void btnDeleteCallHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                    // A delete is still running, so no second confirmation is offered.
                    if (_SysRefDel != null)
                        return;

                    string title = "Remove call history";
                    string message = "Are you sure you want to remove all the call history?";
                    // A null record makes the dialog delete the whole history of this number.
                    MessageBoxRT(title, message, null);
                }
            }
        }

        void Dbs.History.Call.IDelete.Failed(string error)
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                _SysRefDel = null;
            }
        }

        void Dbs.History.Call.IDelete.Success()
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                // Clears the handle so another deletion can be requested.
                _SysRefDel = null;

                // The reload touches UI controls, so it is queued on the UI dispatcher. Unbinding
                // first cancels any pending load and empties the list before a fresh load starts.
                UIDispatcher.ExecuteAsync(() =>
                {
                    UnbindHistory();
                    BindHistory();
                });
            }
        }

        void Dbs.History.Sms.IDelete.Failed(string error)
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                _SysRef = null;
            }
        }

        void Dbs.History.Sms.IDelete.Success()
        {
            using (LogTrace.FunctionEntry(EInfoFilter.Pages))
            {
                _SysRef = null;
                // Empties the SMS control after the SMS history was deleted.
                theSmsControl.Clear();
            }
        }

#pragma warning restore CS0169 // private field is never used

        #endregion

        private void theCallHistoryControl_CallImageClickedEvent(CallHistoryControl.CallItem item)
        {
            // Rows without a call record are logged and ignored.
            if (item?.Call == null)
            {
                Ref.logtrace.Trace(EInfoFilter.Pages, "Call object in call history is null");
                return;
            }

            Contact contact = item?.Contact;
            // When the row has no contact, a placeholder of type Unknown is built from the call's
            // other party, as pageRoot_Loaded does for this page's number.
            if (contact == null)
            {
                contact = new Contact();
                contact.eContactType = EContactType.Unknown;
                contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, item.Call.OtherParty));
                contact.Name = item.Call.OtherParty;
            }

            // The call is repeated the way it was made: a callback call goes to ActiveCallBackPage
            // with both the A number and the other party, and a mobile call goes to
            // ActiveCallPage. Any other call type does nothing.
            if (item.Call.CallType == (int)ECallType.Callback)
            {
                ActiveCallBackPage.NavigationParameter ncParam = new ActiveCallBackPage.NavigationParameter()
                {
                    ANr = item.Call.ANumber,
                    BNr = item.Call.OtherParty,
                    contact = contact
                };

                // Navigate to the call page and perform the call
                Misc.Navigate(typeof(ActiveCallBackPage), ncParam);
            }
            else if (item.Call.CallType == (int)ECallType.Mobile)
            {
                ActiveCallPage.NavigationParameter navParam = new ActiveCallPage.NavigationParameter()
                {
                    Contact = contact,
                    Destination = item.Call.OtherParty
                };

                // Navigate to the call page and perform the call
                Misc.Navigate(typeof(ActiveCallPage), navParam);
            }
        }

        private void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            PointerPoint ptrPt = e.GetCurrentPoint(null);
            // Only X2 presses set the flag; it stays set until the next navigation resets it.
            if (ptrPt.Properties.IsXButton2Pressed)
            {
                NavigationFromMouseButtonClick = true;
            }
        }

        /// <summary>
        /// Occurs before navigation.
        /// Setting <see cref="NavigatingCancelEventArgs.Cancel"/> to true cancels navigation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Applies only when the X2 button was pressed and the target page is one of the two
            // call pages, resolved by name through Type.GetType.
            if (NavigationFromMouseButtonClick && e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallPage") ||
                NavigationFromMouseButtonClick && e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallBackPage"))
            {
                // With neither a VoIP call nor a callback call active, the navigation is
                // cancelled.
                if (ActiveCalls.Instance.ActiveVoipCall == null && ActiveCalls.Instance.ActiveCallBackCall == null)
                {
                    e.Cancel = true;
                }
            }

            // The flag is reset after every navigation, whether it was cancelled or not.
            NavigationFromMouseButtonClick = false;
        }

        /// <summary>
        /// Only takes the lock and logs entry; selection changes have no other effect.
        /// </summary>
        private void theCallHistoryControl_CallHistorySelectionChanged()
        {
            lock (Ref.synchronization)
            {
                using (LogTrace.FunctionEntry(EInfoFilter.Pages))
                {
                }
            }
        }
    }
}
