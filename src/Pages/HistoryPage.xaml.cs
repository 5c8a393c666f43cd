/*
 * Shows the call and SMS history from Dbs.History in two list controls, and lets the user remove
 * entries after confirming. The page is itself the callback target for the Get and Delete requests
 * of both histories. When the page loads it starts both Get requests, and when it unloads it
 * cancels any pending requests and clears the lists. Each pending request's handle is kept in one
 * of four fields until the request's Success or Failed callback clears it. Right-tap and the app
 * bar buttons go through MessageBoxRT, which starts a Delete. A successful Delete unbinds and
 * rebinds that history, so the list is reloaded from the store.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.UI;
using Microsoft.UI.Composition.SystemBackdrops;
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Windows.ApplicationModel;
using Windows.ApplicationModel.Activation;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Windows.Graphics;
using WinRT;
using Vsn.Ng.LogTrace;
using Vsn.Vccb.Session;
using WelbeTix.Common;
using WelbeTix.Code;
using WelbeTix.Controls;
using Dbs.History;
using Windows.Storage;
using static vsn.ng;
using static WelbeTix.Controls.ConversationHistoryControl;
using static WelbeTix.Controls.CallHistoryControl;


namespace WelbeTix.Pages
{
    public sealed partial class HistoryPage : LayoutAwarePage, Dbs.History.Call.IGet, Dbs.History.Call.IDelete,
                                                                Dbs.History.Sms.IGet, Dbs.History.Sms.IDelete
    {
        #region ctor stuff

        /// <summary>
        /// Handle of the pending call-history Get request. It is non-null only while the request is
        /// outstanding, and is cleared by Success, by Failed or by UnbindHistory.
        /// </summary>
        private Object _SysRef = null;
        /// <summary>
        /// Handle of the pending call-history Delete request, cleared by the IDelete callbacks or
        /// by UnbindHistory.
        /// </summary>
        private Object _SysRefDel = null;
        /// <summary>
        /// Handle of the pending SMS-history Get request, with the same lifetime rules as _SysRef.
        /// </summary>
        private Object _SysRefConversation = null;
        /// <summary>
        /// Handle of the pending SMS-history Delete request, cleared by the Sms IDelete callbacks
        /// or by UnBindConversationHistory.
        /// </summary>
        private Object _SysRefConversationDel = null;

        /// <summary>
        /// The named controls exist only after InitializeComponent, so the right-tap handlers are
        /// attached after it.
        /// </summary>
        public HistoryPage()
        {
            this.InitializeComponent();
            theCallHistoryControl.RightTapped += HistoryControl_RightTapped;
            theConversationHistoryControl.RightTapped += TheConversationHistoryControl_RightTapped;
        }

        private void HistoryControl_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            // Marking the event handled stops the right-tap from being processed further up the
            // tree.
            e.Handled = true;
            // The tapped element's DataContext is the bound list item. It is null when the tap
            // lands outside any item, and then nothing happens.
            var clickedItem = (e.OriginalSource as FrameworkElement)?.DataContext;
            if (clickedItem != null)
            {
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        // Passes the item's call record so the dialog can show its details and
                        // delete it by CallId. The call goes with conversation=false.
                        var itemCall = (clickedItem as CallItem).Call;
                        Contact itemContact = (clickedItem as CallItem).Contact;
                        string title = "Remove call info from history";
                        string content = "Are you sure you want to remove this call?\n";
                        MessageBoxRT(title, content, itemCall, false);
                    }
                }
            }
        }

        private void TheConversationHistoryControl_RightTapped(object sender, RightTappedRoutedEventArgs e)
        {
            e.Handled = true;
            var clickedItem = (e.OriginalSource as FrameworkElement)?.DataContext;
            if (clickedItem != null)
            {
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        // A conversation is represented by its last message record, which carries
                        // the other party id and type that MessageBoxRT uses for the delete.
                        var itemConversation = (clickedItem as ConversationItem).LastMessage;
                        Contact itemContact = (clickedItem as ConversationItem).Contact;
                        string title = "Remove conversation info from history";
                        string content = "Are you sure you want to remove this conversation?\n";
                        MessageBoxRT(title, content, itemConversation, true);
                    }
                }
            }
        }
        #endregion

        #region Page state management

        #endregion

        /// <summary>
        /// Nothing is restored from navigation state. The lists are reloaded each time the page
        /// raises Loaded.
        /// </summary>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
        }
        /// <summary>
        /// Starts both history loads under the shared lock. The results arrive later through the
        /// IGet callbacks below.
        /// </summary>
        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    BindHistory();
                    BindConversationHistory();
                }
            }
        }

        /// <summary>
        /// Cancels pending requests and empties both lists when the page leaves the visual tree.
        /// </summary>
        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    UnbindHistory();
                    UnBindConversationHistory();
                }
            }
        }

        public void BindHistory()
        {
            using (CLogTrace.FunctionEntry())
            {
                // Call.Get.Start takes the callback target first and the activity second.
                // Sms.Get.Start takes them in the opposite order.
                Dbs.History.Call.Get.Start(this, null/*activity*/, out _SysRef);
            }
        }
        public void BindConversationHistory()
        {
            using (CLogTrace.FunctionEntry())
            {
                Dbs.History.Sms.Get.Start(null/*activity*/, this, out _SysRefConversation);
            }
        }
        public void UnbindHistory()
        {
            using (CLogTrace.FunctionEntry())
            {
                // A handle is cancelled only if a request is still pending. It is then nulled, so
                // a later Unbind does not cancel it again.
                if (_SysRef != null)
                {
                    Dbs.History.Call.Get.Cancel(_SysRef);
                    _SysRef = null;
                }
                if (_SysRefDel != null)
                {
                    Dbs.History.Call.Delete.Cancel(_SysRefDel);
                    _SysRefDel = null;
                }
                // Setting Calls to null clears the displayed call list until the next Success
                // supplies records.
                theCallHistoryControl.Calls = null;
            }
        }
        public void UnBindConversationHistory()
        {
            using (CLogTrace.FunctionEntry())
            {
                if (_SysRefConversation != null)
                {
                    Dbs.History.Sms.Get.Cancel(_SysRefConversation);
                    _SysRefConversation = null;
                }
                if (_SysRefConversationDel != null)
                {
                    Dbs.History.Sms.Delete.Cancel(_SysRefConversationDel);
                    _SysRefConversationDel = null;
                }
                theConversationHistoryControl.Conversations = null;
            }
        }

        /// <summary>
        /// On failure only the handle is released. The list and its empty text are left as they
        /// were.
        /// </summary>
        void Dbs.History.Call.IGet.Failed(object systemReference, object clientReference, string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRef = null;
            }
        }

        /// <summary>
        /// With no records, EmptyText shows "No call history". With any records it is set to empty
        /// so no placeholder appears, and the list itself is then set from the records.
        /// </summary>
        void Dbs.History.Call.IGet.Success(object systemReference, object clientReference, List<Dbs.History.Call.Record> historyRecords)
        {
            _SysRef = null;
            if (historyRecords.Count != 0)
            {
                theCallHistoryControl.EmptyText = "";
            }
            else
            {
                theCallHistoryControl.EmptyText = "No call history";
            }
            theCallHistoryControl.Calls = historyRecords;
        }

        void Dbs.History.Call.IDelete.Failed(string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRefDel = null;
            }
        }

        /// <summary>
        /// The delete handle is cleared before UnbindHistory, so Unbind does not cancel the request
        /// that has just completed. Unbind then cancels any running Get and clears the list, and
        /// Bind starts a fresh load that reflects the deletion.
        /// </summary>
        void Dbs.History.Call.IDelete.Success()
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRefDel = null;
                UnbindHistory();
                BindHistory();
            }
        }
        #region ConversationHistory
        void Dbs.History.Sms.IGet.Failed(object systemReference, object clientReference, string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Releases the SMS Get handle. The conversation list is left unchanged.
                _SysRefConversation = null;
            }
        }
        /// <summary>
        /// Mirrors the call-history Success: an empty result shows "No conversation history", and
        /// any records replace the conversation list.
        /// </summary>
        void Dbs.History.Sms.IGet.Success(object systemReference, object clientReference, List<Dbs.History.Sms.Record> historyRecords)
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRefConversation = null;
                if (historyRecords.Count!=0)
                {
                    theConversationHistoryControl.EmptyText = "";
                }
                else
                {
                    theConversationHistoryControl.EmptyText = "No conversation history";
                }
                theConversationHistoryControl.Conversations = historyRecords;
            }
        }

        void Dbs.History.Sms.IDelete.Failed(string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRefConversationDel = null;
            }
        }

        /// <summary>
        /// Same order as the call Delete success: clear the completed handle first, then unbind and
        /// rebind, so the conversation list is reloaded.
        /// </summary>
        void Dbs.History.Sms.IDelete.Success()
        {
            using (CLogTrace.FunctionEntry())
            {
                _SysRefConversationDel = null;
                UnBindConversationHistory();
                BindConversationHistory();
            }
        }
        #endregion ConversationHistory

        #region CallHistory
        /// <summary>
        /// Selection changes in the call list only open a trace scope and do nothing else.
        /// </summary>
        private void theCallHistoryControl_CallHistorySelectionChanged()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }
        #endregion

        #region ConversationHistory
        /// <summary>
        /// Selection changes in the conversation list only open a trace scope and do nothing else.
        /// </summary>
        private void theConversationHistoryControl_ConversationSelectionChanged()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }
        #endregion

        #region AppBar
        private void btnDeleteAllCallHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    string title = "Remove call history";
                    string content = "Are you sure you want to remove all the call history?";
                    // Passing null as Info makes a Yes in the dialog delete the whole call history
                    // rather than one record.
                    MessageBoxRT(title, content, null, false);
                }
            }
        }

        private void btnDeleteAllSmsHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    string title = "Remove sms history";
                    string content = "Are you sure you want to remove all the sms history?";
                    // With null Info and conversation=true, a Yes deletes the whole SMS history.
                    MessageBoxRT(title, content, null, true);
                }
            }
        }
        /// <summary>
        /// Starts one Delete request per selected call, by CallId, and one per selected
        /// conversation, by other party id and type. No confirmation dialog is shown. Each Start
        /// writes its handle into the same field.
        /// </summary>
        private void btnDeleteSelectedHistory_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    var selCalls = theCallHistoryControl.SelectedCalls;
                    foreach (var item in selCalls)
                    {
                        Dbs.History.Call.Delete.Start(null/*activity*/, this, out _SysRefDel, item.Call.CallId);
                    }
                    var selConversations = theConversationHistoryControl.SelectedConversations;
                    foreach (var item in selConversations)
                    {
                        Dbs.History.Sms.Delete.Start(null/*activity*/, this, out _SysRefConversationDel, item.LastMessage.OtherPartyId, item.LastMessage.OtherPartyType);
                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Re-dials from a history entry. A Callback call opens ActiveCallBackPage with the A
        /// number and the other party. A Mobile call opens ActiveCallPage with the other party as
        /// destination. Any other call type does nothing.
        /// </summary>
        private void theCallHistoryControl_CallImageClickedEvent(CallItem item)
        {
            if (item?.Call == null)
            {
                vsn.ng.logtrace.Trace(0, "Call object in call history is null");
                return;
            }
            var contact = item?.Contact;
            // When the number is not linked to a contact, an Unknown contact is built whose name
            // and single Home number are both the other party. This gives the call pages a contact
            // to show.
            if (contact == null)
            {
                contact = new Contact
                {
                    eContactType = EContactType.Unknown
                };
                contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Home, item.Call.OtherParty));
                contact.Name = item.Call.OtherParty;
            }
            if (item.Call.CallType == (int)ECallType.Callback)
            {
                Misc.Navigate(typeof(ActiveCallBackPage), new ActiveCallBackPage.NavigationParameter
                {
                    ANr = item.Call.ANumber,
                    BNr = item.Call.OtherParty,
                    contact = contact
                });
            }
            else if (item.Call.CallType == (int)ECallType.Mobile)
            {
                Misc.Navigate(typeof(ActiveCallPage), new ActiveCallPage.NavigationParameter
                {
                    Contact = contact,
                    Destination = item.Call.OtherParty
                });
            }
        }

        /// <summary>
        /// A linked contact opens ContactDetailsPage with a two-element list [contact, other
        /// party]. With no contact, a non-empty number opens NonContactDetailsPage with just the
        /// number string. Otherwise the page only logs.
        /// </summary>
        private void theCallHistoryControl_CallInfoClickedEvent(CallItem item)
        {
            var oContact = item.Contact;
            if (oContact == null)
            {
                if (!string.IsNullOrEmpty(item.Call.OtherParty))
                {
                    Misc.Navigate(typeof(NonContactDetailsPage), item.Call.OtherParty);
                }
                else
                {
                    CLogTrace.Instance.Log("No Contact or Phonenumber found for called contact, we cannot navigate");
                }
            }
            else
            {
                var parameter = new List<object>();
                parameter.Add(oContact);
                parameter.Add(item.Call.OtherParty);
                Misc.Navigate(typeof(ContactDetailsPage), parameter);
            }
        }

        /// <summary>
        /// A contact with a number other than the empty string opens ContactDetailsPage with
        /// [Contact, OtherParty]. A null Contact with any non-null OtherParty, even an empty one,
        /// opens NonContactDetailsPage. Only a null Contact with a null OtherParty is logged and
        /// ignored.
        /// </summary>
        private void theConversationHistoryControl_ConversationSelected(Contact Contact, string OtherParty)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (Contact != null && OtherParty != string.Empty)
                    {
                        var parameter = new List<object>();
                        parameter.Add(Contact);
                        parameter.Add(OtherParty);
                        Misc.Navigate(typeof(ContactDetailsPage), parameter);
                    }
                    else if (OtherParty != null)
                    {
                        Misc.Navigate(typeof(NonContactDetailsPage), OtherParty);
                    }
                    else
                    {
                        CLogTrace.Instance.Log("No Contact or Phonenumber found, we cannot navigate");
                    }
                }
            }
        }

        /// <summary>
        /// Closing the app bar deselects every item in both lists.
        /// </summary>
        private void PageAppBar_Closed(object sender, object e)
        {
            theConversationHistoryControl.DeselectAll();
            theCallHistoryControl.DeselectAll();
        }

        /// <summary>
        /// Shows a Yes/No confirmation and, on Yes, starts the matching Delete. The conversation
        /// flag selects SMS or call, and a null Info means delete the whole history of that kind.
        /// Info must be an Sms.Record when conversation is true and a Call.Record otherwise, or the
        /// cast throws. The method is async void, so callers return before the user answers.
        /// </summary>
        private async void MessageBoxRT(string Title, string Content, object Info, bool conversation)
        {
            Dbs.History.Sms.Record smsInfo = null;
            Dbs.History.Call.Record callInfo = null;
            if (conversation)
            {

                smsInfo = (Dbs.History.Sms.Record)Info;
                if (smsInfo != null)
                {
                    string time = ConvertDate(smsInfo.Sent);

                    // Appends the details under the question, for example "\n  - <other party>\n
                    // - Today 14:05". The call branch also adds the duration line.
                    Content += "\n  - " + smsInfo.OtherParty + "\n  - " + time;
                }
            }
            else
            {
                callInfo = (Dbs.History.Call.Record)Info;
                if (callInfo != null)
                {
                    string time = ConvertDate(callInfo.CallStart);

                    Content += "\n  - " + callInfo.OtherParty + "\n  - " + time + "\n  - Duration: " + callInfo.Duration + " sec.";
                }
            }

            ContentDialog dialog = new ContentDialog();
            dialog.Title = Title;
            dialog.Content = Content;
            dialog.PrimaryButtonText = "Yes";
            dialog.PrimaryButtonClick += Dialog_PrimaryButtonClick;
            dialog.SecondaryButtonText = "No";
            dialog.SecondaryButtonClick += Dialog_SecondaryButtonClick;
            dialog.XamlRoot = this.XamlRoot;
            // The returned result is not inspected. The work happens in the PrimaryButtonClick
            // handler attached above.
            ContentDialogResult result = await dialog.ShowAsync();

            // This local function captures callInfo, smsInfo and conversation from the enclosing
            // call, so each dialog deletes the record it was opened for.
            void Dialog_PrimaryButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                // A non-null record means a single-item delete: an SMS conversation by other party
                // id and type, or a call by CallId.
                if (callInfo != null || smsInfo != null)
                {
                    if (conversation)
                        Dbs.History.Sms.Delete.Start(null/*activity*/, this, out _SysRefConversationDel, smsInfo.OtherPartyId, smsInfo.OtherPartyType);
                    else
                        Dbs.History.Call.Delete.Start(null/*activity*/, this, out _SysRefDel, callInfo.CallId);
                }
                else
                {
                    // Start without an identifier is the delete-all form, used by the app bar
                    // buttons.
                    if (conversation)
                        Dbs.History.Sms.Delete.Start(null/*activity*/, this, out _SysRefConversationDel);
                    else
                        Dbs.History.Call.Delete.Start(null/*activity*/, this, out _SysRefDel);
                }
            }
            // No starts nothing. The dialog simply closes.
            void Dialog_SecondaryButtonClick(ContentDialog sender, ContentDialogButtonClickEventArgs args)
            {
                return;
            }
        }

        /// <summary>
        /// Formats a timestamp relative to the current local date for the confirmation text.
        /// </summary>
        private static string ConvertDate(DateTime value)
        {
            var time = value;
            DateTime date = DateTime.Now;

            // Only calendar dates are compared, so the difference is a whole number of days and
            // the exact comparisons below hold. For example, now Wednesday 08:00 and value Tuesday
            // 23:59 gives 1, which formats as "Yesterday 23:59".
            var difference = (date.Date - time.Date).TotalDays;
            string showDate = "";

            if (difference == 0)
            {
                showDate = string.Format("Today {0}",
                      time.ToString("HH:mm"));
            }
            else if (difference == 1)
            {
                showDate = string.Format("Yesterday {0}",
                time.ToString("HH:mm"));
            }
            else if (difference < 7)
            {
                showDate = string.Format("{0} {1}",
                time.ToString("ddd"),
                time.ToString("HH:mm"));
            }
            else
            {
                // Seven or more days back shows only the date, with no time, such as "03-02-2020".
                showDate = time.ToString("dd-MM-yyyy");
            }
            return showDate;
        }
    }
}
