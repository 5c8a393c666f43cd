/*
 * Shows the most recently contacted parties by merging call and SMS history into one list.
 * BindHistory starts a call-history query and an SMS-history query, and both are handed the same
 * list as their client reference. Each success or failure callback clears its own pending
 * reference, adds any records to that shared list, and calls ProcessQueryResults. The list is
 * bound to cvs1 only once both references are null, meaning both queries have answered. Unloading
 * cancels whatever is still pending and clears the binding, and clicking an item opens a details
 * page for that party.
 */
using System.Collections.Generic;
using System.Linq;

using Dbs.History.Call;
using Dbs.History.Sms;

using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Data;

using WelbeTix.Code;
using WelbeTix.Pages;

using Vsn.Ng.LogTrace;

namespace WelbeTix.Controls
{
    public sealed partial class RecentlyCalledContactsControl : UserControl,
                                                                Dbs.History.Call.IGet,
                                                                Dbs.History.Sms.IGet
    {
        /// <summary>
        /// Passed as the count to each history query, and it also caps the merged list after
        /// duplicates are removed.
        /// </summary>
        private const int c_recordCount = 9;

        /// <summary>
        /// Non-null while the call-history query is pending. ProcessQueryResults treats null as
        /// "this query has finished".
        /// </summary>
        private object _systemReferenceCall = null;
        private object _systemReferenceSms  = null;

        public RecentlyCalledContactsControl()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Cancels any query still running so that no callback fills the list for a control
            // that has been unloaded.
            lock(vsn.ng.synchronization)
            {
                using var functionEntry = CLogTrace.FunctionEntry();

                if(_systemReferenceCall != null)
                {
                    Dbs.History.Call.Get.Cancel(_systemReferenceCall);
                    _systemReferenceCall = null;
                }

                if(_systemReferenceSms != null)
                {
                    Dbs.History.Sms.Get.Cancel(_systemReferenceSms);
                    _systemReferenceSms = null;
                }

                // Clears the binding so the unloaded control no longer holds the history list.
                cvs1.Source = null;
            }
        }

        private void History_ItemClick(object sender, ItemClickEventArgs e)
        {
            lock(vsn.ng.synchronization)
            {
                RecentlyContacted recentlyContacted = e.ClickedItem as RecentlyContacted;
                
                Code.Contact contact = null;
                // The contact lookup uses both the party's ID and its type.
                contact = ContactList.Instance.Get(recentlyContacted.OtherPartyId,
                                                   recentlyContacted.OtherPartyType);

                if(contact != null)
                {
                    // ContactDetailsPage receives a two-item list: the contact, then an empty
                    // string.
                    var navigationArgs = new List<object>();
                    navigationArgs.Add(contact);
                    navigationArgs.Add("");

                    Code.Misc.Navigate(typeof(ContactDetailsPage), navigationArgs);
                }
                else
                {
                    // If the party is not a known contact, only its ID is passed to the
                    // non-contact page.
                    Code.Misc.Navigate(typeof(Pages.NonContactDetailsPage), recentlyContacted.OtherPartyId);
                }
            }
        }

        public void BindHistory()
        {
            lock(vsn.ng.synchronization)
            {
                using var functionEntry = CLogTrace.FunctionEntry();

                // One list is shared by both queries through their client reference, so each
                // callback adds its records to the same collection.
                List<RecentlyContacted> records = new List<RecentlyContacted>();
                // The Call and Sms Start methods take the callback target and the client list in
                // opposite order.
                Dbs.History.Call.Get.Start(this,
                                           records,
                                           out _systemReferenceCall,
                                           c_recordCount);

                Dbs.History.Sms.Get.Start(records,
                                          this,
                                          out _systemReferenceSms,
                                          c_recordCount);
            }
        }

        public void UnBindHistory()
        {
             lock(vsn.ng.synchronization)
             {
                using var functionEntry = CLogTrace.FunctionEntry();

                // Only clears the displayed list. It does not cancel queries that are still
                // running, unlike the unload handler.
                cvs1.Source = null;
            }
        }

                                         void Dbs.History.Call.IGet.Failed(object     systemReference,
                                                                           object     clientReference,
                                                                           string     error)
        {
            using var functionEntry = CLogTrace.FunctionEntry();

            // Clearing the reference marks this query as finished, even on failure, so a failed
            // call query does not stop the SMS results from being shown.
            _systemReferenceCall = null;
            
            vsn.ng.logtrace.Trace(error);
            
            // On failure nothing is added, but the shared list is still passed on so it can bind
            // whatever the other query supplied.
            List<RecentlyContacted> records = clientReference as List<RecentlyContacted>;
            ProcessQueryResults(records);
        }

                                         void Dbs.History.Call.IGet.Success( object                         systemReference,
                                                                             object                         clientReference,
                                                                             List<Dbs.History.Call.Record>  historyRecords)
        {
            using var functionEntry = CLogTrace.FunctionEntry();

            // Marks the call query as done before results are processed, so the final-bind check
            // can succeed.
            _systemReferenceCall = null;

            List<RecentlyContacted> records = clientReference as List<RecentlyContacted>;
            foreach(Dbs.History.Call.Record record in historyRecords)
            {
                var recentlyContacted = new RecentlyContacted(record);
                records.Add(recentlyContacted);
            }

            ProcessQueryResults(records);
        }

                                         void Dbs.History.Sms.IGet.Failed(object     systemReference,
                                                                          object     clientReference,
                                                                          string     error)
        {
            using var functionEntry = CLogTrace.FunctionEntry();

            // Same completion marking as the call-failure handler, for the SMS query.
            _systemReferenceSms = null;
            
            vsn.ng.logtrace.Trace(error);
            
            List<RecentlyContacted> records = clientReference as List<RecentlyContacted>;
            ProcessQueryResults(records);
        }

                                         void Dbs.History.Sms.IGet.Success(object                       systemReference,
                                                                           object                       clientReference,
                                                                           List<Dbs.History.Sms.Record> historyRecords)
        {
            using var functionEntry = CLogTrace.FunctionEntry();

            // Marks the SMS query as done before its records are merged.
            _systemReferenceSms = null;

            List<RecentlyContacted> records = clientReference as List<RecentlyContacted>;
            foreach(Dbs.History.Sms.Record record in historyRecords)
            {
                RecentlyContacted recentlyContacted = new RecentlyContacted(record);
                records.Add(recentlyContacted);
            }
            
            ProcessQueryResults(records);
        }

        /// <summary>
        /// Acts only after the second callback arrives, because the first one finds the other
        /// reference still set and does nothing.
        /// </summary>
        private void ProcessQueryResults(List<RecentlyContacted> recentlyContactedList)
        {
            // Example: a call to A at 10:05, an SMS from A at 10:07 and a call to B at 9:00 reduce
            // to A's 10:07 SMS, then B's call.
            if((_systemReferenceCall == null) &&
               (_systemReferenceSms  == null))
            {
                // Eliminate the duplicate "other party IDs," leaving their most-recent
                // history events.
                List<RecentlyContacted> uniqueRecentlyContactedList =
                                      (from x in recentlyContactedList
                                       group x by x.OtherPartyId
                                       into y
                                       select y.OrderByDescending(r => r.Timestamp).First()
                                       ).ToList<RecentlyContacted>();

                // Sort the eliminated-duplicates list descending, by date-time.
                List<RecentlyContacted> historyList =
                                       (from x in uniqueRecentlyContactedList
                                        orderby x.Timestamp descending
                                        select x).Take(c_recordCount).ToList<RecentlyContacted>();

                // The shown list holds at most nine parties, newest first, with one entry per
                // other-party ID.
                cvs1.Source = historyList;
            }
        }
    }
}
