/*
 * Lets the user choose how a caller ID is verified: by SMS, by phone call, or by entering a code
 * they already have. LoadState keeps the PhoneNrInfo passed in on navigation. Each button then
 * opens CallerIdVerificationInProgressPage with a list holding that info and the chosen
 * verification type. While the page is loaded, it watches its frame's Navigating event and blocks
 * forward navigation into the in-progress page. Most handlers run while holding
 * vsn.ng.synchronization.
 */
using Microsoft.UI.Xaml;
using System;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Controls.Primitives;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.Web.WebView2.Core;

using WelbeTix.Code;
using Vsn.Ng.LogTrace;
using Vsn.Vccb.Account.Profile;
using Vsn.Vccb.Extensions;
using Vsn.Audio.Clr;
using Vsn.Vccb;
using System.Collections.Generic;
using Windows.ApplicationModel.Core;
using WelbeTix.Common;
using static vsn.ng;
using Vsn.Vccb.Messages;

namespace WelbeTix.Pages
{
    public sealed partial class CallerIdVerificationSelectionPage : WelbeTix.Common.LayoutAwarePage
    {
        /// <summary>
        /// Null until LoadState runs. It is also null if the navigation parameter is not a
        /// PhoneNrInfo, and in that case null is passed on to the next page.
        /// </summary>
        private PhoneNrInfo _pni = null;

        public CallerIdVerificationSelectionPage()
        {
            InitializeComponent();
        }

        protected override void LoadState(object navigationParameter, Dictionary<string, object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    _pni = navigationParameter as PhoneNrInfo;
                }

            }
        }

        protected override void SaveState(Dictionary<string, object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {

                }

            }
        }

        private void btn_RequestCodeBySms_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // The receiving page gets a list in a fixed order: the phone info at index 0
                    // and the verification type at index 1. The other two buttons keep the same
                    // order.
                    var parameterList = new List<Object>() { _pni, Misc.EVerificationType.eVerifySMS };

                    Misc.Navigate(typeof(CallerIdVerificationInProgressPage), parameterList);
                }

            }
        }

        private void btn_RequestCodeByPhone_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    var parameterList = new List<Object>() { _pni, Misc.EVerificationType.eVerifyNarrator };

                    Misc.Navigate(typeof(CallerIdVerificationInProgressPage), parameterList);

                }

            }
        }

        private void btn_HaveCode_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {

                using (CLogTrace.FunctionEntry())
                {
                    var parameterList = new List<Object>() { _pni, Misc.EVerificationType.eVerifyHaveCode };

                    Misc.Navigate(typeof(CallerIdVerificationInProgressPage), parameterList);

                }

            }
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            // Subscribing in Loaded and unsubscribing in Unloaded keeps this handler active only
            // while the page is shown.
            Frame.Navigating += Frame_Navigating;
        }

        private void pageRoot_Unloaded(object sender, RoutedEventArgs e)
        {
            Frame.Navigating -= Frame_Navigating;
        }

        private void Frame_Navigating(object sender, NavigatingCancelEventArgs e)
        {
            // Cancels only navigation in Forward mode whose target type is the in-progress page,
            // such as stepping forward through history after returning here. All other modes and
            // targets go through.
            if (e.NavigationMode == Microsoft.UI.Xaml.Navigation.NavigationMode.Forward && (e.SourcePageType == Type.GetType("WelbeTix.Pages.CallerIdVerificationInProgressPage")))
            {
                e.Cancel = true;
            }
        }
    }
}
