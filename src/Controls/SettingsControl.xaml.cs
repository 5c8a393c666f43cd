/*
 * Switches a settings panel between signed-out and signed-in visual states as the account signs in
 * and out, and fills an account overview with username, provider and caller ID. On load it
 * subscribes to the account's sign-in and sign-out events, and shows the signed-in view at once if
 * the account is already logged on; on unload it removes those subscriptions. Signing in starts a
 * label query whose Success callback replaces the numeric provider shown first with a readable
 * description or a fallback name. While signed in, balance and contact-list changes go to the
 * static settingsAccountOverViewControl instance. Caller-ID clicks and login attempts are
 * re-raised as this control's own events.
 */
using System;
using System.Linq;
using WelbeTix.Code;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using Vsn.Vccb.Labels;
using Vsn.Vccb.Session.Account;
using static Vsn.Vccb.Session.Account.LabelQuery;

namespace WelbeTix.Controls
{
    public sealed partial class SettingsControl : UserControl, ILabelQuery
    {
        /// <summary>
        /// Must be assigned by the owner before a sign-in happens, because account_SignedInEvent
        /// calls FocusCallButton on it from the UI dispatcher.
        /// </summary>
        public CallControl TheCallControl;

        /// <summary>
        /// Null until UserControl_Loaded runs; after that it refers to the most recently loaded
        /// instance.
        /// </summary>
        public static SettingsControl TheSettingsControl;

        public SettingsControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Runs the same UI steps as account_SignedInEvent apart from focusing the call button, for
        /// the case where the account was signed in before this control loaded. Provider first
        /// shows the raw product number until the label query's Success callback replaces it.
        /// </summary>
        private void ShowLoggedIn()
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                VisualStateManager.GoToState(this, "StateSignedIn", true);
                new LabelQuery().Start(this);
                this.AccountOverviewControl.UserName = string.Format("Username: {0}", vccb.account.DisplayName);
                this.AccountOverviewControl.Provider = string.Format("Provider: {0}", vccb.account.WxxProductNr);
                this.AccountOverviewControl.CurrentCallerId = Settings.CallerId;
                // The forwarded balance and contact handlers added here are removed again in
                // account_SignedOut and UserControl_Unloaded.
                vccb.account.BalanceChangedEvt += SettingsAccountOverviewControl.settingsAccountOverViewControl.account_BalanceChangedEvt;
                ContactList.Instance.Changed += SettingsAccountOverviewControl.settingsAccountOverViewControl.ContactList_Changed;
            });
        }

        /// <summary>
        /// Callback from the LabelQuery started on sign-in; it maps the account's product number to
        /// a provider name on the UI thread. For example, with no matching label, product 606 shows
        /// "Provider: Internal" and any other number shows "Provider: WelbeTix".
        /// </summary>
        void ILabelQuery.Success(LabelList labelList)
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                VisualStateManager.GoToState(this, "StateSignedIn", true);
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        // FirstOrDefault yields null for an empty list or no match; if several
                        // labels share the product number, the first one wins.
                        LabelItem current = labelList.FirstOrDefault(item => item.WxxProduct == vccb.account.WxxProductNr);
                        if (current != null)
                        {
                            string provider = current.Description;
                            SettingsAccountOverviewControl.settingsAccountOverViewControl.Provider = string.Format("Provider: {0}", provider);
                        }
                        else
                        {
                            switch (vccb.account.WxxProductNr)
                            {
                                case 606:
                                    SettingsAccountOverviewControl.settingsAccountOverViewControl.Provider = string.Format("Provider: Internal");
                                    break;
                                default:
                                    SettingsAccountOverviewControl.settingsAccountOverViewControl.Provider = string.Format("Provider: WelbeTix");
                                    break;
                            }
                        }
                    }
                }
            });
        }

        /// <summary>
        /// Only records function entry, so on failure the provider line keeps the numeric product
        /// number set at sign-in.
        /// </summary>
        void ILabelQuery.Failed(string Error)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                }
            }
        }

        #region Event Handlers

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    vccb.account.SignedInEvent += account_SignedInEvent;
                    vccb.account.SignedOut += account_SignedOut;
                    if (vccb.account.IsLoggedOn) // signed in before this control loaded
                    {
                        ShowLoggedIn();
                    }

                    // Set only after the account events are hooked up, so the static reference
                    // points at a control that is already listening.
                    TheSettingsControl = this;
                }
            }
        }

        /// <summary>
        /// The visual state is switched immediately in its own dispatched call; the fuller refresh
        /// is queued afterwards from inside the lock, so the panel may show the signed-in state
        /// briefly before names are filled in.
        /// </summary>
        private void account_SignedInEvent(object sender, EventArgs e)
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                VisualStateManager.GoToState(this, "StateSignedIn", true);
            });
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    UIDispatcher.ExecuteAsync(() =>
                    {
                        new LabelQuery().Start(this);
                        VisualStateManager.GoToState(this, "StateSignedIn", true);
                        this.AccountOverviewControl.UserName = string.Format("Username: {0}", vccb.account.DisplayName);
                        this.AccountOverviewControl.Provider = string.Format("Provider: {0}", vccb.account.WxxProductNr);
                        this.AccountOverviewControl.CurrentCallerId = Settings.CallerId;

                        vccb.account.BalanceChangedEvt += SettingsAccountOverviewControl.settingsAccountOverViewControl.account_BalanceChangedEvt;
                        ContactList.Instance.Changed += SettingsAccountOverviewControl.settingsAccountOverViewControl.ContactList_Changed;

                        // Moves focus to the call button once the signed-in view is populated.
                        TheCallControl.FocusCallButton();
                    });
                }
            }
        }

        /// <summary>
        /// Resets every overview field to its placeholder text on the UI thread, then detaches the
        /// forwarded balance and contact handlers inside the shared lock so no further updates
        /// reach the overview after sign-out.
        /// </summary>
        private void account_SignedOut(object sender, EventArgs e)
        {
            UIDispatcher.ExecuteAsync(() =>
            {
                VisualStateManager.GoToState(this, "StateDefault", true);
                SettingsAccountOverviewControl.settingsAccountOverViewControl.UserName = "Username:";
                SettingsAccountOverviewControl.settingsAccountOverViewControl.Provider = "Provider:";
                SettingsAccountOverviewControl.settingsAccountOverViewControl.AccountBalance = "No balance info available";
                SettingsAccountOverviewControl.settingsAccountOverViewControl.CurrentCallerId = "CallerID: no caller id";

                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        vccb.account.BalanceChangedEvt -= SettingsAccountOverviewControl.settingsAccountOverViewControl.account_BalanceChangedEvt;
                        ContactList.Instance.Changed -= SettingsAccountOverviewControl.settingsAccountOverViewControl.ContactList_Changed;
                    }
                }
            });
        }

        /// <summary>
        /// Undoes everything UserControl_Loaded and the sign-in path attached; removing a delegate
        /// that is not currently subscribed leaves a C# event unchanged, so this also works when
        /// already signed out.
        /// </summary>
        private void UserControl_Unloaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    vccb.account.SignedInEvent -= account_SignedInEvent;
                    vccb.account.SignedOut -= account_SignedOut;
                    vccb.account.BalanceChangedEvt -= SettingsAccountOverviewControl.settingsAccountOverViewControl.account_BalanceChangedEvt;
                    ContactList.Instance.Changed -= SettingsAccountOverviewControl.settingsAccountOverViewControl.ContactList_Changed;
                }
            }
        }

        #endregion

        /// <summary>
        /// Passes the hyperlink sender straight through to subscribers of CallerIdHyperlinkClick.
        /// </summary>
        private void SettingsAccountOverviewControl_CallerIdHyperlinkClick(object sender)
        {
            this.CallerIdHyperlinkClick(sender);
        }

        public delegate void CallerIdHyperlinkClickHandler(object sender);
        public event CallerIdHyperlinkClickHandler CallerIdHyperlinkClick;

        /// <summary>
        /// Re-raises the sign-in control's login attempt with the same sender and arguments, inside
        /// a trace scope.
        /// </summary>
        private void SettingsSignInControl_LoginAttempted(object sender, RoutedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                this.LoginAttempted(sender, e);
            }
        }
        
        public delegate void LoginAttemptedHandler(object sender, RoutedEventArgs e);
        public event LoginAttemptedHandler LoginAttempted;

        /// <summary>
        /// Holds no state of its own; reads and writes pass through to the sign-in control.
        /// </summary>
        public bool FocusAllowed
        {
            get => this.SignInControl.FocusAllowed;
            set => this.SignInControl.FocusAllowed = value;
        }
        /// <summary>
        /// Delegates focus handling to the sign-in control, wrapped in function-entry tracing.
        /// </summary>
        public void SetFocus()
        {
            using (CLogTrace.FunctionEntry())
            {
                this.SignInControl.SetFocus();
            }
        }

    }
}
