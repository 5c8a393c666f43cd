/*
 * Shows call history records as bindable CallItem rows and passes user actions to the host through
 * events. The Calls setter wraps each record with its contact from ContactList.Instance and the
 * control's current ContactNameVisibility, refills _Items, raises HistoryChanged and then binds
 * cvs1 to _Items. Tile clicks raise CallImageClickedEvent, item clicks raise CallInfoClickedEvent,
 * and list selection changes raise CallHistorySelectionChanged. SelectedCalls and DeselectAll read
 * and reset the list view's selection. The constructor and the click and selection handlers run
 * under the shared vsn.ng.synchronization lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WelbeTix.Code;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Controls
{
    public sealed partial class CallHistoryControl : UserControl
    {
        public delegate void CallImageClickedEventHandler(CallItem item);
        public event CallImageClickedEventHandler CallImageClickedEvent;
        public delegate void CallInfoClickedEventHandler(CallItem item);
        public event CallInfoClickedEventHandler CallInfoClickedEvent;
        public delegate void CallHistorySelectionChangedHandler();
        public event CallHistorySelectionChangedHandler CallHistorySelectionChanged;

        /// <summary>
        /// Row model for one call; the icon and number-type text are computed on each read from
        /// Call and Contact rather than stored.
        /// </summary>
        public class CallItem
        {
            public Dbs.History.Call.Record Call { get; set; }
            public Contact Contact { get; set; }
            public Visibility ContactNameVisibility { get; set; }
            /// <summary>
            /// Looks for the contact number whose text exactly equals Call.OtherParty and returns
            /// its type name; a missing call, a missing contact or no exact match all give "Home".
            /// </summary>
            public string PhoneNrType
            {
                get
                {
                    if (Call != null && Contact != null)
                    {
                        ContactPhoneNumber cpn = Contact.ltPhoneNumber.Find(x => x.sPhoneNumber == Call.OtherParty);
                        if (cpn != null)
                        {
                            return cpn.ePhoneNumberType.ToString();
                        }
                    }
                    return "Home";
                }
            }

            /// <summary>
            /// Picks the icon resource key from CallType; a null Call or any other call type falls
            /// back to the Mobile icon, and the cast gives null if the resource is absent or not a
            /// BitmapImage.
            /// </summary>
            public BitmapImage Image 
            { 
                get 
                {
                    if (Call != null)
                    {
                        switch (Call.CallType)
                        {
                            case (int)ECallType.Mobile:
                                return Application.Current.Resources["CallImageSmall32"] as BitmapImage;
                            case (int)ECallType.Callback:
                                return Application.Current.Resources["CallbackImageSmall32"] as BitmapImage;
                            case (int)ECallType.GeoCall:
                                return Application.Current.Resources["GeoCallImageSmall32"] as BitmapImage;
                        }
                    }
                    return Application.Current.Resources["CallImageSmall32"] as BitmapImage;
                }
            }
            /// <summary>
            /// Mirrors Image using the inverted resources, so a new call type needs a case in both
            /// switches.
            /// </summary>
            public BitmapImage InvertedImage
            {
                get
                {
                    if (Call != null)
                    {
                        switch (Call.CallType)
                        {
                            case (int)ECallType.Mobile:
                                return Application.Current.Resources["CallImageSmallInverted32"] as BitmapImage;
                            case (int)ECallType.Callback:
                                return Application.Current.Resources["CallbackImageSmallInverted32"] as BitmapImage;
                            case (int)ECallType.GeoCall:
                                return Application.Current.Resources["GeoCallImageSmallInverted32"] as BitmapImage;
                        }
                    }
                    return Application.Current.Resources["CallImageSmallInverted32"] as BitmapImage;
                }
            }
        }

        /// <summary>
        /// Once Calls has bound this same instance as cvs1.Source, clearing or adding items updates
        /// the list view through collection notifications.
        /// </summary>
        private ObservableCollection<CallItem> _Items = new ObservableCollection<CallItem>();

        internal event EventHandler HistoryChanged;

        public CallHistoryControl()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    InitializeComponent();
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                _Items.Clear();
                // Raised after clearing, so listeners that read IsEmpty see true.
                if (HistoryChanged != null)
                {
                    HistoryChanged(this, new EventArgs());
                }
            }
        }

        private void SimpleTile_Click_Call(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (CallImageClickedEvent != null)
                    {
                        // The tile's DataContext is the CallItem it renders; any other DataContext
                        // makes this cast throw.
                        CallItem item = (CallItem)((SimpleTile)sender).DataContext;
                        CallImageClickedEvent(item);
                    }
                }
            }
        }

        private void CallHistory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    CallHistorySelectionChanged?.Invoke();
                }
            }
        }

        public List<CallItem> SelectedCalls
        {
            get
            {
                // Returns a new list each call, so changing it does not change the selection.
                return CallHistory.SelectedItems.Cast<CallItem>().ToList();
            }
        }

        public void DeselectAll()
        {
            CallHistory.SelectedItems.Clear();
        }

        private void CallHistory_ItemClick(object sender, ItemClickEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (CallInfoClickedEvent != null)
                    {
                        CallItem item = (CallItem)e.ClickedItem;
                        CallInfoClickedEvent(item);
                    }
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                // Counts current items, so this is true before Calls is first assigned and after
                // Clear.
                if (_Items == null)
                {
                    return true;
                }
                else
                {
                    return _Items.Count == 0;
                }
            }
        }

        public string EmptyText
        {
            set
            {
                tbNoCalls.Text = value;
            }
        }

        /// <summary>
        /// Copied into each CallItem when Calls is assigned; later changes do not reach existing
        /// rows, so set it before Calls.
        /// </summary>
        public Visibility ContactNameVisibility { get; set; }

        public List<Dbs.History.Call.Record> Calls
        {
            set
            {
                _Items.Clear();
                // A null list leaves the items cleared but raises no HistoryChanged and does not
                // rebind cvs1.
                if(value != null)
                {
                    foreach (Dbs.History.Call.Record c in value)
                    {
                        CallItem item = new CallItem
                        {
                            Call = c,
                            Contact = ContactList.Instance.Get(c.OtherPartyId, c.OtherPartyType),
                            ContactNameVisibility = ContactNameVisibility
                        };
                        _Items.Add(item);
                    }
                    // Raised once after all rows are added, before cvs1 is rebound.
                    if (HistoryChanged != null)
                    {
                        HistoryChanged(this, new EventArgs());
                    }
                    cvs1.Source = _Items;
                }
            }
        }
    }
}
