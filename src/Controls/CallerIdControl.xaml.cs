/*
 * Lets the user choose which of the account's phone numbers is sent as caller ID, add or verify
 * numbers, and delete them. Choosing or clearing writes vccb.account.CallerId and copies it into
 * Settings.CallerId, with an empty string meaning no caller ID, mostly under the shared
 * vsn.ng.synchronization lock. ReDraw rebinds the grid to vccb.account.PhoneNrs and resyncs the
 * no-caller-ID button after changes. A small state field ties selection changes and item clicks
 * together to raise PhoneNumberTap and PhoneNumberTapClosed for a host. Deletion goes through a
 * confirmation dialog, DeletePhoneNr.Start, and the IDeletePhoneNr callbacks on this control.
 */
using WelbeTix.Code;
using WelbeTix.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.WindowsRuntime;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using Vsn.Vccb.Account.Profile;
using Vsn.Vccb.Portal.ConnectionServer.UserServer;
using Windows.Foundation;
using Windows.Foundation.Collections;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Data;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Navigation;

namespace WelbeTix.Controls
{
    public sealed partial class CallerIdControl : UserControl, IDeletePhoneNr
    {
        public delegate void PhoneNumberTapHandler(object sender, RoutedEventArgs e);
        public delegate void PhoneNumberTapClosedHandler(object sender, RoutedEventArgs e);

        /// <summary>
        /// The getter always reports the grid's current item count; a value assigned here is kept
        /// in itemcount and does not change what the getter returns.
        /// </summary>
        public int ItemCount {
            get { return lbPhoneNumbers.Items.Count; }
            set { itemcount = value; }
        }

        public int SelectedIndex
        {
            get { return lbPhoneNumbers.SelectedIndex; }
            set { lbPhoneNumbers.SelectedIndex = value; }
        }

        private int itemcount;
        /// <summary>
        /// Handle filled in by DeletePhoneNr.Start through its ref parameter and reset to null when
        /// either delete callback runs.
        /// </summary>
        private object _RemovePhoneNrSysRef = null;

        public CallerIdControl()
        {
            this.InitializeComponent();
            lock (vsn.ng.synchronization)
            {
                lbPhoneNumbers.DataContext = vccb.account.PhoneNrs;
                // An empty CallerId is the no-caller-ID state, so this radio button starts checked
                // only when no number is chosen.
                rbNoCallerId.IsChecked = vccb.account.CallerId == "";
            }

        }

        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lbPhoneNumbers.DataContext = null;
        }

        private void pnlPhoneInfo_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    StackPanel sp = sender as StackPanel;
                    PhoneNrInfo pni = sp.DataContext as PhoneNrInfo;
                    // Unverified numbers are not made the caller ID; tapping one only redraws,
                    // which resyncs the radio buttons to the unchanged CallerId.
                    if (pni.Verified)
                    {
                        vccb.account.CallerId = pni.PhoneNr;
                        Settings.CallerId = vccb.account.CallerId;
                    }
                    ReDraw();
                }
            }

        }

        private void rbPhoneNr_Checked(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {

                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    RadioButton rb = sender as RadioButton;
                    PhoneNrInfo pni = rb.DataContext as PhoneNrInfo;
                    // Unlike the tap handlers, this path sets the number without checking Verified
                    // and does not redraw.
                    vccb.account.CallerId = pni.PhoneNr;
                    Settings.CallerId = vccb.account.CallerId;
                }
            }
        }

        public void ReDraw()
        {
            // Clearing ItemsSource before assigning the same collection again makes the grid
            // rebuild its items, so edits to entries and to the list show up.
            lbPhoneNumbers.ItemsSource = null;
            lbPhoneNumbers.ItemsSource = vccb.account.PhoneNrs;
            rbNoCallerId.IsChecked = vccb.account.CallerId == "";
        }

        private void rbNoCallerId_Checked(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    vccb.account.CallerId = "";
                    Settings.CallerId = vccb.account.CallerId;
                }
            }
        }

        private void Grid_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    vccb.account.CallerId = "";
                    Settings.CallerId = vccb.account.CallerId;
                    // The no-caller-ID button is checked here directly, and ReDraw then sets it
                    // again from the now empty CallerId.
                    rbNoCallerId.IsChecked = true;
                    ReDraw();
                }
            }
        }

        private void AddCallerId_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    WelbeTix.Code.Misc.Navigate(typeof(AddCallerIdPage), null);
                }
            }
        }

        public event PhoneNumberTapHandler PhoneNumberTap;
        public event PhoneNumberTapClosedHandler PhoneNumberTapClosed;

        /// <summary>
        /// 0 means no tap is reported as open, 1 means a tap was reported by a selection change,
        /// and 2 means an item click closed it so the next selection change is absorbed.
        /// </summary>
        private int state = 0;

        private void lbPhoneNumbers_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            GridView gridView = sender as GridView;
            PhoneNrInfo selectedPNI = gridView.SelectedItem as PhoneNrInfo;
            bool open = true;
            if (gridView.SelectedItem == null)
                open = false;

            // Example: from 0, selecting an item raises PhoneNumberTap and moves to 1; clearing
            // the selection then raises PhoneNumberTapClosed and returns to 0. If ItemClick has
            // set 2, the next selection change only resets to 0 and raises nothing.
            switch (state)
            {
                // In state 0 the tap is raised even when the selection is empty and selectedPNI is
                // null.
                case 0: FireNumberTapEvent(selectedPNI, e);
                    state = 1;
                    break;
                case 1: if(open == true)
                    {
                        FireNumberTapEvent(selectedPNI, e);
                        state = 1;
                    }
                    else
                    {
                        PhoneNumberTapClosed?.Invoke(selectedPNI, e);
                        state = 0;
                    }
                    break;
                case 2:
                    state = 0;
                    break;
            }
        }

        private void ItemClick(object sender, ItemClickEventArgs e)
        {
            // In state 0 the click is reported as a tap with the grid as sender; in state 1 it is
            // reported as closed with a null sender and sets 2; in state 2 nothing is raised. The
            // clicked number is applied afterwards in every case.
            switch(state)
            {
                case 0: state = 0;
                    PhoneNumberTap?.Invoke(sender, e);
                    break;
                case 1: PhoneNumberTapClosed?.Invoke(null, e);
                        state = 2;
                        break;
            }
            SelectRadioButton(e);
        }

       public void SelectRadioButton(ItemClickEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    PhoneNrInfo pni = e.ClickedItem as PhoneNrInfo;
                    // Same rule as the panel tap: only a verified number becomes the caller ID,
                    // but the grid is redrawn either way.
                    if (pni.Verified)
                    {
                        vccb.account.CallerId = pni.PhoneNr;
                        Settings.CallerId = vccb.account.CallerId;
                    }
                    ReDraw();
                }
            }
        }

        /// <summary>
        /// Raises PhoneNumberTap with the number itself as sender, whereas ItemClick passes the
        /// grid and its click arguments.
        /// </summary>
        public void FireNumberTapEvent(PhoneNrInfo pni, SelectionChangedEventArgs e)
        {
            if (PhoneNumberTap != null)
            {
                PhoneNumberTap(pni, e);
            }
        }

        private void btnVerifyNumber_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    Button but = sender as Button;
                    PhoneNrInfo pni = but.DataContext as PhoneNrInfo;
                    WelbeTix.Code.Misc.Navigate(typeof(CallerIdVerificationSelectionPage), pni);
                }
            }
        }

        private void btnDeleteNumber_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
                {
                    Button but = sender as Button;
                    PhoneNrInfo pnr = but.DataContext as PhoneNrInfo;
                    String title = "Remove Caller ID";
                    String content = "Are you sure you want to remove Caller ID: " + pnr.PhoneNr;
                    // Passing the number makes the dialog offer Cancel and start the delete only
                    // when OK is pressed.
                    MessageBoxRT(title, content, pnr);
                }
            }
        }

        public void IDeletePhoneNrSuccess(object systemReference, object clientReference)
        {
            using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
            {
                PhoneNrInfo PNI = clientReference as PhoneNrInfo;

                if (PNI != null)
                {
                    PhoneNrInfo pnInfo = null;
                    // Loops until no entry with that number is left, so duplicate entries of one
                    // number are all removed, not only the first match.
                    do
                    {
                        pnInfo = vccb.account.PhoneNrs.Where(x => x.PhoneNr == PNI.PhoneNr).FirstOrDefault();
                        if (pnInfo != null)
                            vccb.account.PhoneNrs.Remove(pnInfo);
                    } while (pnInfo != null);

                }
                // ReDraw touches XAML controls, so it is queued through UIDispatcher rather than
                // run inline from the callback.
                UIDispatcher.ExecuteAsync(() =>
                {
                    ReDraw();
                });

                _RemovePhoneNrSysRef = null;
            }
        }

        public void IDeletePhoneNrFailed(object systemReference, object clientReference, string description)
        {
            using (CLogTrace mt = CLogTrace.FunctionEntry(CLogTrace.WELBETIX_CODE))
            {
                UIDispatcher.ExecuteAsync(() =>
                {
                    // A null number gives a dialog with only an OK button and no delete
                    // afterwards.
                    MessageBoxRT("Failed to remove phone number", "Something went wrong please try again later.", null);
                });

                _RemovePhoneNrSysRef = null;

            }
        }

        private async void MessageBoxRT(string Title, string Content, PhoneNrInfo pni)
        {
            // ok is set true only by the OK button handler; Cancel or closing the dialog any other
            // way leaves it false.
            bool ok = false;

            ContentDialog mb = new ContentDialog
            {
                Title = Title,
                Content = Content
            };
            mb.PrimaryButtonText = "OK";
            mb.PrimaryButtonClick += delegate
            {
                ok = true;
            };
            if (pni != null)
            {
                mb.SecondaryButtonText = "Cancel";
                mb.SecondaryButtonClick += delegate
                {
                    ok = false;
                };
            }
            mb.XamlRoot = this.XamlRoot;
            ContentDialogResult cdr = await mb.ShowAsync();
            // The delete starts only after OK for a real number; this control is the
            // IDeletePhoneNr receiver, the number is the client reference handed back to the
            // callbacks, and the request handle lands in _RemovePhoneNrSysRef.
            if (ok == true && pni != null)
            {
                DeletePhoneNr.Start(this, pni, ref _RemovePhoneNrSysRef, Settings.Username, pni.PhoneNr);
            }
        }
    }
}
