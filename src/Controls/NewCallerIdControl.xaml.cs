/*
 * A user control for entering a new caller ID phone number. On load it sets the country picker
 * from the account's country. Picking a country copies that country's prefix into the prefix box
 * and moves focus to the number box. Callers then read the full number, the prefix alone, and a
 * number type taken from the selected combo box item's text.
 */
using System;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using WelbeTix.Code;
using Vsn.Vccb.Account.Profile;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;

namespace WelbeTix.Controls
{
    public sealed partial class NewCallerIdControl : UserControl
    {
        public NewCallerIdControl()
        {
            this.InitializeComponent();
        }
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The account's country is read under the shared synchronization lock, and the trace
            // entry is scoped to the using block.
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    CountryPrefixControl.SelectedIsoCode = Convert.ToInt32(vccb.account.eCountry);
                }
            }
        }
        public string PhoneNr
        {
            // The parts are joined with no separator, so prefix "+31" and number "201234567" give
            // "+31201234567".
            get { return this.tbPrefix.Text + this.tbPhoneNr.Text; }
        }

        public string Prefix
        {
            get { return this.tbPrefix.Text; }
        }

        public PhoneNrInfo.EPhoneNrType PhoneNrType
        {
            get
            {
                ComboBoxItem cbItem = this.cbPhoneNrType.SelectedItem as ComboBoxItem;
                // The match is on the item's displayed text and is case-sensitive; any text not
                // listed below falls to the default and yields none.
                switch (cbItem.Content.ToString())
                {
                    default:
                    case "None": return PhoneNrInfo.EPhoneNrType.none;
                    case "Home": return PhoneNrInfo.EPhoneNrType.home;
                    case "Office": return PhoneNrInfo.EPhoneNrType.office;
                    case "Mobile": return PhoneNrInfo.EPhoneNrType.mobile;
                    case "Voip": return PhoneNrInfo.EPhoneNrType.voip;
                    case "Fax": return PhoneNrInfo.EPhoneNrType.fax;
                }
            }
        }

        private void CountryPrefixControl_SelectionChanged(object sender, RoutedEventArgs e)
        {
            // The prefix box follows every country change, and focus moves on so the user can type
            // the number next.
            this.tbPrefix.Text = this.CountryPrefixControl.SelectedPrefix;
            this.tbPhoneNr.Focus(FocusState.Pointer);
        }
    }
}
