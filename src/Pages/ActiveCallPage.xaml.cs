/*
 * Shows and controls one VoIP call on a page. When the page loads, it either takes an existing
 * call from the navigation parameter or starts a new one from a contact and destination, then
 * follows the call through its state, charge and quality events. UI updates from event handlers go
 * through UIDispatcher.ExecuteAsync, and many entry points take the shared vsn.ng.synchronization
 * lock. While the call is connected, a timer fires into ITimers.Expired and refreshes the duration
 * shown in ActiveCallControl. On leaving, a call that is still running is handed to the popup
 * control; on arriving, the popup is closed, and navigating back detaches the call handlers and
 * stops the timer.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Navigation;
using Microsoft.UI.Xaml.Input;
using System;
using System.Collections.Generic;
using WelbeTix.Code;
using WelbeTix.Controls;

using Vsn.Vccb;
using Vsn.Vccb.Session.Call;
using WelbeTix.Code.AudioHardware;

// The Blank Page item template is documented at https://go.microsoft.com/fwlink/?LinkId=402352&clcid=0x409

namespace WelbeTix.Pages
{
    public sealed partial class ActiveCallPage : Common.LayoutAwarePageNoGoBack, Vsn.Ng.TimersV2.ITimers
    {
        /// <summary>
        /// Set in LoadState from the navigation argument and read in pageRoot_Loaded, which either
        /// takes its Call or starts a call from its Contact and Destination.
        /// </summary>
        NavigationParameter _NavigationParameter;
        /// <summary>
        /// The call this page shows and controls; it stays null when starting a call fails or when
        /// the page holds no call.
        /// </summary>
        Vsn.Vccb.Session.Call.Voip _theActiveCall;

        public ActiveCallPage()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Restores page state on navigation: it keeps the parameter, adopts its call only if this
        /// instance has none yet, hides the popup and shows the current media quality straight away
        /// rather than waiting for the next QualityChanged event.
        /// </summary>
        protected override void LoadState(Object navigationParameter, Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                _NavigationParameter = navigationParameter as NavigationParameter;

                // An instance that already holds a call keeps it, so a later navigation to the
                // same instance does not swap in a different call.
                if (_theActiveCall == null)
                {
                    _theActiveCall = _NavigationParameter.Call;
                }
                // new call activities will open new pages, so always hide the current call control. 
                ActiveCallPopupControl.Instance.Close();
                ActiveCallControl.TheActiveCallControl.Quality = ExtensionInterfaceImplementor.Instance.CurrentQuality;
            } }
        }

        /// <summary>
        /// Runs when the page is left: a call that has not ended moves to the popup control, so it
        /// stays visible and reachable from other pages.
        /// </summary>
        protected override void SaveState(Dictionary<String, Object> pageState)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                // An ended call is not shown again; a null call falls through to the next branch,
                // which looks for any call that is still running.
                if (_theActiveCall != null && _theActiveCall.CurrentState != Vsn.Vccb.Session.Call.Voip.StateEnum.Ended)
                {
                    ActiveCallPopupControl.Instance.Show(_theActiveCall);
                }
                else if (_theActiveCall == null && (ActiveCalls.Instance.ActiveVoipCall ?? (object)ActiveCalls.Instance.ActiveCallBackCall) is object runningCall)
                {
                    // this page holds no call of its own: the call that is still running goes back to the popup
                    ActiveCallPopupControl.Instance.Show(runningCall);
                }
            } }            
        }

        /// <summary>
        /// Binds the page to its call once the page is loaded, clearing any earlier error display
        /// first so a reused page does not keep a stale error.
        /// </summary>
        private void pageRoot_Loaded(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                ActiveCallControl.TheActiveCallControl.Error = false; // always reset error

                // A call in the parameter means the page is showing an existing call; otherwise
                // the page must start a new one from the contact and destination.
                if (_NavigationParameter.Call != null)
                {
                    _theActiveCall = _NavigationParameter.Call;
                    AttachEventHandlers(_theActiveCall);

                    // The existing call may already be in any state, so the display is brought up
                    // to date here instead of waiting for the next StateChanged event.
                    switch (_theActiveCall.CurrentState)
                    {
                        case Vsn.Vccb.Session.Call.Voip.StateEnum.Idle:
                            // Don't update UI, leave it as it was.
                            break;

                        // A call that is already connected needs only the duration timer; the
                        // status text is then written by UpdateCallTime.
                        case Vsn.Vccb.Session.Call.Voip.StateEnum.Connected:
                            StartCallTimer();
                            break;

                        // For a call that ended before the page loaded, the handlers just attached
                        // are removed again, so no further events reach this page.
                        case Vsn.Vccb.Session.Call.Voip.StateEnum.Ended:
                            PlayDisconnect();
                            DetachEventHandlers(_theActiveCall);
                            ActiveCallControl.TheActiveCallControl.Error = true;
                            ActiveCallControl.TheActiveCallControl.Status = Misc.CallStateToReadableString(_theActiveCall);
                            break;

                        // Dialing, Ringing and any other state show their readable text, the same
                        // text call_StateChanged would set.
                        default:
                            ActiveCallControl.TheActiveCallControl.Status = Misc.CallStateToReadableString(_theActiveCall);
                            break;
                    }
                }
                else
                {
                    // A null result means the call could not be started; that case is shown as an
                    // error below.
                    _theActiveCall = WelbeTix.Code.ActiveCalls.Instance.StartVoipCall(_NavigationParameter.Contact, _NavigationParameter.Destination);
                    if (_theActiveCall != null)
                    {
                        _NavigationParameter.Call = _theActiveCall; // going forward to this page shows this call again
                        var contact = (_theActiveCall.ClientReference as Contact);
                        // If the call's ClientReference is not a Contact, contact?.Name gives null
                        // and the caption reads just "Calling ".
                        tbCaption.Text = "Calling " + contact?.Name;
                        // The dialled number is shown as the other party until the call reports a
                        // state.
                        ActiveCallControl.TheActiveCallControl.OtherPartyName = _theActiveCall.Number;
                        ActiveCallControl.TheActiveCallControl.Status = "Setting up call";
                        AttachEventHandlers(_theActiveCall);

                        // the device control loaded before this page: apply the stored devices to the call just started
                        ActiveCallControl_RenderDeviceChanged(this, EventArgs.Empty);
                        ActiveCallControl_CaptureDeviceChanged(this, EventArgs.Empty);
                    }
                    else
                    {
                        // No handlers are attached in this case, so this error text stays until
                        // the page is left.
                        ActiveCallControl.TheActiveCallControl.Error = true;
                        ActiveCallControl.TheActiveCallControl.Status = "Unable to start call";
                    }
                }
            } }
        }

        void EndCall()
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                StopCallTimer();
            }
        }

        /// <summary>
        /// Plays the disconnect sound; a COMException from the media player is logged with its
        /// HRESULT as eight hex digits and swallowed, so a failed sound never interrupts the
        /// end-of-call handling that calls it.
        /// </summary>
        void PlayDisconnect()
        {
            try
            {
                DisconnectSound.MediaPlayer.Play();
            }
            catch (System.Runtime.InteropServices.COMException ex)
            {
                vsn.ng.logtrace.Trace("PlayDisconnect COMException: 0x{0:X8}", ex.HResult);
            }
        } 

        /// <summary>
        /// Subscribes to the call's state and charge events and to the global quality event; pair
        /// every call with DetachEventHandlers, or the page keeps receiving events after it is
        /// left.
        /// </summary>
        void AttachEventHandlers(Vsn.Vccb.Session.Call.Voip call)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (call != null)
                {
                    call.StateChanged += call_StateChanged;
                    call.CCChargeInfo += call_CCChargeInfo;
                }
                // The quality subscription does not depend on the call, so it is made even when
                // call is null.
                ExtensionInterfaceImplementor.Instance.QualityChanged += new ExtensionInterfaceImplementor.QualityEventHandler(media_QualityChanged);
            }
        }

        /// <summary>
        /// Reverses AttachEventHandlers for the same call; removing a handler that was never added
        /// has no effect in C#, so calling this twice is harmless.
        /// </summary>
        void DetachEventHandlers(Vsn.Vccb.Session.Call.Voip call)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (call != null)
                {
                    call.StateChanged -= call_StateChanged;
                    call.CCChargeInfo -= call_CCChargeInfo;
                }
                ExtensionInterfaceImplementor.Instance.QualityChanged -= media_QualityChanged;
            }
        }

        /// <summary>
        /// Reacts to call state changes; UI properties are only set inside
        /// UIDispatcher.ExecuteAsync, while timer and handler bookkeeping happen directly in the
        /// handler.
        /// </summary>
        void call_StateChanged(object sender, Vsn.Vccb.Session.Call.VoipCallStateChangedEventArgs e)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                var call = sender as Vsn.Vccb.Session.Call.Voip;
                // The readable text is captured before the switch, so each queued UI update shows
                // the state as it was when the event arrived, not when the dispatcher runs.
                var sCallState = WelbeTix.Code.Misc.CallStateToReadableString(call);
                switch (call.CurrentState)
                {
                    case Vsn.Vccb.Session.Call.Voip.StateEnum.Dialing:
                        UIDispatcher.ExecuteAsync(() =>
                        {                           
                            ActiveCallControl.TheActiveCallControl.Status = sCallState;                         
                        });
                        break;
                    case Vsn.Vccb.Session.Call.Voip.StateEnum.Ringing:
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            ActiveCallControl.TheActiveCallControl.Status = sCallState;
                        });
                        break;

                    // The connected state starts the duration timer; from then on, UpdateCallTime
                    // overwrites this status text with the running duration.
                    case Vsn.Vccb.Session.Call.Voip.StateEnum.Connected:
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            ActiveCallControl.TheActiveCallControl.Status = sCallState;
                        });
                        StartCallTimer();
                        break;

                    // Ending detaches the handlers first so no further events arrive, stops the
                    // timer so the duration text stops overwriting the status, and then shows the
                    // end reason and plays the disconnect sound on the UI thread.
                    case Vsn.Vccb.Session.Call.Voip.StateEnum.Ended:
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            ActiveCallControl.TheActiveCallControl.Error = true;
                        });
                        DetachEventHandlers(call);
                        StopCallTimer();
                        var EndDescription = Misc.CallStateToReadableString(call);
                        UIDispatcher.ExecuteAsync(() =>
                        {
                            ActiveCallControl.TheActiveCallControl.Error = true;
                            ActiveCallControl.TheActiveCallControl.Status = EndDescription;
                            PlayDisconnect();
                        });
                        break;

                    // Other states leave the display unchanged.
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Shows the tariff from charge info as two lines, the per-minute price and the connection
        /// fee, both formatted with the event's currency symbol.
        /// </summary>
        void call_CCChargeInfo(object sender, Vsn.Vccb.Session.Call.VoipCallChargeInfoEventArgs e)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                UIDispatcher.ExecuteAsync(() =>
                { lock (vsn.ng.synchronization)
                    ActiveCallControl.TheActiveCallControl.Tariff = String.Format("{0} per min.\n{1} connection fee", Vsn.Vccb.vccb.account.CurrencyToString(e.CurrencySymbol, e.Tariff, 4), Vsn.Vccb.vccb.account.CurrencyToString(e.CurrencySymbol, e.SetupCharge, 4));
                });
            }
        }

        /// <summary>
        /// Copies the current media quality into the control on the UI thread; the event arguments
        /// are not used, and the value is read again from the singleton.
        /// </summary>
        void media_QualityChanged(object sender, EventArgs e)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                UIDispatcher.ExecuteAsync(() =>
                { lock (vsn.ng.synchronization)
                    ActiveCallControl.TheActiveCallControl.Quality = ExtensionInterfaceImplementor.Instance.CurrentQuality;
                });
            }
        }

        /// <summary>
        /// Handle returned by the timer service through the ref argument; null means no call timer
        /// is running, and StopCallTimer relies on that.
        /// </summary>
        object _CallTimerSystemReference = null;
        void StartCallTimer()
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {                
                // The "CallTimer" client reference is the key that ITimers.Expired switches on to
                // recognise this timer.
                vsn.ng.timersv2.Start(500, true, this, "CallTimer", ref _CallTimerSystemReference);
            }
        }

        void StopCallTimer()
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                // Cancels only a timer that was started and then clears the handle, so stopping
                // twice or before any start does nothing.
                if (_CallTimerSystemReference != null)
                {
                    vsn.ng.timersv2.Cancel(_CallTimerSystemReference);
                    _CallTimerSystemReference = null;
                }
            }
        }

        /// <summary>
        /// Timer service callback; it carries the client reference given to Start, and only
        /// "CallTimer" is handled, so other references are ignored.
        /// </summary>
        void Vsn.Ng.TimersV2.ITimers.Expired(object SystemReference, object ClientReference)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                switch (ClientReference.ToString())
                {
                    case "CallTimer":
                        // The update is queued to the UI thread and runs under the shared lock
                        // there, because UpdateCallTime reads _theActiveCall.
                        UIDispatcher.ExecuteAsync(() => { lock (vsn.ng.synchronization)
                            {
                                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
                                {
                                    UpdateCallTime();
                                }
                            }
                        });
                        break;
                }
            }
        }
        
        /// <summary>
        /// Shows the connected duration as "Connected: " followed by the call's ConnectDuration
        /// string; the duration is read now and written on the UI thread, and nothing happens while
        /// the page has no call.
        /// </summary>
        public void UpdateCallTime()
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (_theActiveCall != null)
                {
                    string DurationString = _theActiveCall.ConnectDuration;
                    UIDispatcher.ExecuteAsync(() =>
                    {
                        ActiveCallControl.TheActiveCallControl.Status = "Connected: " + DurationString;
                    });
                }
            }
        }

        // use for debugging, Because  we cannot invoke other page
        async private void MessageBoxRT(string Title,string Content)
        {
            var dialog = new ContentDialog() { Title = Title};
            dialog.Content = Content;
            // A ContentDialog needs the XamlRoot of a loaded element before ShowAsync can show it,
            // so this is only usable after the page is loaded.
            dialog.XamlRoot = this.XamlRoot;  
            var result = await dialog.ShowAsync();
        }

        /// <summary>
        /// The end button does two jobs: while the call is still running it ends the call with a
        /// normal cause and the page stays open; once the call has ended, or if there is none,
        /// pressing it closes the page.
        /// </summary>
        void ActiveCallFunctionsControl_EndCallEvent(object sender, EventArgs e)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (_theActiveCall != null && _theActiveCall.CurrentState != Vsn.Vccb.Session.Call.Voip.StateEnum.Ended)
                {
                    _theActiveCall.End(Voip.EndCauseEnum.Normal);
                }
                else
                {
                    CloseThisPageWhenNoCallsActive();
                }
            }  }
        }

        /// <summary>
        /// Going back is allowed only when this page holds no call or no VoIP or callback call is
        /// active anywhere, so a running call cannot be left through the back button.
        /// </summary>
        void backButton_Click(object sender, RoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
                {
                    if(_theActiveCall == null || (ActiveCalls.Instance.ActiveVoipCall == null && ActiveCalls.Instance.ActiveCallBackCall == null))
                    {
                        // The frame check makes sure GoBack only runs while this page is the one
                        // shown, so a late click cannot navigate away from another page.
                        if (this.Frame != null && this.Frame.CurrentSourcePageType == typeof(ActiveCallPage))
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
        /// <summary>
        /// The mouse back button (XButton1) goes back without the active-call check made in
        /// backButton_Click; it marks the event handled so the press is not handled again further
        /// up.
        /// </summary>
        void pageRoot_PointerPressed(object sender, PointerRoutedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
                {
                    // mouse extra key pressed
                    var pointer = e.GetCurrentPoint(null);
                    if (pointer.Properties.IsXButton1Pressed)
                    {
                        e.Handled = true;

                        if (this.Frame != null && this.Frame.CurrentSourcePageType == typeof(ActiveCallPage))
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

        #region "DTMF"
        /// <summary>
        /// Sends the pressed key as a DTMF tone, but only while the call is connected; in every
        /// other state the key press is ignored.
        /// </summary>
        private void KeyPadControl_KeyClick(Object sender, String key)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (_theActiveCall != null && _theActiveCall.CurrentState == Vsn.Vccb.Session.Call.Voip.StateEnum.Connected)
                {
                    _theActiveCall.Dtmf(key, false);
                }
            } }
        }

        private void KeyPadControl_KeyHold(Object sender, String key)
        {
        }
        #endregion

        /// <summary>
        /// Goes back under the same conditions as backButton_Click; it stops the timer before
        /// leaving, and the handlers are not detached here.
        /// </summary>
        public void CloseThisPageWhenNoCallsActive()
        {
            if (_theActiveCall == null || (ActiveCalls.Instance.ActiveVoipCall == null && ActiveCalls.Instance.ActiveCallBackCall == null))
            {
                if (this.Frame != null && this.Frame.CurrentSourcePageType == typeof(ActiveCallPage))
                {
                    StopCallTimer();
                    this.Frame.GoBack();
                }
            }
        }   

        /// <summary>
        /// Writes the requested mute state to the audio extension and reads it back into the event
        /// arguments, so the sender sees the state actually applied, not just the one asked for.
        /// </summary>
        void ActiveCallFunctionsControl_MuteEvent(object sender, ActiveCallFunctionsControl.MuteEventArgs e)
        {
            lock (vsn.ng.synchronization)
            { using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                vccb.extensions.audio.Mute = e.Muted;
                e.Muted = vccb.extensions.audio.Mute;                               
            } }
        }

        /// <summary>
        /// Also called directly from pageRoot_Loaded after a call is started.
        /// </summary>
        void ActiveCallControl_RenderDeviceChanged(object sender, EventArgs e)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (_theActiveCall != null)
                {
                    // The device stored in Settings is preferred; a switch is made only if an id
                    // is stored and the call is not already using it.
                    if (!string.IsNullOrEmpty(Settings.RenderDeviceId) && Settings.RenderDeviceId != _theActiveCall.RenderDeviceId)
                    {
                        _theActiveCall.ChangeRenderDevice(Settings.RenderDeviceId);
                        // This loop only logs the name of the chosen device; the switch has
                        // already been made above.
                        foreach (var device in AudioDeviceManager.Instance.RenderDevices)
                        { 
                            if (device.Id == Settings.RenderDeviceId)
                            {
                                vsn.ng.logtrace.Trace(string.Format("RenderID found in settings switching to: {0} ID: {1}", device.Name, device.Id));
                            }
                        }
                    }
                    else
                    {
                        // Otherwise the system default render device is used, if there is one and
                        // the call is not already on it; for example, with no stored id, a default
                        // id "B" and the call on "A", the call switches to "B".
                        var DefaultWinRTRenderId = AudioDeviceManager.Instance.GetDefaultRenderDeviceId();                                              
                        if(!string.IsNullOrEmpty(DefaultWinRTRenderId) && DefaultWinRTRenderId != _theActiveCall.RenderDeviceId)
                        {
                            _theActiveCall.ChangeRenderDevice(DefaultWinRTRenderId);
                            foreach (var device in AudioDeviceManager.Instance.RenderDevices)
                            {
                                if (device.Id == DefaultWinRTRenderId)
                                {
                                    vsn.ng.logtrace.Trace(string.Format("RenderID not found in settings switching to default comm: {0} ID: {1}", device.Name, device.Id));
                                }
                            }
                           
                        }
                        else
                        {
                            vsn.ng.logtrace.Trace(string.Format("RenderID not found in settings, do nothing"));
                        }                         
                    }
                }
                else
                {
                    vsn.ng.logtrace.Trace(string.Format("Active call is null, skip change render device"));
                }  
            }            
        }

        /// <summary>
        /// Same steps as ActiveCallControl_RenderDeviceChanged, for the microphone: the stored
        /// capture id is preferred, then the system default, and a switch happens only when the id
        /// differs from the call's current one.
        /// </summary>
        void ActiveCallControl_CaptureDeviceChanged(object sender, EventArgs e)
        {
            using (Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(0))
            {
                if (_theActiveCall != null)
                {
                    if (!string.IsNullOrEmpty(Settings.CaptureDeviceId) && Settings.CaptureDeviceId != _theActiveCall.CaptureDeviceId)
                    {
                        _theActiveCall.ChangeCaptureDevice(Settings.CaptureDeviceId);
                        foreach (var device in AudioDeviceManager.Instance.CaptureDevices)
                        {
                            if (device.Id == Settings.CaptureDeviceId)
                            {
                                vsn.ng.logtrace.Trace(string.Format("CaptureID found in settings switching: {0} ID: {1}", device.Name, device.Id));
                            }
                        }
                    }
                    else
                    {
                        var DefaultWinRTCaptureId = AudioDeviceManager.Instance.GetDefaultCaptureDeviceId();
                        if (!string.IsNullOrEmpty(DefaultWinRTCaptureId) && DefaultWinRTCaptureId != _theActiveCall.CaptureDeviceId)
                        {
                            _theActiveCall.ChangeCaptureDevice(DefaultWinRTCaptureId);
                            foreach (var device in AudioDeviceManager.Instance.CaptureDevices)
                            {
                                if (device.Id == DefaultWinRTCaptureId)
                                {
                                    vsn.ng.logtrace.Trace(string.Format("CaptureID not found in settings switching to default comm: {0} ID: {1}", device.Name, device.Id));
                                }
                            }
                           
                        }
                        else
                        {
                            vsn.ng.logtrace.Trace(string.Format("CaptureID not found in settings, do nothing"));
                        }                       
                    }
                }
                else
                {
                    vsn.ng.logtrace.Trace(string.Format("Active call is null, skip change capture device"));
                }
            }
        }

        /// <summary>
        /// Passed to this page on navigation: Call is set for an existing call; when it is null,
        /// Contact and Destination are used to start one, and Call is then filled in so that
        /// returning to the page shows that call.
        /// </summary>
        public class NavigationParameter
        {
            public Contact Contact { get; set; }
            public String Destination { get; set; }
            public Vsn.Vccb.Session.Call.Voip Call { get; set; }
        }
    }
}
