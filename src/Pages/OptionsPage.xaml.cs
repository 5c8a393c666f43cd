/*
 * Manages a list of caller ID phone numbers inside a horizontally scrolling settings view. Adding
 * a number navigates to AddCallerIdPage unless five entries already exist. Deleting hands the
 * selected number to DeletePhoneNr and keeps the returned reference in _RemovePhoneNrSysRef, so
 * unloading can cancel a pending request. The IDeletePhoneNr callbacks then update the shared
 * account list and redraw the control through the UI dispatcher. An X2 mouse press sets a flag
 * that makes Frame_Navigating cancel the next navigation, and the pointer, navigation and button
 * handlers all lock vsn.ng.synchronization while the callbacks do not.
 */
using System;
using System.Collections.Generic;
using Vsn.Vccb;
using Vsn.Vccb.Portal.ConnectionServer.UserServer;
using Vsn.Vccb.Account.Profile;
using Vsn.Vccb.Settings;
using WelbeTix.Common;


using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml.Media;
using Microsoft.UI.Xaml.Markup;
using Microsoft.UI.Xaml.Media.Imaging;
using Microsoft.UI.Xaml.Shapes;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Data;

using Vsn.Ng.LogTrace;
using WelbeTix.Code;
using System.Linq;
using Vsn.Vccb.Extensions;
using WelbeTix.Controls;
using Windows.UI;
using Windows.Foundation;

namespace WelbeTix.Pages
{
    public sealed partial class OptionsPage : Common.LayoutAwarePage, IDeletePhoneNr
    {
        public delegate void PhoneNumberTapHandler(object sender, PhoneNrInfo TappedphoneNumber);
        public event PhoneNumberTapHandler PhoneNumberTap;

        /// <summary>
        /// Reference to a delete request in flight, or null when none is pending; both
        /// IDeletePhoneNr callbacks and pageRoot_Unloaded reset it to null.
        /// </summary>
        private object _RemovePhoneNrSysRef = null;
        /// <summary>
        /// Number the delete button acts on; while it is null, DeletePhoneNumber_Click does
        /// nothing.
        /// </summary>
        private PhoneNrInfo _SelectedPhoneNr = null;

        public OptionsPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Armed by an X2 press in pageRoot_PointerPressed and consumed by the very next
        /// Frame_Navigating, which resets it whether or not it cancelled.
        /// </summary>
        private bool NavigationFromMouseButtonClick = false;

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Paired with the unsubscribe in pageRoot_Unloaded, so the handler only vetoes
            // navigation while this page is in the tree.
            Frame.Navigating += Frame_Navigating;
        }

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                Frame.Navigating -= Frame_Navigating;

                // A pending delete is cancelled before the page goes away, and the field is
                // cleared so it again reads as nothing pending.
                if (_RemovePhoneNrSysRef != null)
                {
                    DeletePhoneNr.Cancel(_RemovePhoneNrSysRef);
                    _RemovePhoneNrSysRef = null;
                }
            }
        }

        protected override void LoadState(object navigationParameter, Dictionary<String, Object> pageState)
        {
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
        }

        private void Grid_PointerWheelChanged(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    // Passing null gives the point relative to the window; only the wheel delta is
                    // used.
                    PointerPoint Point = e.GetCurrentPoint(null);
                    int Delta = Point.Properties.MouseWheelDelta;
                    // Vertical wheel motion becomes horizontal scrolling: a delta of 120 at offset
                    // 300 gives a target of 180, moving left, and a delta of -120 gives 420.
                    double newOffset = SettingsScrollViewer.HorizontalOffset - Delta;
                    SettingsScrollViewer.ChangeView(newOffset, null, null);
                }
            }
        }

        private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    // One X2 press cancels exactly one navigation; because the flag is cleared
                    // here, the navigation after that proceeds normally.
                    if (NavigationFromMouseButtonClick)
                    {
                        e.Cancel = true;
                    }
                    NavigationFromMouseButtonClick = false;
                }
            }
        }

        /// <summary>
        /// Walks two levels up the visual tree to a ScrollContentPresenter and uses its ScrollOwner
        /// to measure the element's left edge. That X is added to SettingsScrollViewer's offset, so
        /// the element's left edge lands at the viewer's left edge: an offset of 200 and an element
        /// at X=150 give 350.
        /// </summary>
        public void BringIntoView(FrameworkElement frameworkElement)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    var parent1 = VisualTreeHelper.GetParent(frameworkElement);
                    var parent2 = VisualTreeHelper.GetParent(parent1);
                    var contentPresenter = parent2 as ScrollContentPresenter;

                    var horizontalScrollViewer = contentPresenter.ScrollOwner as ScrollViewer;
                    if (horizontalScrollViewer != null)
                    {
                        GeneralTransform transform = frameworkElement.TransformToVisual(horizontalScrollViewer);
                        Point elementPosition = transform.TransformPoint(new Point(0, 0));
                        double newPosition = SettingsScrollViewer.HorizontalOffset + elementPosition.X;
                        SettingsScrollViewer.ChangeView(newPosition, null, null);
                    }
                }
            }
        }

        private void theCallerIdControl_PhoneNumberTap(object sender, RoutedEventArgs e)
        {
        }

        private void theCallerIdControl_PhoneNumberTapClosed(object sender, RoutedEventArgs e)
        {
        }

     
        private void AddPhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    // The list is capped at five entries; at five or more a dialog is shown
                    // instead of navigating.
                    if (theCallerIdControl.ItemCount < 5)
                    {
                        WelbeTix.Code.Misc.Navigate(typeof(WelbeTix.Pages.AddCallerIdPage));
                    }
                    else
                    {
                        MessageBoxRT("Maximum reached", "You have already added the maximum number of caller id's.");
                    }
                }
            }

        }

        private void DeletePhoneNumber_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    if (_SelectedPhoneNr != null)
                    {
                        // This page is passed as the callback target, and the ref argument lets
                        // Start store its request reference in _RemovePhoneNrSysRef for later
                        // cancellation.
                        DeletePhoneNr.Start(this, _SelectedPhoneNr, ref _RemovePhoneNrSysRef, WelbeTix.Code.Settings.Username, _SelectedPhoneNr.PhoneNr);
                    }
                }
            }
        }

        /// <summary>
        /// Fire-and-forget: callers continue without waiting for the dialog to close. In WinUI 3, a
        /// ContentDialog needs XamlRoot set before ShowAsync.
        /// </summary>
        private async void MessageBoxRT(string Title, string Content)
        {
            bool ok = false;
            ContentDialog dialog = new ContentDialog() { Title = Title, Content = Content };
            dialog.PrimaryButtonText = "OK";
            dialog.PrimaryButtonClick += (ContentDialog sender, ContentDialogButtonClickEventArgs args) =>
            {
                ok = true;
            };
            dialog.XamlRoot = this.XamlRoot;
            await dialog.ShowAsync();
        }

        #region implementation of IDeletePhoneNr

        void IDeletePhoneNr.IDeletePhoneNrSuccess(object systemReference, object clientReference)
        {
            using (CLogTrace Trace = CLogTrace.FunctionEntry())
            {
                PhoneNrInfo PNI = clientReference as PhoneNrInfo;

                if (_SelectedPhoneNr != null)
                {
                    //remove from Global class
                    PhoneNrInfo Info = null;
                    // Queries again after each removal, so every entry with a matching PhoneNr is
                    // dropped, not just the first. Removal casts PhoneNrs to List<PhoneNrInfo>, so
                    // the underlying collection must be that type.
                    do
                    {
                        Info = Vsn.Vccb.vccb.account.PhoneNrs.Where(x => x.PhoneNr == PNI.PhoneNr).FirstOrDefault();
                        if (Info != null)
                        {
                            ((List<PhoneNrInfo>)Vsn.Vccb.vccb.account.PhoneNrs).Remove(Info);
                        }
                    } while (Info != null);
                }

                // The redraw is posted through UIDispatcher rather than called directly, so the
                // control is touched on the UI thread.
                WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
                {
                    theCallerIdControl.ReDraw();
                });
                // Marks the request finished, so unloading no longer tries to cancel it.
                _RemovePhoneNrSysRef = null;
            }
        }

        void IDeletePhoneNr.IDeletePhoneNrFailed(object systemReference, object clientReference, string description)
        {
            using (CLogTrace Trace = CLogTrace.FunctionEntry())
            {
                // The dialog is posted to the UI thread the same way as the redraw in the success
                // path.
                WelbeTix.Code.UIDispatcher.ExecuteAsync(() =>
                {
                    MessageBoxRT("Failed to remove phone number", "Something went wrong please try again later.");
                });
                _RemovePhoneNrSysRef = null;
            }
        }

        #endregion

        private void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace Trace = CLogTrace.FunctionEntry())
                {
                    PointerPoint Point = e.GetCurrentPoint(null);

                    //Mouse preferences can be changed in Settings > Devices, for example "X" button or RightButtonPressed
                    if (Point.Properties.IsXButton2Pressed)
                    {
                        // Only the X2 button arms the cancel; a right press is deliberately
                        // ignored.
                        NavigationFromMouseButtonClick = true;
                    }
                    else if (Point.Properties.IsRightButtonPressed)
                    {
                        //no action
                    }
                }
            }
        }
    }
}
