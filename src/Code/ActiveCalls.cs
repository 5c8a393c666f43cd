using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using Vsn.Vccb.Session.Call;

namespace WelbeTix.Code
{
    /// <summary>
    /// Owns the call that is running: one VoIP call or one callback call at a time. The contact is the call's
    /// client reference (the call history storage reads it back). A call is forgotten as soon as it ends; the call
    /// pages close themselves when neither is active.
    /// </summary>
    public class ActiveCalls
    {
        /// <summary>
        /// The single instance. All call state is read and changed under vsn.ng.synchronization,
        /// the same lock App holds.
        /// </summary>
        public static readonly ActiveCalls Instance = new ActiveCalls();

        private Voip _ActiveVoipCall;
        private Callback _ActiveCallBackCall;

        private ActiveCalls()
        {
        }

        /// <summary>The running VoIP call, null when none.</summary>
        public Voip ActiveVoipCall
        {
            get
            {
                lock (vsn.ng.synchronization)
                {
                    return _ActiveVoipCall;
                }
            }
        }

        /// <summary>The running callback call, null when none.</summary>
        public Callback ActiveCallBackCall
        {
            get
            {
                lock (vsn.ng.synchronization)
                {
                    return _ActiveCallBackCall;
                }
            }
        }

        #region Voip

        /// <summary>
        /// Starts a VoIP call to <paramref name="destination"/> with the account's caller id.
        /// </summary>
        /// <returns>The started call; null when another call is active or the call could not be started.</returns>
        public Voip StartVoipCall(Contact contact, string destination)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // Only one call at a time is allowed, across both the VoIP and the callback
                    // kinds.
                    if (_ActiveVoipCall != null || _ActiveCallBackCall != null)
                    {
                        vsn.ng.logtrace.Trace("Voip call to {0} not started: another call is active", destination);
                        return null;
                    }

                    Voip call = new Voip();
                    // The handler is subscribed and the slot taken before Start, so a state change
                    // raised during Start already sees this call.
                    call.StateChanged += VoipCall_StateChanged;
                    _ActiveVoipCall = call;
                    if (!call.Start(destination, contact, vccb.account.CallerId))
                    {
                        vsn.ng.logtrace.Trace("Voip call to {0} could not be started", destination);
                        call.StateChanged -= VoipCall_StateChanged;
                        // The identity check is needed because the handler may already have
                        // cleared the slot during Start; the lock is re-entrant on this thread.
                        if (_ActiveVoipCall == call)
                        {
                            _ActiveVoipCall = null;
                        }
                        return null;
                    }
                    return call;
                }
            }
        }

        private void VoipCall_StateChanged(object sender, VoipCallStateChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    Voip call = sender as Voip;
                    // Only Ended frees the slot; the other states keep the call active.
                    if (call != null && call.CurrentState == Voip.StateEnum.Ended)
                    {
                        call.StateChanged -= VoipCall_StateChanged;
                        if (_ActiveVoipCall == call)
                        {
                            _ActiveVoipCall = null;
                        }
                    }
                }
            }
        }

        #endregion

        #region Callback

        /// <summary>
        /// Starts a callback call: the service calls <paramref name="aNr"/> and connects it to <paramref name="bNr"/>.
        /// </summary>
        /// <returns>The started call; null when another call is active or the call could not be started.</returns>
        public Callback StartCallBackCall(string aNr, string bNr, Contact contact)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    if (_ActiveVoipCall != null || _ActiveCallBackCall != null)
                    {
                        vsn.ng.logtrace.Trace("Callback call {0} - {1} not started: another call is active", aNr, bNr);
                        return null;
                    }

                    Callback call = new Callback();
                    call.StateChanged += CallBackCall_StateChanged;
                    _ActiveCallBackCall = call;
                    if (!call.Start(aNr, bNr, contact))
                    {
                        vsn.ng.logtrace.Trace("Callback call {0} - {1} could not be started", aNr, bNr);
                        call.StateChanged -= CallBackCall_StateChanged;
                        if (_ActiveCallBackCall == call)
                        {
                            _ActiveCallBackCall = null;
                        }
                        return null;
                    }
                    return call;
                }
            }
        }

        private void CallBackCall_StateChanged(object sender, CallbackStateChangedEventArgs e)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    Callback call = sender as Callback;
                    // StateEnd and StateException both count as ended and free the slot.
                    if (call != null && HasEnded(call.CurrentState))
                    {
                        call.StateChanged -= CallBackCall_StateChanged;
                        if (_ActiveCallBackCall == call)
                        {
                            _ActiveCallBackCall = null;
                        }
                    }
                }
            }
        }

        private static bool HasEnded(Callback.StateEnum state)
        {
            return state == Callback.StateEnum.StateEnd ||
                   state == Callback.StateEnum.StateException;
        }

        #endregion

        /// <summary>
        /// Hangs up the running calls (on sign-out and exit) and forgets them at once.
        /// </summary>
        public void EndAllActiveCalls()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    // The calls are taken out and both slots cleared first, and the handlers are
                    // removed before End, so the state changes End raises do not touch the slots
                    // again.
                    Voip voipCall = _ActiveVoipCall;
                    Callback callBackCall = _ActiveCallBackCall;
                    _ActiveVoipCall = null;
                    _ActiveCallBackCall = null;

                    if (voipCall != null)
                    {
                        voipCall.StateChanged -= VoipCall_StateChanged;
                        voipCall.End(Voip.EndCauseEnum.Normal);
                    }
                    if (callBackCall != null)
                    {
                        callBackCall.StateChanged -= CallBackCall_StateChanged;
                        callBackCall.End();
                    }
                }
            }
        }
    }
}
