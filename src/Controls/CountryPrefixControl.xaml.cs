/*
 * Shows a picker of countries and their dialling prefixes and lets the host read or set the
 * selected entry by numeric code, name or prefix. CountryPrefixList builds one fixed in-memory
 * list of CountryPrefix records, and each control instance owns its own copy in _Countries. That
 * list becomes the DataContext when the control loads and is detached when it unloads. The three
 * Selected* properties all read the same cbCountryPrefix.SelectedItem and, when set, search
 * _Countries.Countries in list order and select the first match. Selection changes from the combo
 * box are re-raised to the host through the SelectionChanged event.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;
using System.Collections.Generic;
using System.Linq;

namespace WelbeTix.Controls
{
    public sealed partial class CountryPrefixControl : UserControl
    {
        /// <summary>
        /// Handler signature for the control's own selection event; it takes RoutedEventArgs, so
        /// the SelectionChangedEventArgs passed from the combo box can be handed on unchanged.
        /// </summary>
        public delegate void SelectionChangedHandler(object sender, RoutedEventArgs e);
        /// <summary>
        /// Raised from cbCountryPrefix_SelectionChanged with a null sender, so subscribers must
        /// read SelectedIsoCode, SelectedCountry or SelectedPrefix from a control reference they
        /// already hold.
        /// </summary>
        public event SelectionChangedHandler SelectionChanged;
        /// <summary>
        /// One row of the lookup table. The class has no validation and no equality override, so
        /// the setters and the combo box match rows by reference to the exact instances stored in
        /// _Countries.
        /// </summary>
        internal class CountryPrefix
        {
            /// <summary>
            /// Numeric code that SelectedIsoCode reads and matches on; no entry in the table uses
            /// 0, which lets the getter use 0 to mean nothing is selected.
            /// </summary>
            public int IsoCode { get; set; }
            /// <summary>
            /// Display name that SelectedCountry matches with an exact, case-sensitive string
            /// comparison.
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// Dialling prefix, stored with its leading plus sign. Several rows share a value, for
            /// example "+1" or "+44", so a prefix alone does not identify one row.
            /// </summary>
            public string Prefix { get; set; }
        }

        /// <summary>
        /// Holds the full country table; it is the object the control assigns to DataContext on
        /// load.
        /// </summary>
        internal class CountryPrefixList
        {
            /// <summary>
            /// Order matters: every Selected* setter scans this list from the start and takes the
            /// first match, so when values are shared the earlier row wins.
            /// </summary>
            public List<CountryPrefix> Countries { get; set; }

            /// <summary>
            /// Builds the whole table on every construction, so each CountryPrefixControl gets its
            /// own list and its own CountryPrefix instances rather than sharing them.
            /// </summary>
            public CountryPrefixList()
            {
                // A new list is created before the Add calls, so Countries is never null once the
                // constructor finishes.
                Countries = new List<CountryPrefix>();

                // Entries are added in roughly alphabetical order by name. That order is also the
                // search order that decides ties for shared prefixes.
                Countries.Add(new CountryPrefix { IsoCode = 4, Prefix = "+93", Name = "Afghanistan" });
                Countries.Add(new CountryPrefix { IsoCode = 8, Prefix = "+355", Name = "Albania" });
                Countries.Add(new CountryPrefix { IsoCode = 12, Prefix = "+213", Name = "Algeria" });
                Countries.Add(new CountryPrefix { IsoCode = 16, Prefix = "+1684", Name = "American Samoa" });
                Countries.Add(new CountryPrefix { IsoCode = 20, Prefix = "+376", Name = "Andorra" });
                Countries.Add(new CountryPrefix { IsoCode = 24, Prefix = "+244", Name = "Angola" });
                Countries.Add(new CountryPrefix { IsoCode = 660, Prefix = "+1264", Name = "Anguilla" });
                Countries.Add(new CountryPrefix { IsoCode = 10, Prefix = "+672", Name = "Antarctica" });
                Countries.Add(new CountryPrefix { IsoCode = 28, Prefix = "+1268", Name = "Antigua and Barbuda" });
                Countries.Add(new CountryPrefix { IsoCode = 32, Prefix = "+54", Name = "Argentina" });
                Countries.Add(new CountryPrefix { IsoCode = 51, Prefix = "+374", Name = "Armenia" });
                Countries.Add(new CountryPrefix { IsoCode = 533, Prefix = "+297", Name = "Aruba" });
                Countries.Add(new CountryPrefix { IsoCode = 36, Prefix = "+61", Name = "Australia" });
                Countries.Add(new CountryPrefix { IsoCode = 40, Prefix = "+43", Name = "Austria" });
                Countries.Add(new CountryPrefix { IsoCode = 31, Prefix = "+994", Name = "Azerbaijan" });
                Countries.Add(new CountryPrefix { IsoCode = 44, Prefix = "+1242", Name = "Bahamas" });
                Countries.Add(new CountryPrefix { IsoCode = 48, Prefix = "+973", Name = "Bahrain" });
                Countries.Add(new CountryPrefix { IsoCode = 50, Prefix = "+880", Name = "Bangladesh" });
                Countries.Add(new CountryPrefix { IsoCode = 52, Prefix = "+1246", Name = "Barbados" });
                Countries.Add(new CountryPrefix { IsoCode = 112, Prefix = "+375", Name = "Belarus" });
                Countries.Add(new CountryPrefix { IsoCode = 56, Prefix = "+32", Name = "Belgium" });
                Countries.Add(new CountryPrefix { IsoCode = 84, Prefix = "+501", Name = "Belize" });
                Countries.Add(new CountryPrefix { IsoCode = 204, Prefix = "+229", Name = "Benin" });
                Countries.Add(new CountryPrefix { IsoCode = 60, Prefix = "+1441", Name = "Bermuda" });
                Countries.Add(new CountryPrefix { IsoCode = 64, Prefix = "+975", Name = "Bhutan" });
                Countries.Add(new CountryPrefix { IsoCode = 68, Prefix = "+591", Name = "Bolivia" });
                Countries.Add(new CountryPrefix { IsoCode = 70, Prefix = "+387", Name = "Bosnia and Herzegovina" });
                Countries.Add(new CountryPrefix { IsoCode = 72, Prefix = "+267", Name = "Botswana" });
                Countries.Add(new CountryPrefix { IsoCode = 74, Prefix = "+47", Name = "Bouvet Island" });
                Countries.Add(new CountryPrefix { IsoCode = 76, Prefix = "+55", Name = "Brazil" });
                Countries.Add(new CountryPrefix { IsoCode = 86, Prefix = "+246", Name = "British Indian Ocean Territory" });
                Countries.Add(new CountryPrefix { IsoCode = 96, Prefix = "+673", Name = "Brunei Darussalam" });
                Countries.Add(new CountryPrefix { IsoCode = 100, Prefix = "+359", Name = "Bulgaria" });
                Countries.Add(new CountryPrefix { IsoCode = 854, Prefix = "+226", Name = "Burkina Faso" });
                Countries.Add(new CountryPrefix { IsoCode = 108, Prefix = "+257", Name = "Burundi" });
                Countries.Add(new CountryPrefix { IsoCode = 116, Prefix = "+855", Name = "Cambodia" });
                Countries.Add(new CountryPrefix { IsoCode = 120, Prefix = "+237", Name = "Cameroon" });
                // Canada is the first "+1" row in the list. Setting SelectedPrefix to "+1"
                // therefore selects Canada, not the Dominican Republic, Puerto Rico or the United
                // States further down.
                Countries.Add(new CountryPrefix { IsoCode = 124, Prefix = "+1", Name = "Canada" });
                Countries.Add(new CountryPrefix { IsoCode = 132, Prefix = "+238", Name = "Cape Verde" });
                Countries.Add(new CountryPrefix { IsoCode = 136, Prefix = "+1345", Name = "Cayman Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 140, Prefix = "+236", Name = "Central African Republic" });
                Countries.Add(new CountryPrefix { IsoCode = 148, Prefix = "+235", Name = "Chad" });
                Countries.Add(new CountryPrefix { IsoCode = 152, Prefix = "+56", Name = "Chile" });
                Countries.Add(new CountryPrefix { IsoCode = 156, Prefix = "+86", Name = "China" });
                // Shares "+61" with Australia, which comes earlier. A prefix lookup for "+61"
                // lands on Australia, so this row can only be picked by code, by name or directly
                // in the combo box.
                Countries.Add(new CountryPrefix { IsoCode = 162, Prefix = "+61", Name = "Christmas Island" });
                Countries.Add(new CountryPrefix { IsoCode = 166, Prefix = "+61", Name = "Cocos (Keeling) Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 170, Prefix = "+57", Name = "Colombia" });
                Countries.Add(new CountryPrefix { IsoCode = 174, Prefix = "+269", Name = "Comoros" });
                Countries.Add(new CountryPrefix { IsoCode = 178, Prefix = "+242", Name = "Congo" });
                Countries.Add(new CountryPrefix { IsoCode = 180, Prefix = "+243", Name = "Congo (Democratic Republic)" });
                Countries.Add(new CountryPrefix { IsoCode = 184, Prefix = "+682", Name = "Cook Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 188, Prefix = "+506", Name = "Costa Rica" });
                Countries.Add(new CountryPrefix { IsoCode = 384, Prefix = "+225", Name = "Cote DIvoire" });
                Countries.Add(new CountryPrefix { IsoCode = 191, Prefix = "+385", Name = "Croatia" });
                Countries.Add(new CountryPrefix { IsoCode = 192, Prefix = "+53", Name = "Cuba" });
                Countries.Add(new CountryPrefix { IsoCode = 196, Prefix = "+357", Name = "Cyprus" });
                Countries.Add(new CountryPrefix { IsoCode = 203, Prefix = "+420", Name = "Czech Republic" });
                Countries.Add(new CountryPrefix { IsoCode = 208, Prefix = "+45", Name = "Denmark" });
                Countries.Add(new CountryPrefix { IsoCode = 262, Prefix = "+253", Name = "Djibouti" });
                Countries.Add(new CountryPrefix { IsoCode = 212, Prefix = "+1767", Name = "Dominica" });
                // Second "+1" row; a SelectedPrefix lookup for "+1" stops at Canada before it gets
                // here.
                Countries.Add(new CountryPrefix { IsoCode = 214, Prefix = "+1", Name = "Dominican Republic" });
                Countries.Add(new CountryPrefix { IsoCode = 218, Prefix = "+593", Name = "Ecuador" });
                Countries.Add(new CountryPrefix { IsoCode = 818, Prefix = "+20", Name = "Egypt" });
                Countries.Add(new CountryPrefix { IsoCode = 222, Prefix = "+503", Name = "El Salvador" });
                Countries.Add(new CountryPrefix { IsoCode = 226, Prefix = "+240", Name = "Equatorial Guinea" });
                Countries.Add(new CountryPrefix { IsoCode = 232, Prefix = "+291", Name = "Eritrea" });
                Countries.Add(new CountryPrefix { IsoCode = 233, Prefix = "+372", Name = "Estonia" });
                Countries.Add(new CountryPrefix { IsoCode = 231, Prefix = "+251", Name = "Ethiopia" });
                // Falkland Islands is the first "+500" row, so it wins a prefix lookup over South
                // Georgia and the South Sandwich Islands later in the list.
                Countries.Add(new CountryPrefix { IsoCode = 238, Prefix = "+500", Name = "Falkland Islands (Malvinas)" });
                Countries.Add(new CountryPrefix { IsoCode = 234, Prefix = "+298", Name = "Faroe Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 242, Prefix = "+679", Name = "Fiji" });
                Countries.Add(new CountryPrefix { IsoCode = 246, Prefix = "+358", Name = "Finland" });
                Countries.Add(new CountryPrefix { IsoCode = 250, Prefix = "+33", Name = "France" });
                Countries.Add(new CountryPrefix { IsoCode = 254, Prefix = "+594", Name = "French Guiana" });
                Countries.Add(new CountryPrefix { IsoCode = 258, Prefix = "+689", Name = "French Polynesia" });
                Countries.Add(new CountryPrefix { IsoCode = 260, Prefix = "+689", Name = "French Southern Territories" });
                Countries.Add(new CountryPrefix { IsoCode = 266, Prefix = "+241", Name = "Gabon" });
                Countries.Add(new CountryPrefix { IsoCode = 270, Prefix = "+220", Name = "Gambia" });
                Countries.Add(new CountryPrefix { IsoCode = 268, Prefix = "+995", Name = "Georgia" });
                Countries.Add(new CountryPrefix { IsoCode = 276, Prefix = "+49", Name = "Germany" });
                Countries.Add(new CountryPrefix { IsoCode = 288, Prefix = "+233", Name = "Ghana" });
                Countries.Add(new CountryPrefix { IsoCode = 292, Prefix = "+350", Name = "Gibraltar" });
                Countries.Add(new CountryPrefix { IsoCode = 300, Prefix = "+30", Name = "Greece" });
                Countries.Add(new CountryPrefix { IsoCode = 304, Prefix = "+299", Name = "Greenland" });
                Countries.Add(new CountryPrefix { IsoCode = 308, Prefix = "+1473", Name = "Grenada" });
                Countries.Add(new CountryPrefix { IsoCode = 312, Prefix = "+590", Name = "Guadeloupe" });
                Countries.Add(new CountryPrefix { IsoCode = 316, Prefix = "+1671", Name = "Guam" });
                Countries.Add(new CountryPrefix { IsoCode = 320, Prefix = "+502", Name = "Guatemala" });
                Countries.Add(new CountryPrefix { IsoCode = 324, Prefix = "+224", Name = "Guinea" });
                Countries.Add(new CountryPrefix { IsoCode = 624, Prefix = "+245", Name = "Guinea-Bissau" });
                Countries.Add(new CountryPrefix { IsoCode = 328, Prefix = "+592", Name = "Guyana" });
                Countries.Add(new CountryPrefix { IsoCode = 332, Prefix = "+509", Name = "Haiti" });
                Countries.Add(new CountryPrefix { IsoCode = 334, Prefix = "+672", Name = "Heard Island and Mcdonald Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 340, Prefix = "+504", Name = "Honduras" });
                Countries.Add(new CountryPrefix { IsoCode = 344, Prefix = "+852", Name = "Hong Kong" });
                Countries.Add(new CountryPrefix { IsoCode = 348, Prefix = "+36", Name = "Hungary" });
                Countries.Add(new CountryPrefix { IsoCode = 352, Prefix = "+354", Name = "Iceland" });
                Countries.Add(new CountryPrefix { IsoCode = 356, Prefix = "+91", Name = "India" });
                Countries.Add(new CountryPrefix { IsoCode = 360, Prefix = "+62", Name = "Indonesia" });
                Countries.Add(new CountryPrefix { IsoCode = 364, Prefix = "+98", Name = "Iran" });
                Countries.Add(new CountryPrefix { IsoCode = 368, Prefix = "+964", Name = "Iraq" });
                Countries.Add(new CountryPrefix { IsoCode = 372, Prefix = "+353", Name = "Ireland" });
                // First "+44" row in the list. SelectedPrefix = "+44" selects Isle of Man, not
                // Jersey or United Kingdom, which come later.
                Countries.Add(new CountryPrefix { IsoCode = 833, Prefix = "+44", Name = "Isle of Man" });
                Countries.Add(new CountryPrefix { IsoCode = 376, Prefix = "+972", Name = "Israel" });
                Countries.Add(new CountryPrefix { IsoCode = 380, Prefix = "+39", Name = "Italy" });
                Countries.Add(new CountryPrefix { IsoCode = 388, Prefix = "+1876", Name = "Jamaica" });
                Countries.Add(new CountryPrefix { IsoCode = 392, Prefix = "+81", Name = "Japan" });
                Countries.Add(new CountryPrefix { IsoCode = 832, Prefix = "+44", Name = "Jersey" });
                Countries.Add(new CountryPrefix { IsoCode = 400, Prefix = "+962", Name = "Jordan" });
                // First "+7" row, ahead of Russian Federation, so a "+7" prefix lookup selects
                // Kazakhstan.
                Countries.Add(new CountryPrefix { IsoCode = 398, Prefix = "+7", Name = "Kazakhstan" });
                Countries.Add(new CountryPrefix { IsoCode = 404, Prefix = "+254", Name = "Kenya" });
                Countries.Add(new CountryPrefix { IsoCode = 296, Prefix = "+686", Name = "Kiribati" });
                Countries.Add(new CountryPrefix { IsoCode = 414, Prefix = "+965", Name = "Kuwait" });
                Countries.Add(new CountryPrefix { IsoCode = 417, Prefix = "+996", Name = "Kyrgyzstan" });
                Countries.Add(new CountryPrefix { IsoCode = 418, Prefix = "+856", Name = "Laos" });
                Countries.Add(new CountryPrefix { IsoCode = 428, Prefix = "+371", Name = "Latvia" });
                Countries.Add(new CountryPrefix { IsoCode = 422, Prefix = "+961", Name = "Lebanon" });
                Countries.Add(new CountryPrefix { IsoCode = 426, Prefix = "+266", Name = "Lesotho" });
                Countries.Add(new CountryPrefix { IsoCode = 430, Prefix = "+231", Name = "Liberia" });
                Countries.Add(new CountryPrefix { IsoCode = 434, Prefix = "+218", Name = "Libyan Arab Jamahiriya" });
                Countries.Add(new CountryPrefix { IsoCode = 438, Prefix = "+423", Name = "Liechtenstein" });
                Countries.Add(new CountryPrefix { IsoCode = 440, Prefix = "+370", Name = "Lithuania" });
                Countries.Add(new CountryPrefix { IsoCode = 442, Prefix = "+352", Name = "Luxembourg" });
                Countries.Add(new CountryPrefix { IsoCode = 446, Prefix = "+853", Name = "Macao" });
                Countries.Add(new CountryPrefix { IsoCode = 807, Prefix = "+389", Name = "Macedonia" });
                Countries.Add(new CountryPrefix { IsoCode = 450, Prefix = "+261", Name = "Madagascar" });
                Countries.Add(new CountryPrefix { IsoCode = 454, Prefix = "+265", Name = "Malawi" });
                Countries.Add(new CountryPrefix { IsoCode = 458, Prefix = "+60", Name = "Malaysia" });
                Countries.Add(new CountryPrefix { IsoCode = 462, Prefix = "+960", Name = "Maldives" });
                Countries.Add(new CountryPrefix { IsoCode = 466, Prefix = "+223", Name = "Mali" });
                Countries.Add(new CountryPrefix { IsoCode = 470, Prefix = "+356", Name = "Malta" });
                Countries.Add(new CountryPrefix { IsoCode = 584, Prefix = "+692", Name = "Marshall Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 474, Prefix = "+596", Name = "Martinique" });
                Countries.Add(new CountryPrefix { IsoCode = 478, Prefix = "+222", Name = "Mauritania" });
                Countries.Add(new CountryPrefix { IsoCode = 480, Prefix = "+230", Name = "Mauritius" });
                // Shares "+269" with Comoros, which comes earlier; a prefix lookup for "+269"
                // returns Comoros.
                Countries.Add(new CountryPrefix { IsoCode = 175, Prefix = "+269", Name = "Mayotte" });
                Countries.Add(new CountryPrefix { IsoCode = 484, Prefix = "+52", Name = "Mexico" });
                Countries.Add(new CountryPrefix { IsoCode = 583, Prefix = "+691", Name = "Micronesia" });
                Countries.Add(new CountryPrefix { IsoCode = 498, Prefix = "+373", Name = "Moldavia" });
                Countries.Add(new CountryPrefix { IsoCode = 492, Prefix = "+377", Name = "Monaco" });
                Countries.Add(new CountryPrefix { IsoCode = 496, Prefix = "+976", Name = "Mongolia" });
                Countries.Add(new CountryPrefix { IsoCode = 499, Prefix = "+382", Name = "Montenegro" });
                Countries.Add(new CountryPrefix { IsoCode = 500, Prefix = "+1664", Name = "Montserrat" });
                Countries.Add(new CountryPrefix { IsoCode = 504, Prefix = "+212", Name = "Morocco" });
                Countries.Add(new CountryPrefix { IsoCode = 508, Prefix = "+258", Name = "Mozambique" });
                Countries.Add(new CountryPrefix { IsoCode = 104, Prefix = "+95", Name = "Myanmar" });
                Countries.Add(new CountryPrefix { IsoCode = 516, Prefix = "+264", Name = "Namibia" });
                Countries.Add(new CountryPrefix { IsoCode = 520, Prefix = "+674", Name = "Nauru" });
                Countries.Add(new CountryPrefix { IsoCode = 524, Prefix = "+977", Name = "Nepal" });
                Countries.Add(new CountryPrefix { IsoCode = 528, Prefix = "+31", Name = "Netherlands" });
                Countries.Add(new CountryPrefix { IsoCode = 530, Prefix = "+599", Name = "Netherlands Antilles" });
                Countries.Add(new CountryPrefix { IsoCode = 540, Prefix = "+687", Name = "New Caledonia" });
                Countries.Add(new CountryPrefix { IsoCode = 554, Prefix = "+64", Name = "New Zealand" });
                Countries.Add(new CountryPrefix { IsoCode = 558, Prefix = "+505", Name = "Nicaragua" });
                Countries.Add(new CountryPrefix { IsoCode = 562, Prefix = "+227", Name = "Niger" });
                Countries.Add(new CountryPrefix { IsoCode = 566, Prefix = "+234", Name = "Nigeria" });
                Countries.Add(new CountryPrefix { IsoCode = 570, Prefix = "+683", Name = "Niue" });
                Countries.Add(new CountryPrefix { IsoCode = 574, Prefix = "+672", Name = "Norfolk Island" });
                Countries.Add(new CountryPrefix { IsoCode = 408, Prefix = "+850", Name = "North Korea" });
                Countries.Add(new CountryPrefix { IsoCode = 580, Prefix = "+1670", Name = "Northern Mariana Islands" });
                // "+47" also belongs to Bouvet Island, which appears earlier. SelectedPrefix =
                // "+47" selects Bouvet Island, not Norway.
                Countries.Add(new CountryPrefix { IsoCode = 578, Prefix = "+47", Name = "Norway" });
                Countries.Add(new CountryPrefix { IsoCode = 512, Prefix = "+968", Name = "Oman" });
                Countries.Add(new CountryPrefix { IsoCode = 586, Prefix = "+92", Name = "Pakistan" });
                Countries.Add(new CountryPrefix { IsoCode = 585, Prefix = "+680", Name = "Palau" });
                Countries.Add(new CountryPrefix { IsoCode = 275, Prefix = "+970", Name = "Palestina" });
                Countries.Add(new CountryPrefix { IsoCode = 591, Prefix = "+507", Name = "Panama" });
                Countries.Add(new CountryPrefix { IsoCode = 598, Prefix = "+675", Name = "Papua New Guinea" });
                Countries.Add(new CountryPrefix { IsoCode = 600, Prefix = "+595", Name = "Paraguay" });
                Countries.Add(new CountryPrefix { IsoCode = 604, Prefix = "+51", Name = "Peru" });
                Countries.Add(new CountryPrefix { IsoCode = 608, Prefix = "+63", Name = "Philippines" });
                Countries.Add(new CountryPrefix { IsoCode = 612, Prefix = "+64", Name = "Pitcairn" });
                Countries.Add(new CountryPrefix { IsoCode = 616, Prefix = "+48", Name = "Poland" });
                Countries.Add(new CountryPrefix { IsoCode = 620, Prefix = "+351", Name = "Portugal" });
                // Third "+1" row; reachable through SelectedIsoCode, SelectedCountry or the combo
                // box, but not through a "+1" prefix lookup.
                Countries.Add(new CountryPrefix { IsoCode = 630, Prefix = "+1", Name = "Puerto Rico" });
                Countries.Add(new CountryPrefix { IsoCode = 634, Prefix = "+974", Name = "Qatar" });
                Countries.Add(new CountryPrefix { IsoCode = 638, Prefix = "+262", Name = "Reunion" });
                Countries.Add(new CountryPrefix { IsoCode = 642, Prefix = "+40", Name = "Romania" });
                Countries.Add(new CountryPrefix { IsoCode = 643, Prefix = "+7", Name = "Russian Federation" });
                Countries.Add(new CountryPrefix { IsoCode = 646, Prefix = "+250", Name = "Rwanda" });
                Countries.Add(new CountryPrefix { IsoCode = 654, Prefix = "+290", Name = "Saint Helena" });
                Countries.Add(new CountryPrefix { IsoCode = 659, Prefix = "+1869", Name = "Saint Kitts and Nevis" });
                Countries.Add(new CountryPrefix { IsoCode = 662, Prefix = "+1758", Name = "Saint Lucia" });
                Countries.Add(new CountryPrefix { IsoCode = 666, Prefix = "+508", Name = "Saint Pierre and Miquelon" });
                Countries.Add(new CountryPrefix { IsoCode = 670, Prefix = "+1784", Name = "Saint Vincent and the Grenadines" });
                Countries.Add(new CountryPrefix { IsoCode = 882, Prefix = "+685", Name = "Samoa" });
                Countries.Add(new CountryPrefix { IsoCode = 674, Prefix = "+378", Name = "San Marino" });
                Countries.Add(new CountryPrefix { IsoCode = 678, Prefix = "+239", Name = "Sao Tome and Principe" });
                Countries.Add(new CountryPrefix { IsoCode = 682, Prefix = "+966", Name = "Saudi Arabia" });
                Countries.Add(new CountryPrefix { IsoCode = 686, Prefix = "+221", Name = "Senegal" });
                Countries.Add(new CountryPrefix { IsoCode = 688, Prefix = "+381", Name = "Serbia" });
                Countries.Add(new CountryPrefix { IsoCode = 690, Prefix = "+248", Name = "Seychelles" });
                Countries.Add(new CountryPrefix { IsoCode = 694, Prefix = "+232", Name = "Sierra Leone" });
                Countries.Add(new CountryPrefix { IsoCode = 702, Prefix = "+65", Name = "Singapore" });
                Countries.Add(new CountryPrefix { IsoCode = 703, Prefix = "+421", Name = "Slovakia" });
                Countries.Add(new CountryPrefix { IsoCode = 705, Prefix = "+386", Name = "Slovenia" });
                Countries.Add(new CountryPrefix { IsoCode = 90, Prefix = "+677", Name = "Solomon Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 706, Prefix = "+252", Name = "Somalia" });
                Countries.Add(new CountryPrefix { IsoCode = 710, Prefix = "+27", Name = "South Africa" });
                // Shares "+500" with Falkland Islands earlier in the list, so a prefix lookup
                // never reaches this row.
                Countries.Add(new CountryPrefix { IsoCode = 239, Prefix = "+500", Name = "South Georgia and the South Sandwich Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 410, Prefix = "+82", Name = "South Korea" });
                Countries.Add(new CountryPrefix { IsoCode = 724, Prefix = "+34", Name = "Spain" });
                Countries.Add(new CountryPrefix { IsoCode = 144, Prefix = "+94", Name = "Sri Lanka" });
                Countries.Add(new CountryPrefix { IsoCode = 736, Prefix = "+249", Name = "Sudan" });
                Countries.Add(new CountryPrefix { IsoCode = 740, Prefix = "+597", Name = "Suriname" });
                Countries.Add(new CountryPrefix { IsoCode = 744, Prefix = "+47", Name = "Svalbard and Jan Mayen" });
                // This row sits after Svalbard and Jan Mayen, out of alphabetical position. That
                // changes nothing for lookups here, because its prefix "+211" is not used by any
                // other row.
                Countries.Add(new CountryPrefix { IsoCode = 728, Prefix = "+211", Name = "South Sudan" });
                Countries.Add(new CountryPrefix { IsoCode = 748, Prefix = "+268", Name = "Swaziland" });
                Countries.Add(new CountryPrefix { IsoCode = 752, Prefix = "+46", Name = "Sweden" });
                Countries.Add(new CountryPrefix { IsoCode = 756, Prefix = "+41", Name = "Switzerland" });
                Countries.Add(new CountryPrefix { IsoCode = 760, Prefix = "+963", Name = "Syrian Arab Republic" });
                Countries.Add(new CountryPrefix { IsoCode = 158, Prefix = "+886", Name = "Taiwan" });
                Countries.Add(new CountryPrefix { IsoCode = 762, Prefix = "+992", Name = "Tajikistan" });
                Countries.Add(new CountryPrefix { IsoCode = 834, Prefix = "+255", Name = "Tanzania" });
                Countries.Add(new CountryPrefix { IsoCode = 764, Prefix = "+66", Name = "Thailand" });
                Countries.Add(new CountryPrefix { IsoCode = 626, Prefix = "+670", Name = "Timor-Leste" });
                Countries.Add(new CountryPrefix { IsoCode = 768, Prefix = "+228", Name = "Togo" });
                Countries.Add(new CountryPrefix { IsoCode = 772, Prefix = "+690", Name = "Tokelau" });
                Countries.Add(new CountryPrefix { IsoCode = 776, Prefix = "+676", Name = "Tonga" });
                Countries.Add(new CountryPrefix { IsoCode = 780, Prefix = "+1868", Name = "Trinidad and Tobago" });
                Countries.Add(new CountryPrefix { IsoCode = 788, Prefix = "+216", Name = "Tunisia" });
                Countries.Add(new CountryPrefix { IsoCode = 792, Prefix = "+90", Name = "Turkey" });
                Countries.Add(new CountryPrefix { IsoCode = 795, Prefix = "+993", Name = "Turkmenistan" });
                Countries.Add(new CountryPrefix { IsoCode = 796, Prefix = "+1649", Name = "Turks and Caicos Islands" });
                Countries.Add(new CountryPrefix { IsoCode = 798, Prefix = "+688", Name = "Tuvalu" });
                Countries.Add(new CountryPrefix { IsoCode = 800, Prefix = "+256", Name = "Uganda" });
                Countries.Add(new CountryPrefix { IsoCode = 804, Prefix = "+380", Name = "Ukraine" });
                Countries.Add(new CountryPrefix { IsoCode = 784, Prefix = "+971", Name = "United Arab Emirates" });
                // Third "+44" row; setting SelectedPrefix to "+44" never selects it, but
                // SelectedIsoCode = 826 or SelectedCountry = "United Kingdom" does.
                Countries.Add(new CountryPrefix { IsoCode = 826, Prefix = "+44", Name = "United Kingdom" });
                // Last of the four "+1" rows. Select it by code (840) or by name, since a "+1"
                // prefix lookup stops at Canada.
                Countries.Add(new CountryPrefix { IsoCode = 840, Prefix = "+1", Name = "United States" });
                Countries.Add(new CountryPrefix { IsoCode = 858, Prefix = "+598", Name = "Uruguay" });
                Countries.Add(new CountryPrefix { IsoCode = 860, Prefix = "+998", Name = "Uzbekistan" });
                Countries.Add(new CountryPrefix { IsoCode = 548, Prefix = "+678", Name = "Vanuatu" });
                // Shares "+39" with Italy, which comes earlier; a "+39" prefix lookup returns
                // Italy.
                Countries.Add(new CountryPrefix { IsoCode = 336, Prefix = "+39", Name = "Vatican City State (Holy See)" });
                Countries.Add(new CountryPrefix { IsoCode = 862, Prefix = "+58", Name = "Venezuela" });
                Countries.Add(new CountryPrefix { IsoCode = 704, Prefix = "+84", Name = "Vietnam" });
                Countries.Add(new CountryPrefix { IsoCode = 92, Prefix = "+1284", Name = "Virgin Islands (British)" });
                Countries.Add(new CountryPrefix { IsoCode = 850, Prefix = "+1340", Name = "Virgin Islands (US)" });
                Countries.Add(new CountryPrefix { IsoCode = 876, Prefix = "+681", Name = "Wallis and Futuna" });
                // Shares "+212" with Morocco, which comes earlier; a "+212" prefix lookup returns
                // Morocco.
                Countries.Add(new CountryPrefix { IsoCode = 732, Prefix = "+212", Name = "Western Sahara" });
                Countries.Add(new CountryPrefix { IsoCode = 887, Prefix = "+967", Name = "Yemen" });
                Countries.Add(new CountryPrefix { IsoCode = 894, Prefix = "+260", Name = "Zambia" });
                Countries.Add(new CountryPrefix { IsoCode = 716, Prefix = "+263", Name = "Zimbabwe" });
            }
        }

        /// <summary>
        /// Gets and sets the selection through the numeric code, with 0 meaning no selection when
        /// read.
        /// </summary>
        public int SelectedIsoCode
        {
            get
            {
                // The as-cast gives null both when nothing is selected and when the selected item
                // is not a CountryPrefix, and both cases fall through to 0.
                var c = cbCountryPrefix.SelectedItem as CountryPrefix;
                // No table row uses 0, so callers can test for 0 to tell that nothing is selected.
                return (c != null) ? c.IsoCode : 0;
            }
            set
            {
                // Finds the first row with the given code. A code not in the table, including 0,
                // gives null, and the current selection is left as it is, so this setter cannot
                // clear the selection.
                var c = _Countries.Countries.Where(x => x.IsoCode == value).FirstOrDefault();
                // Only a found row is assigned. Unknown input is silently ignored rather than
                // raising an error or deselecting.
                if (c != null)
                {
                    cbCountryPrefix.SelectedItem = c;
                }
            }
        }

        /// <summary>
        /// Gets and sets the selection through the row's Name. An empty string is returned when
        /// nothing is selected.
        /// </summary>
        public string SelectedCountry
        {
            get
            {
                var c = cbCountryPrefix.SelectedItem as CountryPrefix;
                // Returns an empty string rather than null when nothing is selected, so callers
                // can use the result in string operations without a null check.
                return (c != null) ? c.Name : "";
            }
            set
            {
                // Exact, case-sensitive comparison: "France" selects a row, but "france" or
                // "France " matches nothing and leaves the selection unchanged.
                var c = _Countries.Countries.Where(x => x.Name == value).FirstOrDefault();
                if (c != null)
                {
                    cbCountryPrefix.SelectedItem = c;
                }
            }
        }

        /// <summary>
        /// Gets and sets the selection through the dialling prefix. Because prefixes repeat,
        /// reading the property after setting it can give the same prefix while the selected
        /// country differs from what the caller had in mind.
        /// </summary>
        public string SelectedPrefix
        {
            get
            {
                var c = cbCountryPrefix.SelectedItem as CountryPrefix;
                return (c != null) ? c.Prefix : "";
            }
            set
            {
                // Every row's prefix starts with "+", so the value must include it: "+33" selects
                // France, while "33" matches nothing. For shared prefixes the first row in list
                // order is selected.
                var c = _Countries.Countries.Where(x => x.Prefix == value).FirstOrDefault();
                if (c != null)
                {
                    cbCountryPrefix.SelectedItem = c;
                }
            }
        }

        /// <summary>
        /// A field initializer, so the table exists before the constructor body runs. The Selected*
        /// setters can therefore search it at any time, even before the control has loaded.
        /// </summary>
        private CountryPrefixList _Countries = new CountryPrefixList();


        /// <summary>
        /// Only builds the visual tree from the XAML; the country list is attached as DataContext
        /// later, in UserControl_Loaded.
        /// </summary>
        public CountryPrefixControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Attaches the list each time the control enters the visual tree. Because _Countries is
        /// kept in a field, a control that is unloaded and loaded again gets back the same list and
        /// the same row instances.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Uses the very CountryPrefixList instance the setters search, so a row found in
            // _Countries.Countries is the same object the DataContext exposes.
            this.DataContext = _Countries;
        }

        /// <summary>
        /// Detaches the list when the control leaves the visual tree. The list itself stays in
        /// _Countries for the next Loaded.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            // Setting DataContext to null drops bindings that depend on it while the control is
            // off-screen. _Countries is not touched, so the Selected* setters still find rows
            // during this time.
            this.DataContext = null;
        }

        /// <summary>
        /// Passes the combo box's selection change on to the control's own subscribers. This
        /// includes changes caused by the Selected* setters assigning SelectedItem, not only
        /// changes the user makes.
        /// </summary>
        private void cbCountryPrefix_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The null-conditional call makes this a no-op when no one has subscribed. The sender
            // is passed as null, not this control.
            SelectionChanged?.Invoke(null, e);
        }
    }
}
