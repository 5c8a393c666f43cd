/*
 * Holds the app's phone contacts and the XAML value converters and SMS item that its pages bind
 * to. ContactPhoneNumber and Contact carry the data, and ContactList.Instance is the single shared
 * store that the VoIP client fills through AddVoipContact and then closes with
 * SignalLastContactReceived. Every add or clear raises Changed, and a new Changed handler is
 * called once as soon as it subscribes. Lookups search the store by name and type, by phone number
 * or by a name hash, and GetGroupsByLetter builds alphabetical groups for a grouped list view. The
 * converters format call times, durations and visibility, and GuiSms raises PropertyChanged so
 * bound SMS views refresh.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text;
using System.Collections;
using System.ComponentModel;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Media.Imaging;
using Vsn.Ng.LogTrace; 

namespace WelbeTix.Code
{
    /// <summary>
    /// One number of a contact, with its type used to pick an icon.
    /// </summary>
    public class ContactPhoneNumber
    {
        public EPhoneNumberType ePhoneNumberType { get; set; }
        public string sPhoneNumber { get; set; }

        /// <summary>
        /// Looks up an icon in the application resources by number type. Work and Company share the
        /// office icon, and Other or any unlisted type falls back to the keypad icon. The `as` cast
        /// gives null if the resource found is not a BitmapImage.
        /// </summary>
        public BitmapImage Image 
        {
            get
            {
                BitmapImage oBitmap = null;
                switch (ePhoneNumberType)
                {
                    case EPhoneNumberType.Mobile:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Mobile48px"] as BitmapImage;
                        break;
                    case EPhoneNumberType.Work:
                    case EPhoneNumberType.Company:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Office48px"] as BitmapImage;
                        break;
                    case EPhoneNumberType.Home:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Home48px"] as BitmapImage;
                        break;
                    default:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Keypad48px"] as BitmapImage;
                        break;
                }
                return oBitmap;
            }
        }

        /// <summary>
        /// Same mapping as Image, but it reads the resource keys ending in "Inverted".
        /// </summary>
        public BitmapImage InvertedImage
        {
            get
            {
                BitmapImage oBitmap = null;
                switch (ePhoneNumberType)
                {
                    case EPhoneNumberType.Mobile:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Mobile48pxInverted"] as BitmapImage;
                        break;
                    case EPhoneNumberType.Work:
                    case EPhoneNumberType.Company:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Office48pxInverted"] as BitmapImage;
                        break;
                    case EPhoneNumberType.Home:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Home48pxInverted"] as BitmapImage;
                        break;
                    default:
                        oBitmap = Microsoft.UI.Xaml.Application.Current.Resources["Keypad48pxInverted"] as BitmapImage;
                        break;
                }
                return oBitmap;
            }
        }

        public ContactPhoneNumber(EPhoneNumberType eType, string sPhoneNumber)
        {
            this.ePhoneNumberType = eType;
            this.sPhoneNumber = sPhoneNumber;
        }
    }

    /// <summary>
    /// A contact as received from the VoIP client: a name, a contact type and any number of typed
    /// phone numbers.
    /// </summary>
    public class Contact
    {
        private List<ContactPhoneNumber> _ltPhoneNumber = new List<ContactPhoneNumber>();
        private string _Name;
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        /// <summary>
        /// Recomputed from the name on each read, so it changes whenever Name changes. Get(string
        /// PinHash) matches against this value.
        /// </summary>
        public string PinHash
        {
            get { return vsn.ng.encryption.md5.Get(_Name).Hash; }
        }
        /// <summary>
        /// Returns the live list and not a copy. Callers add numbers to it directly, and
        /// GetByPhoneNr searches it.
        /// </summary>
        public List<ContactPhoneNumber> ltPhoneNumber
        {
            get
            {
                return _ltPhoneNumber;
            }
        }

        public EContactType eContactType { get; set; }

        private bool _IsLastContact = false;
        public bool IsLastContact
        {
            get { return _IsLastContact; }
            set { _IsLastContact = value; }
        }
    }

    /// <summary>
    /// A list of contacts that belong under one group header. Key holds the header value, which
    /// GetGroupsByLetter sets to a lowercase letter or '#'. Items are stored as object.
    /// </summary>
    public class GroupInfoList<T> : List<object>
    {
        public object Key { get; set; }

        /// <summary>
        /// Hides List's public GetEnumerator and goes through the IEnumerable&lt;object&gt;
        /// interface, so callers enumerate the items as object.
        /// </summary>
        public IEnumerator<object> GetEnumerator()
        {
            return ((IEnumerable<object>)this).GetEnumerator();
        }
    }

    /// <summary>
    /// A process-wide contact store. The private constructor means Instance is the only
    /// ContactList.
    /// </summary>
    public class ContactList
    {
        private InnerContactList _ContactList = new InnerContactList();

        public InnerContactList Collection { get { return _ContactList; } }

        public static readonly ContactList Instance = new ContactList();

        public event ContactList.LastContactReceivedHandler LastContactReceived;

        public bool LastContactHasBeenReceived { get; set; }

        /// <summary>
        /// Adds the contact and then notifies Changed subscribers with null event args. No
        /// duplicate check is made, so adding the same contact twice lists it twice.
        /// </summary>
        public void AddVoipContact(Contact voipclientcontact)
        {
            using (CLogTrace.FunctionEntry())
            {
                this.Collection.Add(voipclientcontact);
                if (this._Changed != null)
                {
                    this._Changed(this, null);
                }
            }
        }

        /// <summary>
        /// Empties the store and raises Changed, the same way AddVoipContact does.
        /// </summary>
        public void RemoveAllVoipClientContacts()
        {
            using (CLogTrace.FunctionEntry())
            {
                this.Collection.Clear();
                if (this._Changed != null)
                {
                    this._Changed(this, null);
                }
            }
        }

        /// <summary>
        /// The flag is set before the event fires, so handlers already see true. Code that
        /// subscribes later can check LastContactHasBeenReceived instead of waiting for an event
        /// that has already happened.
        /// </summary>
        public void SignalLastContactReceived()
        {
            LastContactHasBeenReceived = true;
            if (LastContactReceived != null)
            {
                LastContactReceived(this);
            }
        }

        /// <summary>
        /// Maps the client's numeric type code: 0 Other, 1 Home, 2 Work, 3 Mobile. Any other code,
        /// such as 7, is treated as Home.
        /// </summary>
        public EPhoneNumberType convertVoipClientTypeToWindowsLiveType(int voipClientType)
        {
            switch (voipClientType)
            {
                case 0:
                    return EPhoneNumberType.Other;
                case 1:
                    return EPhoneNumberType.Home;
                case 2:
                    return EPhoneNumberType.Work;
                case 3:
                    return EPhoneNumberType.Mobile;
                default:
                    return EPhoneNumberType.Home;
            }
        }

        private event EventHandler _Changed;
        /// <summary>
        /// Custom accessors: adding a handler also calls it right away with this ContactList and
        /// null args, so a subscriber can render the current contents without waiting for the next
        /// change.
        /// </summary>
        public event EventHandler Changed
        {
            add
            {
                this._Changed += value;
                value(this, null);
            }
            remove
            {
                this._Changed -= value;
            }
        }

        /// <summary>
        /// Wraps an ObservableCollection but exposes only enumeration, Add and Clear. Its
        /// collection-change notifications are not visible outside, so ContactList raises Changed
        /// itself.
        /// </summary>
        public class InnerContactList : IEnumerable<Contact>
        {
            private ObservableCollection<Contact> itemCollection = new ObservableCollection<Contact>();

            public IEnumerator<Contact> GetEnumerator() { return this.itemCollection.GetEnumerator(); }
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

            public void Add(Contact item)
            {
                this.itemCollection.Add(item);
            }

            public void Clear()
            {
                this.itemCollection.Clear();
            }
            
        }

        private ContactList()
        {
            
        }

        /// <summary>
        /// Sorts by Name first and then groups by the lowercase first character, with null or empty
        /// names keyed '#'. Grouping keeps first-appearance order, so groups come out in sorted
        /// order and so do the items within each group. Example: "bob", "Alice", null sorts as
        /// null, "Alice", "bob" and gives the groups '#', 'a' and 'b'.
        /// </summary>
        internal List<GroupInfoList<Contact>> GetGroupsByLetter()
        {
            var groupResult = new List<GroupInfoList<Contact>>();

            var query = from item in this._ContactList
                        orderby item.Name
                        group item by (string.IsNullOrEmpty(item.Name) ? '#' : item.Name.ToLower()[0]) into g
                        select new { GroupName = g.Key, Items = g };

            foreach (var g in query)
            {
                GroupInfoList<Contact> info = new GroupInfoList<Contact>();
                info.Key = g.GroupName;
                foreach (Contact item in g.Items)
                {
                    info.Add(item);
                }
                groupResult.Add(info);
            }
            return groupResult;
        }

        /// <summary>
        /// Finds the first contact whose name matches ContactId case-insensitively and whose type's
        /// numeric value equals ContactType. A null ContactId, no match, or any exception during
        /// the search returns null.
        /// </summary>
        public Contact Get(string ContactId, short ContactType)
        {
            Contact oResult = null;
            try
            {
                if (ContactId != null)
                {
                    // The ?. makes contacts with a null Name compare as null, so they never match.
                    oResult = _ContactList.Where(contact => contact.Name?.ToLower() == ContactId.ToLower() && Convert.ToInt16(contact.eContactType) == ContactType).FirstOrDefault();
                }
            }
            catch (Exception)
            {

            }
            return oResult;
        }

        /// <summary>
        /// Returns the first contact that owns a number NumberPlan.ComparePhoneNumbers treats as
        /// equal to PhoneNumber, using the account's country. It scans contacts in insertion order.
        /// If nothing matches or any exception is thrown, it returns null.
        /// </summary>
        public Contact GetByPhoneNr(string PhoneNumber)
        {
            try
            {
                foreach (Contact oContact in _ContactList)
                {
                    foreach (ContactPhoneNumber oPhoneNumber in oContact.ltPhoneNumber)
                    {
                        if (Vsn.Ng.Misc.NumberPlan.ComparePhoneNumbers(oPhoneNumber.sPhoneNumber, PhoneNumber, Vsn.Vccb.vccb.account.eCountry, true, true))
                        {
                            return oContact;
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
            return null;
        }

        /// <summary>
        /// Computes every contact's PinHash during the scan and returns the first equal one. If
        /// there is no match or an exception is thrown, it returns null.
        /// </summary>
        public Contact Get(string PinHash)
        {
            Contact oResult = null;
            try
            {
                oResult = _ContactList.Where(contact => contact.PinHash == PinHash).FirstOrDefault();
            }
            catch (Exception)
            {

            }
            return oResult;
        }

        public delegate void LastContactReceivedHandler(object sender);
    }

    /// <summary>
    /// Formats a call start time for display, relative to the local calendar date.
    /// </summary>
    public class CallStartConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, string language)
        {
            if (value != null)
            {
                DateTime oCallStart = (DateTime)value;
                DateTime oToday = DateTime.Now;

                // Works on whole dates so the time of day doesn't count. A call two calendar days
                // ago at 14:05 gives 2 and shows the weekday abbreviation with 14:05. A start
                // seven or more days back shows only dd-MM-yyyy. A start on a later date gives a
                // negative value, which also takes the weekday branch.
                double iDiffDays = (oToday.Date - oCallStart.Date).TotalDays;
                if (iDiffDays == 0)
                {
                    return string.Format("Today {0}", oCallStart.ToString("HH:mm"));
                }
                else if (iDiffDays == 1)
                {
                    return string.Format("Yesterday {0}", oCallStart.ToString("HH:mm"));
                }
                else if (iDiffDays < 7)
                {
                    return string.Format("{0} {1}", oCallStart.ToString("ddd"), oCallStart.ToString("HH:mm"));
                }
                // Dates seven or more days back show no time.
                return oCallStart.ToString("dd-MM-yyyy");
            }
            else
            {
                return "";
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }

    /// <summary>
    /// Expects a boxed uint of seconds. Example: 125 becomes "2 min. 5 sec." and 3725 becomes 1
    /// hour, (3725/60)%60 = 2 minutes and 3725%60 = 5 seconds.
    /// </summary>
    public class DurationConverter : IValueConverter
    {
        object IValueConverter.Convert(object value, Type targetType, object parameter, string language)
        {
            if (value != null)
            {
                uint iDurationSec = (uint)value;

                if (iDurationSec < 60)
                {
                    return string.Format("Duration: {0} sec.", iDurationSec);
                }
                else if (iDurationSec < 3600)
                {
                    return string.Format("Duration: {0} min. {1} sec.", (iDurationSec / 60) % 60, iDurationSec % 60);
                }
                return string.Format("Duration: {0} hrs. {1} min. {2} sec.", iDurationSec / 3600, (iDurationSec / 60) % 60, iDurationSec % 60);
            }
            else
            {
                return "";
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }

    /// <summary>
    /// Shows an "empty list" label only when the bound count is zero or less.
    /// </summary>
    public class ItemCountToEmptyLabelVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            // A boxed int passes this test, but null does not, so a null or non-int value hides
            // the label.
            if (value is int?)
            {
                int? iCount = (int?)value;

                if ((iCount ?? 0) > 0)
                    return Visibility.Collapsed;
                else
                    return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }

    /// <summary>
    /// Null and false both give Collapsed. Only true shows the element.
    /// </summary>
    public class BooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value != null && ((bool)value))
            {
                return Visibility.Visible;
            }
            else
            {
                return Visibility.Collapsed;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }

    /// <summary>
    /// The reverse of BooleanToVisibilityConverter: null or false gives Visible.
    /// </summary>
    public class InverseBooleanToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language)
        {
            if (value != null && ((bool)value))
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, string language)
        {
            return null;
        }
    }

    /// <summary>
    /// One SMS row for the UI. Each property setter except TemporaryId and SmsId raises
    /// PropertyChanged with its own name, even when the value stays the same.
    /// </summary>
    public class GuiSms : INotifyPropertyChanged
    {
        private int status;
        private string statusMessage;
        private DateTime sent;
        private string text;
        private string otherParty;
        private bool failed;

        public event PropertyChangedEventHandler PropertyChanged;

        public int TemporaryId { get; set; }
        public int SmsId { get; set; }
        public DateTime Sent
        {
            get
            {
                return sent;
            }
            set
            {
                this.sent = value;
                OnPropertyChanged("Sent");
            }
        }

        public int Status
        {
            get
            {
                return status;
            }
            set
            {
                status = value;
                OnPropertyChanged("Status");
            }
        }

        public string StatusMessage
        {
            get
            {
                return statusMessage;
            }
            set
            {
                statusMessage = value;
                OnPropertyChanged("StatusMessage");
            }
        }

        public string Text
        {
            get
            {
                return text;
            }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        public string OtherParty
        {
            get
            {
                return otherParty;
            }
            set
            {
                otherParty = value;
                OnPropertyChanged("OtherParty");
            }
        }

        public bool Failed
        {
            get { return failed; }
            set
            {
                failed = value;
                OnPropertyChanged("Failed");
            }
        }

        /// <summary>
        /// Names passed in must match the property names exactly, or bindings will not refresh.
        /// </summary>
        protected void OnPropertyChanged(string name)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(name));
            }
        }
    }

}
