/*
 * Shows one contact's phone numbers, call history and SMS control, and lets the user place a call,
 * start a call again from a history entry, or delete one call or all of the contact's call
 * history. LoadState reads the contact and number from the navigation parameter and starts an
 * asynchronous history fetch with this page as the callback. IGet.Success then fills the history
 * control, and UnbindHistory cancels a fetch that is still running. Deletes go through a
 * confirmation ContentDialog and report back through IDelete; on success the history is fetched
 * again. _SysRef and _SysRefDel hold the handles of pending requests and are cleared when those
 * requests finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelbeTix.Code;
using WelbeTix.Controls;

using Microsoft.UI.Xaml.Controls;

using Dbs;
using Dbs.History;
using Dbs.History.Call;
using vsn;
using Vsn.Ng;
using LogTrace = Vsn.Ng.LogTrace;

namespace WelbeTix.Pages
{
    public sealed partial class ContactDetailsPage : WelbeTix.Common.LayoutAwarePage, Dbs.History.Call.IGet, Dbs.History.Call.IDelete, Dbs.History.Sms.IDelete
    {
        public ContactDetailsPage()
        {
            this.InitializeComponent();

            // Each right-tapped call entry opens a prompt to delete only that call.
            theCallHistoryControl.RightTapped += HistoryControl_RightTapped;
        }

        /// <summary>
        /// Phone number last tapped in the list, used as the call destination.
        /// </summary>
        private ContactPhoneNumber _SelectedItem;
        private Contact _Contact;
        /// <summary>
        /// Handle returned by Get.Start while a history fetch is pending, and null otherwise.
        /// </summary>
        private object _SysRef;
        /// <summary>
        /// Handle returned by Delete.Start while a call delete is pending; while it is non-null,
        /// the delete-all button does nothing.
        /// </summary>
        private object _SysRefDel;

        private String _PhoneNumber;

        /// <summary>
        /// Set when the XButton2 mouse button is pressed, and read and reset by the next
        /// Frame_Navigating.
        /// </summary>
        bool NavigationFromMouseButtonClick;

        private void HistoryControl_RightTapped(object sender, Microsoft.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            // Marks the event handled so it does not bubble up to parent elements.
            e.Handled = true;

            // The DataContext of the element under the pointer is the bound history item;
            // right-tapping empty space gives null and nothing happens.
            object clickedItem = (e.OriginalSource as Microsoft.UI.Xaml.FrameworkElement)?.DataContext;
            if (clickedItem != null)
            {
                lock (ng.synchronization)
                {
                    using (LogTrace.CLogTrace.FunctionEntry())
                    {
                        // Direct cast, so a DataContext that is not a CallItem throws
                        // InvalidCastException.
                        CallHistoryControl.CallItem item = (CallHistoryControl.CallItem)clickedItem;
                        Record CallInfo = item.Call;
                               
                       
                        string title = "Remove call info from history";
                        string msg = "Are you sure you want to remove this call?\n";

                        // Passing the record selects the single-call delete path in MessageBoxRT.
                        MessageBoxRT(title, msg, CallInfo);
                    }
                }
            }
        }

        /// <summary>
        /// Returns to its caller as soon as the dialog is shown, and the Yes handler performs the
        /// delete. A null Call means delete all history for _Contact; a Record means delete only
        /// that call.
        /// </summary>
        async void MessageBoxRT(string Title, string Content, object Call)
        {
            Record callInfo = Call as Record;
            if (callInfo != null)
            {
                // Adds the other party, the date formatted by ConvertDate and the duration in
                // seconds to the prompt text.
                Content += "\n  - " + callInfo.OtherParty +
                "\n  - " + ConvertDate(callInfo.CallStart) +
                "\n  - Duration: " + callInfo.Duration + " sec.";
            }

            ContentDialog contentDialog = new ContentDialog
            {
                Title = Title,
                Content = Content
            };

            contentDialog.PrimaryButtonText = "Yes";
            contentDialog.PrimaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                // A non-null Call is the Record from the right-tap handler and is deleted by its
                // CallId.
                if (Call != null)
                {
                    Delete.Start(
                        null,
                        this,
                        out _SysRefDel,
                        callInfo.CallId);
                }

                else
                {
                    // Delete-all uses the same key as BindHistory: the contact name and the
                    // contact type as a short.
                    Dbs.History.Call.Delete.Start(
                        null,
                        this,
                        out _SysRefDel,
                        _Contact.Name,
                        (short)_Contact.eContactType);
                }
            };


            contentDialog.SecondaryButtonText = "No";
            // Empty handler, so No just closes the dialog.
            contentDialog.SecondaryButtonClick += delegate (ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
            };
            // A WinUI 3 ContentDialog needs its XamlRoot set before ShowAsync.
            contentDialog.XamlRoot = this.XamlRoot;
            ContentDialogResult result = await contentDialog.ShowAsync();

           
        }

        /// <summary>
        /// Compares calendar dates only and ignores the time of day. For example, if it is now
        /// Wednesday 09:00, a call on Tuesday at 23:50 gives a difference of 1 and shows "Yesterday
        /// 23:50". A call six days back shows the short weekday name and the time, and one seven or
        /// more days back shows dd-MM-yyyy with no time. A future date gives a negative difference
        /// and falls into the weekday branch.
        /// </summary>
        private static string ConvertDate(DateTime value)
        {
            DateTime datetime = value;
            DateTime now = DateTime.Now;
            // Both values are midnights, so TotalDays is a whole number and the == tests below are
            // exact.
            double datediff = (now.Date - datetime.Date).TotalDays;

            if (datediff == 0)
                return "Today " + datetime.ToString("HH:mm");
            else if (datediff == 1)
                return "Yesterday " + datetime.ToString("HH:mm");
            else if (datediff < 7)
                return datetime.ToString("ddd") + " " + datetime.ToString("HH:mm");
            else
                return datetime.ToString("dd-MM-yyyy");
        }

        /// <summary>
        /// Gets the contact shown on this page.
        /// </summary>
        public Contact CurrentContact
        {
            get { return _Contact; }
        }

        #region Loading/Saving

        protected override void LoadState(Object navigationParameter, Dictionary<string, Object> pageState)
        {
            // The parameter must be a List<object> holding the contact at index 0 and the number
            // string at index 1; any other shape throws.
            List<object> parameters = (List<object>)navigationParameter;
            _Contact = parameters[0] as WelbeTix.Code.Contact;
            _PhoneNumber = parameters[1] as string;

            lbPhoneNumbers.DataContext = _Contact;
            // Preselects the entry whose number matches; if none matches, nothing is selected.
            lbPhoneNumbers.SelectedItem = _Contact.ltPhoneNumber.Find(p => p.sPhoneNumber == _PhoneNumber);
            
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    // Runs under the shared ng.synchronization lock, as the other page handlers
                    // do.
                    BindHistory();
                }
            }
        }

        protected override void SaveState(Dictionary<string, Object> pageState)
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    // Cancels any pending fetch and clears the shown calls when the page state is
                    // saved.
                    UnbindHistory();
                }
            }
        }

        #endregion

        #region Notifications

        private void pageRoot_Loaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    // Uses the contact read in LoadState.
                    pageTitle.Text = _Contact.Name;

                    theSmsControl.InitSmsControl(_Contact, _PhoneNumber);

                    // Subscribed on Loaded and removed on Unloaded, so the frame keeps no
                    // reference to this page's handler after it unloads.
                    this.Frame.Navigating += Frame_Navigating;
                }
            }
        }

        private void pageRoot_Unloaded(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    this.Frame.Navigating -= Frame_Navigating;
                }
            }
        }

        private void lbPhoneNumbers_Tapped(object sender, Microsoft.UI.Xaml.Input.TappedRoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    ListBox listbox = sender as ListBox;
                    // Ignores taps that leave nothing selected.
                    if (listbox.SelectedItem != null && listbox.SelectedIndex != -1)
                    {
                        _SelectedItem = listbox.SelectedItem as ContactPhoneNumber;

                        // Opens the call page for the tapped number.
                        Misc.Navigate(
                            typeof(ActiveCallPage),
                            new ActiveCallPage.NavigationParameter()
                            {
                                Contact = _Contact,
                                Destination = _SelectedItem.sPhoneNumber
                            });
                    }
                }
            }
        }
        #endregion

        #region Call History

        public void BindHistory()
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                // Passes this page as the IGet callback and keeps the returned handle in _SysRef
                // so UnbindHistory can cancel the fetch.
                Get.Start(
                    this,
                    null,
                    out _SysRef,
                    _Contact.Name,
                    Convert.ToInt16(_Contact.eContactType));
            }
        }

        public void UnbindHistory()
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                // Cancels only while a fetch is pending; Success and Failed set _SysRef back to
                // null.
                if (_SysRef != null)
                {
                    Get.Cancel(_SysRef);
                    _SysRef = null;
                }

                theCallHistoryControl.Calls = null;
            }
        }

        void Dbs.History.Call.IGet.Failed(object systemReference, object clientReference, string error)
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                // On failure only the handle is cleared, and the calls already shown stay as they
                // are.
                _SysRef = null;
            }
        }

        void Dbs.History.Call.IGet.Success(object systemReference, object clientReference, List<Record> historyRecords)
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                _SysRef = null;
                // Replaces the shown calls with the fetched records.
                theCallHistoryControl.Calls = historyRecords;
            }
        }

        private void btnDeleteCallHistory_Click(object sender, Microsoft.UI.Xaml.RoutedEventArgs e)
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                    // Ignores the click while a delete is still pending.
                    if (_SysRefDel != null)
                    {
                        return;
                    }
                 
                    string title = "Remove call history";
                    string msg = "Are you sure you want to remove all the call history?";

                    MessageBoxRT(title, msg, null);
                }
            }
        }

       void Dbs.History.Call.IDelete.Failed(string error)
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                _SysRefDel = null;
            }
        }

        void Dbs.History.Call.IDelete.Success()
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                _SysRefDel = null;

                // Queues the refresh on the UI dispatcher because it touches the history control;
                // it runs a fresh fetch with the same key.
                UIDispatcher.ExecuteAsync(() =>
                {
                    UnbindHistory();
                    BindHistory();
                });
            }
        }

        #endregion

        #region SMS History

        void Dbs.History.Sms.IDelete.Failed(string error)
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                _SysRef = null;
            }
        }

        void Dbs.History.Sms.IDelete.Success()
        {
            using (LogTrace.CLogTrace.FunctionEntry())
            {
                _SysRef = null;
                // Empties the SMS control once the SMS history is deleted.
                theSmsControl.Clear();
            }
        }

        #endregion

        private void theCallHistoryControl_CallImageClickedEvent(CallHistoryControl.CallItem item)
        {
            // Entries without a call record are traced and ignored.
            if ((item == null) || (item.Call == null))
            {
                vsn.ng.logtrace.Trace(0, "Call object in call history is null");
                return;
            }

            Contact contact = (item == null) ? null : item.Contact;
            // For a number with no known contact, builds a placeholder contact of type Unknown
            // that uses the other party as its name and as its single Home number.
            if (contact == null)
            {
                contact = new Contact();
                contact.eContactType = EContactType.Unknown;
                contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, item.Call.OtherParty));
                contact.Name = item.Call.OtherParty;
            }

            // The call type picks the target page: Callback opens ActiveCallBackPage with the A
            // and B numbers, Mobile opens ActiveCallPage, and any other type does nothing.
            if (item.Call.CallType == (int)ECallType.Callback)
            {
                Misc.Navigate(
                typeof(ActiveCallBackPage),
                new ActiveCallBackPage.NavigationParameter()
                {
                    ANr = item.Call.ANumber,
                    BNr = item.Call.OtherParty,
                    contact = contact
                });

            }
            else if (item.Call.CallType == (int)ECallType.Mobile)
            {
                Misc.Navigate(
                    typeof(ActiveCallPage),
                    new ActiveCallPage.NavigationParameter()
                    {
                        Contact = contact,
                        Destination = item.Call.OtherParty
                    });
            }
        }

        private void pageRoot_PointerPressed(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            Microsoft.UI.Input.PointerPoint currentPoint = e.GetCurrentPoint(null);
            // Only XButton2 sets the flag; other buttons leave it unchanged.
            if (currentPoint.Properties.IsXButton2Pressed)
            {
                NavigationFromMouseButtonClick = true;
            }
        }

        private void Frame_Navigating(object sender, Microsoft.UI.Xaml.Navigation.NavigatingCancelEventArgs e)
        {
            // SourcePageType is the page being navigated to. The type names are resolved by
            // Type.GetType, which uses the calling assembly when a name has no assembly part.
            if ((NavigationFromMouseButtonClick && (e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallPage")))
                || (NavigationFromMouseButtonClick && (e.SourcePageType == Type.GetType("WelbeTix.Pages.ActiveCallBackPage"))))
            {
                // Blocks a navigation to a call page triggered by XButton2 while neither a VoIP
                // call nor a callback call is active.
                if ((ActiveCalls.Instance.ActiveVoipCall == null) && (ActiveCalls.Instance.ActiveCallBackCall == null))
                {
                    e.Cancel = true;
                }
            }
            // Reset on every navigation so the flag affects only the next one.
            NavigationFromMouseButtonClick = false;
        }

        /// <summary>
        /// Only records a trace entry under the shared lock.
        /// </summary>
        private void theCallHistoryControl_CallHistorySelectionChanged()
        {
            lock (ng.synchronization)
            {
                using (LogTrace.CLogTrace.FunctionEntry())
                {
                }
            }
        }
    }
}
