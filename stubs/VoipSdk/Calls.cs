// Stand-in for the maker's VoIP SDK: VoIP calls and callback (phone-to-phone) calls. A started call walks through
// its states on a pool thread (events come from there, under the framework lock); End() gives the ended state event,
// and then the finished call is handed to the IStorage that vccb.Start received.
using System;

namespace Vsn.Vccb.Session.Call
{
    public class VoipCallStateChangedEventArgs : EventArgs { }

    public class VoipCallChargeInfoEventArgs : EventArgs
    {
        internal VoipCallChargeInfoEventArgs(string currencySymbol, decimal tariff, decimal setupCharge)
        {
            CurrencySymbol = currencySymbol;
            Tariff = tariff;
            SetupCharge = setupCharge;
        }

        public string CurrencySymbol { get; }
        public decimal Tariff { get; }
        public decimal SetupCharge { get; }
    }

    public class CallbackStateChangedEventArgs : EventArgs { }

    public class CallbackChargeInfoEventArgs : EventArgs
    {
        public sealed class Charge
        {
            internal Charge(decimal tariff, decimal setupCharge)
            {
                Tariff = tariff;
                SetupCharge = setupCharge;
            }

            public decimal Tariff { get; }
            public decimal SetupCharge { get; }
        }

        internal CallbackChargeInfoEventArgs(Charge aSide, Charge bSide)
        {
            ASide = aSide;
            BSide = bSide;
        }

        public Charge ASide { get; }
        public Charge BSide { get; }
    }

    /// <summary>Voice quality of the running VoIP call: -1 while unknown (measuring), 0..10 while connected.</summary>
    public sealed class ExtensionInterfaceImplementor
    {
        public delegate void QualityEventHandler(object sender, EventArgs e);

        public static ExtensionInterfaceImplementor Instance { get; } = new ExtensionInterfaceImplementor();

        public int CurrentQuality { get; private set; } = -1;

        public event QualityEventHandler QualityChanged;

        internal void SetQuality(int quality)
        {
            if (quality == CurrentQuality) return;
            CurrentQuality = quality;
            QualityChanged?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>Connect time and charge of a call (per-second charging of a per-minute tariff).</summary>
    internal sealed class CallClock
    {
        private DateTime? _Connected;
        private DateTime? _Ended;

        internal void Connect() { _Connected = DateTime.Now; }
        internal void End() { _Ended = DateTime.Now; }

        internal TimeSpan Connected => _Connected.HasValue ? (_Ended ?? DateTime.Now) - _Connected.Value : TimeSpan.Zero;
        internal bool WasConnected => _Connected.HasValue;

        internal string Text
        {
            get
            {
                TimeSpan t = Connected;
                return $"{(int)t.TotalMinutes:00}:{t.Seconds:00}";
            }
        }

        internal decimal Cost(decimal tariff, decimal setupCharge)
            => WasConnected ? setupCharge + tariff * (decimal)Connected.TotalSeconds / 60m : 0m;

        /// <summary>Charges are counted in 1/10000 of the currency (tariffs have 4 decimals).</summary>
        internal static long Units(decimal amount) => (long)Math.Round(amount * 10000m);
    }

    public class Voip
    {
        // Callers from several SDK versions spell the same state differently: the spellings share one value.
        public enum StateEnum
        {
            Idle,
            Dialing,
            StateCalling = Dialing,
            Ringing,
            StateRinging = Ringing,
            Connected,
            StateConnected = Connected,
            Ended,
            StateEnded = Ended,
            Closed = Ended,
        }

        // The reason the app gives to End() and the end cause it reads back share values where they mean the same.
        public enum EndCauseEnum
        {
            Normal,
            EndCauseCleared = Normal,
            EndCauseOtherPartyCleared,
            EndCauseBusy,
            EndCauseConnectionLost,
            EndCauseHotelAlarm,
            EndCauseBalanceLow,
            EndCauseNumberInvalid,
            CaptureDeviceNotAvailable,
            EndCauseNoMicrophoneDevice = CaptureDeviceNotAvailable,
            RenderDeviceNotAvailable,
            EndCauseNoSpeakerDevice = RenderDeviceNotAvailable,
        }

        private const decimal Tariff = 0.0250m;
        private const decimal SetupCharge = 0.0100m;

        private readonly CallClock _Clock = new CallClock();
        private bool _Started;
        private bool _EndRequested;

        public event EventHandler<VoipCallStateChangedEventArgs> StateChanged;
        public event EventHandler<VoipCallChargeInfoEventArgs> CCChargeInfo;

        public StateEnum CurrentState { get; private set; } = StateEnum.Idle;
        public EndCauseEnum EndCause { get; private set; }
        public object ClientReference { get; private set; }
        public string Number { get; private set; }
        public DateTime CallStart { get; private set; }
        public string ConnectDuration => _Clock.Text;
        public uint TotalDuration { get; private set; }
        public long TotalCharge { get; private set; }
        public string RenderDeviceId { get; private set; } = "";
        public string CaptureDeviceId { get; private set; } = "";

        /// <summary>Calls <paramref name="destination"/>; <paramref name="clientReference"/> comes back as
        /// ClientReference. False when the number holds no digits or the call was started before.</summary>
        public bool Start(string destination, object clientReference, string callerId)
        {
            lock (global::vsn.ng.synchronization)
            {
                if (_Started || Request.Digits(destination).Length == 0) return false;
                _Started = true;
                Number = destination;
                ClientReference = clientReference;
                CallStart = DateTime.Now;
                global::vsn.ng.logtrace.Trace("voip call to {0} from caller id {1}", destination, callerId ?? vccb.account.CallerId);
                Later.Run(() => !_EndRequested,
                    (0, () => SetState(StateEnum.Dialing)),
                    (1500, () => SetState(StateEnum.Ringing)),
                    (2500, () =>
                    {
                        _Clock.Connect();
                        SetState(StateEnum.Connected);
                        CCChargeInfo?.Invoke(this, new VoipCallChargeInfoEventArgs(vccb.account.CurrencySymbol, Tariff, SetupCharge));
                        ExtensionInterfaceImplementor.Instance.SetQuality(10);
                    }));
                return true;
            }
        }

        public void End(EndCauseEnum endCause)
        {
            lock (global::vsn.ng.synchronization)
            {
                if (!_Started || _EndRequested) return;
                _EndRequested = true;
                Later.Run(null, (0, () =>
                {
                    _Clock.End();
                    EndCause = endCause;
                    TotalDuration = (uint)_Clock.Connected.TotalSeconds;
                    decimal cost = _Clock.Cost(Tariff, SetupCharge);
                    TotalCharge = CallClock.Units(cost);
                    ExtensionInterfaceImplementor.Instance.SetQuality(-1);
                    SetState(StateEnum.Ended);
                    vccb.Storage?.Store(this);
                    vccb.account.Charge(cost);
                }));
            }
        }

        public void Dtmf(string key, bool inBand) => global::vsn.ng.logtrace.Trace("dtmf {0}", key);

        public void ChangeRenderDevice(string deviceId) { RenderDeviceId = deviceId ?? ""; }

        public void ChangeCaptureDevice(string deviceId) { CaptureDeviceId = deviceId ?? ""; }

        private void SetState(StateEnum state)
        {
            CurrentState = state;
            StateChanged?.Invoke(this, new VoipCallStateChangedEventArgs());
        }
    }

    public class Callback
    {
        // Callers from several SDK versions spell the same state differently: the spellings share one value.
        // StateEnd (the call has ended) is followed by StateException (the session is closed).
        public enum StateEnum
        {
            StateInitial,
            StateSettingUp,
            StateCallingAMsg,
            StateCallingOriginate = StateCallingAMsg,
            StateRingingOriginate,
            StatePlayAnnAMsg,
            StateConnectA,
            StateConnectedOriginate = StateConnectA,
            StateConnectB,
            StateCallingDestination = StateConnectB,
            StateRingingDestination,
            StatePlayAnnBMsg,
            StateConnected,
            Connected = StateConnected,
            StateConnectedDestination = StateConnected,
            StateEnd,
            StateEnded = StateEnd,
            Disconected = StateEnd,
            StateException,
        }

        public enum EndCauseEnum
        {
            EndCauseCleared,
            EndCauseOtherPartyCleared,
            EndCauseBusy,
            EndCauseConnectionLost,
            EndCauseHotelAlarm,
            EndCauseBackendError,
            EndCauseNoSuchParty,
            EndCauseInsufficientCredit,
            EndCauseNumberInvalid,
        }

        private static readonly CallbackChargeInfoEventArgs.Charge ASideCharge = new CallbackChargeInfoEventArgs.Charge(0.0200m, 0.0100m);
        private static readonly CallbackChargeInfoEventArgs.Charge BSideCharge = new CallbackChargeInfoEventArgs.Charge(0.0300m, 0.0100m);

        private readonly CallClock _Clock = new CallClock();
        private bool _Started;
        private bool _EndRequested;

        public event System.EventHandler<CallbackStateChangedEventArgs> StateChanged;
        public event System.EventHandler<CallbackChargeInfoEventArgs> ChargeInfo;

        public StateEnum CurrentState { get; private set; } = StateEnum.StateInitial;
        public EndCauseEnum EndCause { get; private set; }
        public string ANr { get; private set; }
        public string BNr { get; private set; }
        public object ClientReference { get; private set; }
        public DateTime CallStart { get; private set; }
        public string ConnectDuration => _Clock.Text;
        public uint TotalDuration { get; private set; }
        public long TotalCharge { get; private set; }

        /// <summary>The server calls <paramref name="aNr"/>, then connects it to <paramref name="bNr"/>.</summary>
        public bool Start(string aNr, string bNr, object clientReference)
        {
            lock (global::vsn.ng.synchronization)
            {
                if (_Started || Request.Digits(aNr).Length == 0 || Request.Digits(bNr).Length == 0) return false;
                _Started = true;
                ANr = aNr;
                BNr = bNr;
                ClientReference = clientReference;
                CallStart = DateTime.Now;
                Later.Run(() => !_EndRequested,
                    (0, () => SetState(StateEnum.StateSettingUp)),
                    (800, () => SetState(StateEnum.StateCallingAMsg)),
                    (1000, () => SetState(StateEnum.StateRingingOriginate)),
                    (1500, () => SetState(StateEnum.StatePlayAnnAMsg)),
                    (800, () => SetState(StateEnum.StateConnectB)),
                    (1000, () => SetState(StateEnum.StateRingingDestination)),
                    (1500, () => SetState(StateEnum.StatePlayAnnBMsg)),
                    (1500, () => SetState(StateEnum.StateConnectA)),
                    (1500, () =>
                    {
                        _Clock.Connect();
                        SetState(StateEnum.StateConnected);
                        ChargeInfo?.Invoke(this, new CallbackChargeInfoEventArgs(ASideCharge, BSideCharge));
                    }));
                return true;
            }
        }

        public void End()
        {
            lock (global::vsn.ng.synchronization)
            {
                if (!_Started || _EndRequested) return;
                _EndRequested = true;
                Later.Run(null,
                    (0, () =>
                    {
                        _Clock.End();
                        EndCause = EndCauseEnum.EndCauseCleared;
                        TotalDuration = (uint)_Clock.Connected.TotalSeconds;
                        decimal cost = _Clock.Cost(ASideCharge.Tariff, ASideCharge.SetupCharge) + _Clock.Cost(BSideCharge.Tariff, BSideCharge.SetupCharge);
                        TotalCharge = CallClock.Units(cost);
                        SetState(StateEnum.StateEnd);
                        vccb.Storage?.Store(this);
                        vccb.account.Charge(cost);
                    }),
                    (300, () => SetState(StateEnum.StateException)));
            }
        }

        private void SetState(StateEnum state)
        {
            CurrentState = state;
            StateChanged?.Invoke(this, new CallbackStateChangedEventArgs());
        }
    }

    /// <summary>A call over the ordinary phone network (only stored by the app).</summary>
    public class GeoCall { }
}
