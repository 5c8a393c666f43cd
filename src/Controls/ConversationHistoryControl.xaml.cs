/*
 * Shows SMS conversations as a list. The Conversations setter turns each last-message record into
 * a ConversationItem, looks up its contact, and binds the filled collection as the source of cvs1.
 * A change of selection is passed on as ConversationSelectionChanged, and a click on an item is
 * passed on as ConversationSelected with the contact and the number. SelectedConversations and
 * DeselectAll work on the list's selected items, and the event handlers run under the
 * vsn.ng.synchronization lock.
 */
using System.Collections.Generic;
using System.Linq;
using WelbeTix.Code;
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Controls
{
    /// <summary>
    /// The SMS conversations of the history page: one entry per other party with its last message.
    /// </summary>
    public sealed partial class ConversationHistoryControl : UserControl
    {
        /// <summary>
        /// This event carries no arguments, so a handler finds what is selected through
        /// SelectedConversations.
        /// </summary>
        public delegate void ConversationSelectionChangedHandler();
        public event ConversationSelectionChangedHandler ConversationSelectionChanged;
        public delegate void ConversationSelectedHandler(Contact contact, string otherParty);
        public event ConversationSelectedHandler ConversationSelected;

        /// <summary>
        /// Pairs a conversation's last message with its contact. Contact may be null, and Name then
        /// falls back to the number.
        /// </summary>
        public class ConversationItem
        {
            public Dbs.History.Sms.Record LastMessage { get; set; }
            public Contact Contact { get; set; }

            /// <summary>The contact's name, or the number when the other party is no contact.</summary>
            public string Name
            {
                get
                {
                    if (Contact != null)
                    {
                        return Contact.Name;
                    }
                    // With neither a contact nor a last message, Name is an empty string rather
                    // than null.
                    return (LastMessage != null) ? LastMessage.OtherParty : "";
                }
            }
        }

        /// <summary>
        /// The same collection is cleared and refilled on every set of Conversations; it is never
        /// replaced.
        /// </summary>
        private ObservableCollection<ConversationItem> _Items = new ObservableCollection<ConversationItem>();

        public ConversationHistoryControl()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    InitializeComponent();
                }
            }
        }

        private void ConversationHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // When nothing has subscribed, the selection change is dropped.
                    if (ConversationSelectionChanged != null)
                    {
                        ConversationSelectionChanged();
                    }
                }
            }
        }

        /// <summary>
        /// Raises <see cref="ConversationSelected"/> with the contact (null when the other party is no contact)
        /// and the other party's number the last message went to.
        /// </summary>
        private void ConversationHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    ConversationItem item = e.ClickedItem as ConversationItem;
                    // A clicked item that is not a ConversationItem, or one without a last
                    // message, raises nothing, because the number passed on comes from
                    // LastMessage.
                    if (item != null && item.LastMessage != null && ConversationSelected != null)
                    {
                        ConversationSelected(item.Contact, item.LastMessage.OtherParty);
                    }
                }
            }
        }

        public List<ConversationItem> SelectedConversations
        {
            get
            {
                // ToList builds a new list on each read, so changing it leaves the list's
                // selection as it is.
                return ConversationHistory.SelectedItems.Cast<ConversationItem>().ToList();
            }
        }

        public void DeselectAll()
        {
            ConversationHistory.SelectedItems.Clear();
        }

        public string EmptyText
        {
            set
            {
                tbNoConversations.Text = value;
            }
        }

        /// <summary>
        /// The last message of each conversation, newest first; null empties the list.
        /// </summary>
        public List<Dbs.History.Sms.Record> Conversations
        {
            set
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // Clearing first makes each set a replacement: setting three records and then
                    // one leaves a single item, and setting null leaves none.
                    _Items.Clear();
                    if (value != null)
                    {
                        foreach (Dbs.History.Sms.Record record in value)
                        {
                            // Items keep the order of the given records; each contact is looked up
                            // by the record's OtherPartyId and OtherPartyType.
                            ConversationItem item = new ConversationItem
                            {
                                LastMessage = record,
                                Contact = ContactList.Instance.Get(record.OtherPartyId, record.OtherPartyType)
                            };
                            _Items.Add(item);
                        }
                    }
                    // The source is assigned again after every refill, including when the list is
                    // empty.
                    cvs1.Source = _Items;
                }
            }
        }
    }
}
