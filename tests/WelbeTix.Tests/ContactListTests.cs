/*
 * Tests the contact list singleton (lookup, letter groups, change events), the phone number type
 * shown for a call history item, two display converters, and the path by which a contact from the
 * account message reaches the contact list through the app's IContacts implementation. Both test
 * classes that touch the contact list share the "ContactList" xUnit collection, so they run one
 * after the other and each test empties the list before adding its own contacts.
 */
using System.Linq;
using Microsoft.UI.Xaml.Data;
using WelbeTix.Code;
using Xunit;

namespace WelbeTix.Tests
{
    // ContactList is a singleton; its tests run in one collection so they do not see each other's contacts.
    [Collection("ContactList")]
    public class ContactListTests
    {
        /// <summary>
        /// Gives every number the Mobile type, registers the contact and returns that same
        /// instance, so tests can check identity with Assert.Same.
        /// </summary>
        private static Contact Add(string name, EContactType type, params string[] numbers)
        {
            var contact = new Contact { Name = name, eContactType = type };
            foreach (var number in numbers)
            {
                contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Mobile, number));
            }
            ContactList.Instance.AddVoipContact(contact);
            return contact;
        }

        [Fact]
        public void Get_FindsByNameIgnoringCaseAndByTypeAndByPinHash()
        {
            ContactList.Instance.RemoveAllVoipClientContacts();
            var anna = Add("Anna Berg", EContactType.VoipContact, "+31201234567");

            // The name matches regardless of case, but the type must match as well: the exact name
            // with type Unknown gives null, and a null name gives null.
            Assert.Same(anna, ContactList.Instance.Get("anna berg", (short)EContactType.VoipContact));
            Assert.Null(ContactList.Instance.Get("Anna Berg", (short)EContactType.Unknown));
            Assert.Null(ContactList.Instance.Get(null, (short)EContactType.VoipContact));
            // A contact can also be found by its PinHash alone.
            Assert.Same(anna, ContactList.Instance.Get(anna.PinHash));
        }

        [Fact]
        public void GetGroupsByLetter_GroupsSortedContactsByTheirFirstLetter()
        {
            ContactList.Instance.RemoveAllVoipClientContacts();
            Add("bob", EContactType.VoipContact);
            Add("Anna", EContactType.VoipContact);
            Add("Bert", EContactType.VoipContact);
            // A contact with an empty name, added to check where it is grouped.
            Add("", EContactType.VoipContact, "+31201234567");

            var groups = ContactList.Instance.GetGroupsByLetter();

            // Group keys are lower-case characters in order, with the empty-named contact under
            // '#' ahead of the letters, and "bob" and "Bert" sharing the key 'b'.
            Assert.Equal(new object[] { '#', 'a', 'b' }, groups.Select(g => g.Key).ToArray());
            // Inside the 'b' group the contacts are sorted by name, giving "Bert" before "bob".
            Assert.Equal(new[] { "Bert", "bob" }, groups[2].Cast<Contact>().Select(c => c.Name).ToArray());
        }

        [Fact]
        public void Changed_CallsANewSubscriberAtOnceAndOnEveryChange()
        {
            ContactList.Instance.RemoveAllVoipClientContacts();
            int calls = 0;
            System.EventHandler handler = (s, e) => calls++;
            ContactList.Instance.Changed += handler;
            Add("Carl", EContactType.VoipContact);
            ContactList.Instance.Changed -= handler;
            Add("Dirk", EContactType.VoipContact);

            // Two calls: one when the handler subscribes and one for adding Carl; adding Dirk
            // after unsubscribing adds none.
            Assert.Equal(2, calls);
        }
    }

    public class CallHistoryItemTests
    {
        [Fact]
        public void PhoneNrType_IsTheTypeOfTheCalledNumberInTheContact()
        {
            var contact = new Contact { Name = "Anna" };
            contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Work, "+31201234567"));
            contact.ltPhoneNumber.Add(new ContactPhoneNumber(EPhoneNumberType.Mobile, "+31612345678"));
            // Builds a history item for a call to the given number, linked to a contact that has a
            // Work and a Mobile number.
            string TypeOf(string number) => new WelbeTix.Controls.CallHistoryControl.CallItem
            {
                Call = new Dbs.History.Call.Record { OtherParty = number },
                Contact = contact
            }.PhoneNrType;

            Assert.Equal("Mobile", TypeOf("+31612345678"));
            Assert.Equal("Work", TypeOf("+31201234567"));
            // A number the contact does not hold gives "Home".
            Assert.Equal("Home", TypeOf("+31999999999"));
        }
    }

    public class ConverterTests
    {
        [Fact]
        public void CallStartConverter_SaysTodayYesterdayWeekdayOrDate()
        {
            IValueConverter converter = new CallStartConverter();
            var now = System.DateTime.Now;
            string Convert(System.DateTime t) => (string)converter.Convert(t, typeof(string), null, "");

            Assert.Equal("Today " + now.ToString("HH:mm"), Convert(now));
            Assert.StartsWith("Yesterday ", Convert(now.AddDays(-1)));
            // Three days back shows the abbreviated weekday and the time; AddDays keeps the time
            // of day, so now's HH:mm is expected.
            Assert.Equal(now.AddDays(-3).ToString("ddd") + " " + now.ToString("HH:mm"), Convert(now.AddDays(-3)));
            // Thirty days back falls past the weekday range and shows the date as dd-MM-yyyy.
            Assert.Equal(now.AddDays(-30).ToString("dd-MM-yyyy"), Convert(now.AddDays(-30)));
            // A null value converts to an empty string rather than failing.
            Assert.Equal("", converter.Convert(null, typeof(string), null, ""));
        }

        [Fact]
        public void DurationConverter_SplitsSecondsIntoHoursMinutesAndSeconds()
        {
            IValueConverter converter = new DurationConverter();

            // The value is a uint of seconds; under a minute only seconds are shown.
            Assert.Equal("Duration: 59 sec.", converter.Convert(59u, typeof(string), null, ""));
            // 65 seconds is 1 × 60 + 5, giving "1 min. 5 sec.".
            Assert.Equal("Duration: 1 min. 5 sec.", converter.Convert(65u, typeof(string), null, ""));
            // 7201 seconds is 2 × 3600 + 0 × 60 + 1; once hours are shown, the minutes appear even
            // when they are zero.
            Assert.Equal("Duration: 2 hrs. 0 min. 1 sec.", converter.Convert(7201u, typeof(string), null, ""));
        }
    }
}

namespace WelbeTix.Tests
{
    using Messages.UserAccountMessage;
    using Vsn.Vccb;
    using WelbeTix.Vccb.Implementation;
    using Field = Messages.UserAccountMessage.UserAccountMessage.Field<string>;

    [Collection("ContactList")]
    public class AccountContactsTests
    {
        /// <summary>
        /// Builds the account message contact with each name part wrapped in a Field, and one
        /// eMobile type per number kept in a parallel list. It then hands the message to the app's
        /// IContacts implementation and returns the single contact the list then holds.
        /// </summary>
        private static Contact Receive(string first, string middle, string last, string company, params string[] numbers)
        {
            var voipContact = new UserAccountMessage.VoipClientContact
            {
                m_sFirstName = new Field(first),
                m_sMiddleName = new Field(middle),
                m_sLastName = new Field(last),
                m_sCompanyName = new Field(company),
            };
            foreach (var number in numbers)
            {
                voipContact.m_asPhoneNumber.Add(new Field(number));
                voipContact.m_aePhoneNrType.Add(new UserAccountMessage.Field<UserAccountMessage.EPhoneNrType>(UserAccountMessage.EPhoneNrType.eMobile));
            }
            // Emptying the list first lets Single() find exactly the received contact and fail if
            // none or several were added.
            ContactList.Instance.RemoveAllVoipClientContacts();
            ((IContacts)Contacts.Instance).AddContact(voipContact);
            return ContactList.Instance.Collection.Single();
        }

        [Fact]
        public void AddContact_ComposesTheNameFromTheFilledParts()
        {
            // The name is the filled first, middle and last parts joined by single spaces, with
            // null and empty parts skipped, as in (null, "Maria", "Berg") giving "Maria Berg".
            Assert.Equal("Anna Maria Berg", Receive("Anna", "Maria", "Berg", "Acme", "1").Name);
            Assert.Equal("Anna Berg", Receive("Anna", "", "Berg", "Acme", "1").Name);
            Assert.Equal("Maria Berg", Receive(null, "Maria", "Berg", null, "1").Name);
            // The company name is used only when all three name parts are empty, and the phone
            // number only when the company is empty too.
            Assert.Equal("Acme", Receive(null, null, null, "Acme", "1").Name);
            Assert.Equal("+31201234567", Receive(null, null, null, null, "+31201234567").Name);
        }

        [Fact]
        public void AddContact_KeepsEveryNumberWithItsTypeAsAVoipContact()
        {
            Contact contact = Receive("Anna", null, null, null, "+31201234567", "+31612345678");

            // A received contact is a VoipContact, keeps its numbers in message order, and maps
            // eMobile to Mobile.
            Assert.Equal(EContactType.VoipContact, contact.eContactType);
            Assert.Equal(new[] { "+31201234567", "+31612345678" }, contact.ltPhoneNumber.Select(n => n.sPhoneNumber).ToArray());
            Assert.All(contact.ltPhoneNumber, n => Assert.Equal(EPhoneNumberType.Mobile, n.ePhoneNumberType));
        }

        [Fact]
        public void GetByPhoneNr_FindsTheContactWhateverTheNumberIsWritten()
        {
            Contact contact = Receive("Anna", null, null, null, "+31 20 123 45 67");

            // The stored "+31 20 123 45 67" is found by "0031201234567" and by "+31-20-1234567",
            // so spaces and dashes do not count and a leading 00 matches +; changing the last
            // digit gives null.
            Assert.Same(contact, ContactList.Instance.GetByPhoneNr("0031201234567"));
            Assert.Same(contact, ContactList.Instance.GetByPhoneNr("+31-20-1234567"));
            Assert.Null(ContactList.Instance.GetByPhoneNr("+31201234568"));
        }
    }
}
