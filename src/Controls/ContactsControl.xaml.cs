using System;
using System.Collections.Generic;
using System.Linq;
using WelbeTix.Code;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using WelbeTix.Pages;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Controls
{
    public sealed partial class ContactsControl : UserControl
    {
        public delegate void ContactSelectionChangedHandler(object sender, SelectionChangedEventArgs e);
        public event ContactSelectionChangedHandler ContactSelectionChanged;

        private List<GroupInfoList<Contact>> _Contacts;
        /// <summary>
        /// Debounces list changes. Changed only starts the timer, and the tick rebinds once and
        /// stops, so several changes within the 25 ms end in one BindContacts.
        /// </summary>
        DispatcherTimer _Timer = new DispatcherTimer();

        public ContactsControl()
        {
            this.InitializeComponent();
            _Timer.Tick += _Timer_Tick;
            this._Timer.Interval = new TimeSpan(0, 0, 0, 0, 25); // units are in milliseconds

            // The last argument true runs the handler even for wheel events an inner element has
            // already marked handled.
            this.AllContacts.AddHandler(UIElement.PointerWheelChangedEvent, new Microsoft.UI.Xaml.Input.PointerEventHandler(PointerWheelChangedHandler), true);
        }

        private void PointerWheelChangedHandler(object sender, Microsoft.UI.Xaml.Input.PointerRoutedEventArgs e)
        {
            // This is necessary so that the listview correctly handles the scroll wheel
            e.Handled = false;
        }

        private void ContactList_Changed(object sender, EventArgs e)
        {
            // DispatcherTimer belongs to the UI thread, so it is started through UIDispatcher
            // wherever Changed was raised.
            UIDispatcher.ExecuteAsync(() =>
            {
                _Timer.Start();
            });
        }


        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            SearchBox.Text = string.Empty;
            BindContacts();
            // Subscribed on Loaded and removed on Unloaded. The pair must stay matched, or the
            // Changed subscription keeps this control referenced and rebinds it after unloading.
            ContactList.Instance.Changed += ContactList_Changed;
        }

        void _Timer_Tick(object sender, object e)
        {
            BindContacts();
            _Timer.Stop();
        }

        private void AllContacts_ItemClick(object sender, ItemClickEventArgs e)
        {
            List<object> parameter = new List<object>();
            parameter.Add(e.ClickedItem);
            parameter.Add(@"");
            Misc.Navigate(typeof(ContactDetailsPage), parameter);
        }

        private void AllContacts_RightTapped(object sender, Microsoft.UI.Xaml.Input.RightTappedRoutedEventArgs e)
        {
            // A right-click selects the contact, so the app bar offers Pin / Unpin
            if ((e.OriginalSource as FrameworkElement)?.DataContext is Contact contact)
            {
                AllContacts.SelectedItem = contact;
            }
        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            cvs1.Source = null;
            ContactList.Instance.Changed -= ContactList_Changed;
        }

        private void BindContacts()
        {
            // Only the fetch runs under the shared lock; the binding is assigned outside it.
            lock (vsn.ng.synchronization)
            {
                _Contacts = ContactList.Instance.GetGroupsByLetter();
            }
            cvs1.Source = _Contacts;
        }

        private void AllContacts_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ContactSelectionChanged(sender, e);
        }

        public void ClearSelection()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    AllContacts.SelectedItem = null;
                }
            }
        }

        private void SearchBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Case-insensitive substring match on Name, so "an" matches "Jan" and "ANNA"; empty
            // text restores the unfiltered groups. Groups left without matches are dropped. Every
            // copied key comes from _Contacts, so First always finds its group.
            string searchText = SearchBox.Text.ToLower();
            if (string.IsNullOrEmpty(searchText))
            {
                cvs1.Source = _Contacts;
                return;
            }

            // Create a deep copy of the entire _Contacts structure
            List<GroupInfoList<Contact>> filteredContactsDeepCopy = _Contacts.Select(group => new GroupInfoList<Contact>
            {
                Key = group.Key,
                Capacity = group.Capacity
                // Note: we don't copy the items here because we'll filter and add them below
            }).ToList();

            // Now, iterate over each group in the copied structure
            foreach (GroupInfoList<Contact> group in filteredContactsDeepCopy)
            {
                // Find the corresponding group in the original _Contacts
                GroupInfoList<Contact> originalGroup = _Contacts
                    .First(g => g.Key.Equals(group.Key));

                // Filter the original group's contacts based on the search text
                List<Contact> filteredContacts = originalGroup.Cast<Contact>()
                    .Where(contact => contact.Name.ToLower().Contains(searchText))
                    .ToList();

                // Now add the filtered contacts to the deep copied group
                group.AddRange(filteredContacts);
            }

            // Filter out empty groups based on the search text
            filteredContactsDeepCopy = filteredContactsDeepCopy.Where(group => group.Count > 0).ToList();

            cvs1.Source = filteredContactsDeepCopy;
            AllContacts.UpdateLayout();
        }

    }
}
