/*
 * Shows a callback (phone-to-phone) call on a page and keeps that page in step with the call. The
 * navigation parameter either carries an existing Callback or carries the numbers and contact to
 * start a new one through ActiveCalls. While the page is shown, it subscribes to the call's
 * StateChanged and ChargeInfo events and copies each change into theCallBackControl through the UI
 * dispatcher. A repeating timer refreshes the connect duration. When the page is left, the
 * handlers and timer are released and the call is handed back to ActiveCallPopupControl, so attach
 * and detach stay paired across visits.
 */
using WelbeTix.Code;
using WelbeTix.Controls;
using Microsoft.UI.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Vsn.Ng.LogTrace;
using Vsn.Ng.TimersV2;
using Vsn.Vccb;
using Vsn.Vccb.Session.Call;

namespace WelbeTix.Pages
{
    public sealed partial class ActiveCallBackPage : Common.LayoutAwarePageNoGoBack, ITimers
    {
        /// <summary>
        /// Carries what pageRoot_Loaded needs. If Call is null, a new call is started from ANr, BNr
        /// and contact. If Call is set, that call is shown again without a new one being started.
        /// </summary>
        public class NavigationParameter
        {
            public string ANr { get; set; }
            public string BNr { get; set; }

            public Code.Contact contact { get; set; }
            public Vsn.Vccb.Session.Call.Callback Call { get; set; }
        }

        /// <summary>
        /// Set in LoadState and read in pageRoot_Loaded. It is null when the navigation parameter
        /// is not a NavigationParameter.
        /// </summary>
        private NavigationParameter _NavigationParameter;

        /// <summary>
        /// Static, so every instance of this page shares the one call being displayed. LoadState
        /// overwrites it on each navigation, and the overwrite is null unless the parameter itself
        /// is a Callback.
        /// </summary>
        private static Vsn.Vccb.Session.Call.Callback _theActiveCall;

        /// <summary>
        /// Handle returned by the timer system. Null means no call timer is running, and
        /// StopCallTimer relies on this to be safe to call repeatedly.
        /// </summary>
        private Object _CallTimerSystemReference;

        public ActiveCallBackPage()
        {
            this.InitializeComponent();
        }

        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // The two casts exclude each other. A NavigationParameter leaves
                    // _theActiveCall null until pageRoot_Loaded takes the call from it.
                    _NavigationParameter = navigationParameter as NavigationParameter;
                    _theActiveCall = navigationParameter as Callback;

                    // close the popup to let the user see the callback page
                    ActiveCallPopupControl.Instance.Close();
                }
            }
        }

        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // the page is left: the popup follows the call, pageRoot_Loaded attaches again on return
                    DetachEventHandlers(_theActiveCall);
                    // The timer callback reads _theActiveCall and writes to this page's control,
                    // so it must not keep running once the page is left.
                    StopCallTimer();

                    if (_theActiveCall != null)
                    {
                        // A call in StateException has ended, so only a live call is handed to the
                        // popup.
                        if (_theActiveCall.CurrentState != Callback.StateEnum.StateException)
                        {
                            // there is an active call - update the popoup control
                            ActiveCallPopupControl.Instance.Show(_theActiveCall);
                        }
                    }
                    else if ((ActiveCalls.Instance.ActiveVoipCall ?? (object)ActiveCalls.Instance.ActiveCallBackCall) is object runningCall)
                    {
                        // this page holds no call of its own: the call that is still running goes back to the popup
                        ActiveCallPopupControl.Instance.Show(runningCall);
                    }
                }
            }
        }

        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Clears any error display left from an earlier call before the new state is
                    // applied.
                    this.theCallBackControl.Error = false;
                    // Call is set either when the caller passed a running call or when this page
                    // started one earlier (see the assignment further down). In both cases the
                    // same call object is reused instead of dialling again.
                    if (_NavigationParameter.Call != null)
                    {
                        // we have been navigated to - an active call exists already
                        _theActiveCall = _NavigationParameter.Call;

                        if (_theActiveCall != null)
                        {
                            //attach the event handlers to our callback call object
                            AttachEventHandlers(_theActiveCall);

                            // show this callback control and attach event handlers
                            vsn.ng.logtrace.TraceFunctionParameter(0, "APhoneNumber", _theActiveCall.ANr);
                            vsn.ng.logtrace.TraceFunctionParameter(0, "BPhoneNumber", _theActiveCall.BNr);

                            this.theCallBackControl.ANr = _theActiveCall.ANr;
                            this.theCallBackControl.BNr = _theActiveCall.BNr;

                            // set the state according to the active call state
                            switch (_theActiveCall.CurrentState)
                            {
                                case Callback.StateEnum.StateInitial:
                                    this.theCallBackControl.Status = "Setting up phone 2 phone call...";
                                    this.theCallBackControl.CallStateASide = "Setting up call";
                                    break;
                                // Starting the timer here covers the case where the call is
                                // already connected on arrival, because no further StateConnected
                                // event will arrive to start it.
                                case Callback.StateEnum.StateConnected:
                                    this.theCallBackControl.CallStateASide = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);
                                    StartCallTimer();
                                    break;
                                // Handlers are attached just above and removed again here, so an
                                // ended call leaves no subscription behind while its end cause is
                                // still displayed.
                                case Callback.StateEnum.StateException:
                                    // show the endcause and the fact that the A side has hung up 
                                    this.theCallBackControl.Error = true;

                                    // detach from event handlers - no futher interaction possible
                                    DetachEventHandlers(_theActiveCall);
                                    PlayDisconnect();
                                    this.theCallBackControl.Status = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);
                                    break;
                                // Any other intermediate state shows the same readable state text
                                // on both the A and the B side until a StateChanged event refines
                                // it.
                                default:
                                    this.theCallBackControl.Status = "Setting up callback call...";
                                    this.theCallBackControl.CallStateASide = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);
                                    this.theCallBackControl.CallStateBSide = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // start a new call
                        _theActiveCall = Code.ActiveCalls.Instance.StartCallBackCall(_NavigationParameter.ANr, _NavigationParameter.BNr, _NavigationParameter.contact);

                        if (_theActiveCall != null)
                        {
                            _NavigationParameter.Call = _theActiveCall; // going forward to this page shows this call again

                            // show this callback control and attach event handlers
                            this.theCallBackControl.Status = "Setting up callback call...";
                            this.theCallBackControl.CallStateASide = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);
                            this.theCallBackControl.CallStateBSide = Code.Misc.CallBackCallStateToReadableString(_theActiveCall);

                            //attach the event handlers to our callback call object
                            AttachEventHandlers(_theActiveCall);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stops the duration timer; the call itself is ended through
        /// theCallBackControl_EndCallEvent.
        /// </summary>
        private void EndCall()
        {
            using (CLogTrace.FunctionEntry())
            {
                StopCallTimer();
            }
        }

        /// <summary>
        /// A COMException from the media player is logged with its HRESULT as eight hex digits and
        /// swallowed, so a failed sound never interrupts the end-of-call handling around it.
        /// </summary>
        private void PlayDisconnect()
        {
            try
            {
                DisconnectSound.MediaPlayer.Play();
            }
            catch (COMException ex)
            {
                vsn.ng.logtrace.Trace("PlayDisconnect COMException: 0x{0:X8}", ex.HResult);
            }
        }

        /// <summary>
        /// Each call adds one more subscription, so every Attach must be matched by a
        /// DetachEventHandlers (SaveState, the exception paths, back navigation). Otherwise state
        /// changes are handled twice.
        /// </summary>
        private void AttachEventHandlers(Callback cbCall)
        {
            using (CLogTrace.FunctionEntry())
            {
                // for cbCall.StateChanged we attach directly
                if (cbCall != null)
                {
                    cbCall.StateChanged += new System.EventHandler<CallbackStateChangedEventArgs>(cbCall_StateChanged);
                    cbCall.ChargeInfo += new System.EventHandler<CallbackChargeInfoEventArgs>(cbCall_ChargeInfo);
                }
            }
        }

        private void DetachEventHandlers(Callback cbCall)
        {
            using (CLogTrace.FunctionEntry())
            {
                if (cbCall != null)
                {
                    // A new delegate built from the same target and method compares equal to the
                    // one added, so this removes the subscription made in AttachEventHandlers.
                    cbCall.StateChanged -= new System.EventHandler<CallbackStateChangedEventArgs>(cbCall_StateChanged);
                    cbCall.ChargeInfo -= new System.EventHandler<CallbackChargeInfoEventArgs>(cbCall_ChargeInfo);
                }
            }
        }

        private void cbCall_StateChanged(object sender, CallbackStateChangedEventArgs e)
        {
            using (CLogTrace.FunctionEntry())
            {
                // we know sender is a CallBack now
                Callback callback = sender as Callback;
                // The readable text is computed here on the event's thread and captured by the
                // lambdas below. The UI therefore shows the state as it was when the event fired,
                // even if the call has moved on before the dispatcher runs.
                String sCbCallState = Code.Misc.CallBackCallStateToReadableString(callback);

                // switch directly on the event call state
                switch (callback.CurrentState)
                {
                    case Callback.StateEnum.StateCallingAMsg:
                        {
                            // for the A Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateASide = sCbCallState;
                            });

                            break;
                        }
                    case Callback.StateEnum.StatePlayAnnAMsg:
                        {
                            // for the B Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateBSide = sCbCallState;
                            });

                            break;
                        }
                    case Callback.StateEnum.StateConnectB:
                        {
                            // for the A Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateASide = sCbCallState;
                            });

                            break;
                        }
                    case Callback.StateEnum.StatePlayAnnBMsg:
                        {
                            // for the B Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateBSide = sCbCallState;
                            });

                            break;
                        }
                    case Callback.StateEnum.StateConnectA:
                        {
                            // for the A Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateASide = sCbCallState;
                            });

                            break;
                        }
                    case Callback.StateEnum.StateConnected:
                        {
                            // for the B Side
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                CallBackControl.TheCallBackControl.CallStateBSide = sCbCallState;
                            });

                            // Started from the event thread; the timer's Expired callback marshals
                            // back to the UI itself.
                            StartCallTimer();

                            break;
                        }
                    case Callback.StateEnum.StateException:
                        {
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                this.theCallBackControl.Error = true;
                            });

                            // detach from event handlers - no futher interaction possible
                            DetachEventHandlers(callback);
                            StopCallTimer();

                            // show the endcause and the fact that the A or b side has hung up 
                            String EndDescription = Code.Misc.CallBackCallStateToReadableString(callback);
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                this.theCallBackControl.Error = true;
                                this.theCallBackControl.Status = EndDescription;
                                // Played inside the dispatched block so the sound starts together
                                // with the final status text.
                                PlayDisconnect();
                            });
                            break;
                        }
                    case Callback.StateEnum.StateInitial:
                        {
                            // do nothing
                            break;
                        }
                    case Callback.StateEnum.StateEnd:
                        {
                            // do nothing
                            break;
                        }
                }
            }
        }

        private void cbCall_ChargeInfo(object sender, Vsn.Vccb.Session.Call.CallbackChargeInfoEventArgs e)
        {
            // The whole handler runs on the UI dispatcher and takes the shared lock there, because
            // it writes both charge fields of the control.
            UIDispatcher.ExecuteAsync(() =>
            {
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        // Each side gets four lines: the tariff, "per min.", a blank line, then
                        // the setup charge followed by "connection fee". Both amounts are
                        // formatted with the account's currency symbol.
                        this.theCallBackControl.ChargeInfoASide = String.Format("{0}\nper min.\n\n{1}\nconnection fee",
                                                                                vccb.account.CurrencyToString(vccb.account.CurrencySymbol, e.ASide.Tariff, 4),
                                                                                vccb.account.CurrencyToString(vccb.account.CurrencySymbol, e.ASide.SetupCharge, 4));
                        this.theCallBackControl.ChargeInfoBSide = String.Format("{0}\nper min.\n\n{1}\nconnection fee",
                                                                                vccb.account.CurrencyToString(vccb.account.CurrencySymbol, e.BSide.Tariff, 4),
                                                                                vccb.account.CurrencyToString(vccb.account.CurrencySymbol, e.BSide.SetupCharge, 4));
                    }
                }
            });
        }

        private void StartCallTimer()
        {
            using (CLogTrace.FunctionEntry())
            {
                // The client reference "CallBackTimer" is the string that ITimers.Expired switches
                // on. The handle comes back through ref into _CallTimerSystemReference for
                // StopCallTimer to cancel.
                vsn.ng.timersv2.Start(500, true, this, "CallBackTimer", ref _CallTimerSystemReference);
            }
        }

        private void StopCallTimer()
        {
            using (CLogTrace.FunctionEntry())
            {
                if (_CallTimerSystemReference != null)
                {
                    // After cancelling, the handle is cleared so that a second stop, for example
                    // SaveState after a back button press, does nothing.
                    vsn.ng.timersv2.Cancel(_CallTimerSystemReference);
                    _CallTimerSystemReference = null;
                }
            }
        }

        #region usercontrols can implement this interface

        void ITimers.Expired(object SystemReference, object ClientReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                // Only the "CallBackTimer" reference is acted on; any other client reference
                // string falls through the switch with no effect.
                String ClientReferenceString = ClientReference.ToString();

                switch (ClientReferenceString)
                {
                    case "CallBackTimer":
                        {
                            // The update is marshalled to the UI dispatcher and takes the shared
                            // lock, because it touches the control and the static _theActiveCall.
                            UIDispatcher.ExecuteAsync(() =>
                            {
                                lock (vsn.ng.synchronization)
                                {
                                    using (CLogTrace.FunctionEntry())
                                    {
                                        UpdateCallTime();
                                    }
                                }
                            });

                            break;
                        }
                }
            }
        }

        #endregion

        #region only for internal use

        /// <summary>
        /// Replaces the Status text with "time: " followed by the call's ConnectDuration. Each tick
        /// therefore overwrites any setup message while the timer runs.
        /// </summary>
        public void UpdateCallTime()
        {
            using (CLogTrace.FunctionEntry())
            {
                if (_theActiveCall != null)
                {
                    this.theCallBackControl.Status = string.Format("time: {0}", _theActiveCall.ConnectDuration);
                }
            }
        }

        private async void MessageBoxRT(String Title, String Content)
        {
            // XamlRoot ties the dialog to this page's window. A ContentDialog without it cannot be
            // shown.
            ContentDialogResult result = await new ContentDialog { Title = Title, Content = Content, XamlRoot = this.XamlRoot }.ShowAsync();
        }

        private void theCallBackControl_EndCallEvent(object sender, EventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // A live call is only asked to end, and the page stays open. The resulting
                    // StateException event then shows the end cause. A missing or already failed
                    // call closes the page directly.
                    if ((_theActiveCall != null) && (_theActiveCall.CurrentState != Callback.StateEnum.StateException))
                    {
                        _theActiveCall.End();
                    }
                    else
                    {
                        // close the page immediately - the popup control will take control and deal with the hanging up stuff
                        CloseThisPageWhenNoCallsActive();
                    }
                }
            }
        }

        private void backButton_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // The click is ignored while this page holds a call and ActiveCalls still
                    // reports a VoIP or callback call. The page closes only when it holds no call
                    // or when no call is running anywhere.
                    if ((_theActiveCall == null) || ((ActiveCalls.Instance.ActiveVoipCall == null) && (ActiveCalls.Instance.ActiveCallBackCall == null)))
                    {
                        // there is no active call - we can close this page immediately
                        if (this.Frame != null)
                        {
                            // GoBack runs only while this page is the frame's current page, so a
                            // late click cannot pop some other page.
                            if (this.Frame.CurrentSourcePageType == typeof(ActiveCallBackPage))
                            {
                                if (_theActiveCall != null)
                                {
                                    // Handlers and timer are released before navigating, so no
                                    // event or tick reaches this page after it is gone.
                                    DetachEventHandlers(_theActiveCall);
                                }
                                StopCallTimer();
                                this.Frame.GoBack();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handles the mouse back button (XButton1) to leave this page.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            // Unlike backButton_Click, the mouse back button leaves the page without checking for
            // running calls.
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    // Get info about the pointer input
                    PointerPoint ptrPt = e.GetCurrentPoint(null);
                    // Check for back button (e.g. mouse button 4) is pressed
                    if (ptrPt.Properties.IsXButton1Pressed)
                    {
                        // Set Handled to true to prevent frame navigation
                        e.Handled = true;

                        if (this.Frame != null)
                        {
                            if (this.Frame.CurrentSourcePageType == typeof(ActiveCallBackPage))
                            {
                                if (_theActiveCall != null)
                                {
                                    DetachEventHandlers(_theActiveCall);
                                }
                                StopCallTimer();
                                this.Frame.GoBack();
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Uses the same condition as backButton_Click. It takes no lock itself, and
        /// theCallBackControl_EndCallEvent calls it while already holding vsn.ng.synchronization.
        /// </summary>
        public void CloseThisPageWhenNoCallsActive()
        {
            using (CLogTrace.FunctionEntry())
            {
                if ((_theActiveCall == null) || ((ActiveCalls.Instance.ActiveVoipCall == null) && (ActiveCalls.Instance.ActiveCallBackCall == null)))
                {
                    if (this.Frame != null)
                    {
                        if (this.Frame.CurrentSourcePageType == typeof(ActiveCallBackPage))
                        {
                            // Only the timer is stopped here. Handlers are not detached in this
                            // method; SaveState does that when the page is left.
                            StopCallTimer();
                            // go back to where we were
                            this.Frame.GoBack();
                        }
                    }
                }
            }
        }

        #endregion

    }
}
