// Stand-in for the maker's VoIP SDK: the account (sign-in/out and its states and events, balance, caller IDs)
// and the caller-ID record PhoneNrInfo.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net.NetworkInformation;
using Vsn.Enums;
using Vsn.Vccb.Account.Profile;
using Contact = Messages.UserAccountMessage.UserAccountMessage.VoipClientContact;

namespace Vsn.Vccb
{
    public class CAccount
    {
        public class StateChangedEventArgs : EventArgs
        {
            // Two spellings of the signed-in state share one value.
            public enum StateEnum { NULL, NotInitialized, Idle, signingIn, SignedIn, signedIn = SignedIn }

            internal StateChangedEventArgs(StateEnum newState) { NewState = newState; }

            public StateEnum NewState { get; }
        }

        public sealed class Features
        {
            public bool SMS { get; internal set; } = true;
        }

        public delegate void BalanceChangedEventHandler(decimal balance);

        public event EventHandler<StateChangedEventArgs> StateChanged;
        public event EventHandler SignedInEvent;
        public event EventHandler SignedOut;

        /// <summary>While signed in, a handler added is also called at once (from another thread) with the balance.</summary>
        public event BalanceChangedEventHandler BalanceChangedEvt
        {
            add
            {
                lock (global::vsn.ng.synchronization)
                {
                    _BalanceChanged += value;
                    if (IsLoggedOn) Later.Run(() => IsLoggedOn, (0, () => value?.Invoke(_Balance)));
                }
            }
            remove { lock (global::vsn.ng.synchronization) _BalanceChanged -= value; }
        }

        // The account server's caller IDs per user name, kept while the app runs (the user server's requests update them).
        private static readonly Dictionary<string, List<PhoneNrInfo>> _ServerPhoneNrs = new Dictionary<string, List<PhoneNrInfo>>();

        private BalanceChangedEventHandler _BalanceChanged;
        private object _Attempt;
        private decimal _Balance = 10.00m;
        private bool _TwoFactorByPhoneNumber;

        public bool IsLoggedOn { get; private set; }
        public string DisplayName { get; private set; } = "";
        public int WxxProductNr { get; private set; } = 1;
        public string CurrencySymbol { get; private set; } = "€";
        public ECountry eCountry { get; private set; } = ECountry.Netherlands;
        public Features SupportedFeatures { get; } = new Features();
        public string CallerId { get; set; } = "";
        public List<PhoneNrInfo> PhoneNrs { get; } = new List<PhoneNrInfo>();

        /// <summary>Signs in from another thread: signingIn, then signedIn + SignedInEvent, the user's caller IDs,
        /// the account server's contacts and a balance. An empty user name or password hash ends in Idle without
        /// sign-in; so does no network connection, with the connection-error box.</summary>
        public void Logon(string username, string passwordHash)
        {
            lock (global::vsn.ng.synchronization)
            {
                var attempt = new object();
                _Attempt = attempt;
                bool valid = !string.IsNullOrEmpty(username) && !string.IsNullOrEmpty(passwordHash);
                Later.Run(() => _Attempt == attempt,
                    (0, () => SetState(State.AccountStateEnum.Connecting, StateChangedEventArgs.StateEnum.signingIn)),
                    (1000, () =>
                    {
                        _Attempt = null;
                        if (!NetworkInterface.GetIsNetworkAvailable())
                        {
                            SetState(State.AccountStateEnum.Idle, StateChangedEventArgs.StateEnum.Idle);
                            vccb.Visual?.ConnectErrorMessageBox("Connection error", $"Cannot connect to {vccb.connection?.Server}: this computer has no network connection.");
                            return;
                        }
                        if (!valid)
                        {
                            SetState(State.AccountStateEnum.Idle, StateChangedEventArgs.StateEnum.Idle);
                            vccb.Visual?.MessageBox("Sign in failed", "Please enter your user name and password.");
                            return;
                        }
                        IsLoggedOn = true;
                        DisplayName = username;
                        PhoneNrs.Clear();
                        PhoneNrs.AddRange(ServerPhoneNrs(username).ConvertAll(p => new PhoneNrInfo { PhoneNr = p.PhoneNr, Verified = p.Verified, PhoneNrType = p.PhoneNrType }));
                        SetState(State.AccountStateEnum.SignedIn, StateChangedEventArgs.StateEnum.signedIn);
                        vccb.Misc?.UpdateTileLogon();
                        SignedInEvent?.Invoke(this, EventArgs.Empty);
                        SendContacts();
                        Later.Run(() => IsLoggedOn, (1000, () => _BalanceChanged?.Invoke(_Balance)));
                    }));
            }
        }

        public void CancelLogon()
        {
            lock (global::vsn.ng.synchronization)
            {
                if (_Attempt == null) return;
                _Attempt = null;
                Later.Run(() => !IsLoggedOn,
                    (0, () => SetState(State.AccountStateEnum.Idle, StateChangedEventArgs.StateEnum.Idle)));
            }
        }

        public void Logoff()
        {
            lock (global::vsn.ng.synchronization)
            {
                _Attempt = null;
                Later.Run(null,
                    (0, () => vccb.state.AccountState = State.AccountStateEnum.signingOut),
                    (300, () =>
                    {
                        IsLoggedOn = false;
                        PhoneNrs.Clear();
                        SetState(State.AccountStateEnum.Idle, StateChangedEventArgs.StateEnum.Idle);
                        vccb.Contacts?.ClearVoipClientContacts();
                        vccb.Misc?.UpdateTileLogoff();
                        SignedOut?.Invoke(this, EventArgs.Empty);
                    }));
            }
        }

        public string CurrencyToString(string currencySymbol, decimal amount, int decimals)
        {
            string number = amount.ToString("N" + decimals, CultureInfo.CurrentCulture);
            return string.IsNullOrEmpty(currencySymbol) ? number : currencySymbol + " " + number;
        }

        public bool GetTwoFactorCapabilityByPhoneNumber() => _TwoFactorByPhoneNumber;

        public void SetTwoFactorCapabilityByPhoneNumber(bool enabled) { _TwoFactorByPhoneNumber = enabled; }

        /// <summary>A finished call's charge comes off the balance (called under the framework lock).</summary>
        internal void Charge(decimal amount)
        {
            if (amount <= 0) return;
            _Balance -= amount;
            _BalanceChanged?.Invoke(_Balance);
        }

        /// <summary>The account server's caller-ID list of a user name (called under the framework lock).</summary>
        internal static List<PhoneNrInfo> ServerPhoneNrs(string username)
        {
            if (!_ServerPhoneNrs.TryGetValue(username ?? "", out var list)) _ServerPhoneNrs[username ?? ""] = list = new List<PhoneNrInfo>();
            return list;
        }

        private void SetState(State.AccountStateEnum accountState, StateChangedEventArgs.StateEnum newState)
        {
            vccb.state.AccountState = accountState;
            StateChanged?.Invoke(this, new StateChangedEventArgs(newState));
        }

        // The account server's contact list, as the stand-in has it.
        private static void SendContacts()
        {
            IContacts contacts = vccb.Contacts;
            if (contacts == null) return;
            contacts.ClearVoipClientContacts();
            contacts.AddContact(Contact.Create("Test", "Call", "+31000000001"));
            contacts.AddContact(Contact.Create("Customer", "Service", "+31000000002"));
            contacts.LastContactReceived();
        }
    }
}

namespace Vsn.Vccb.Account.Profile
{
    public class PhoneNrInfo
    {
        public enum EPhoneNrType { none, home, office, mobile, voip, fax }

        public string PhoneNr { get; set; }
        public bool Verified { get; set; }
        public EPhoneNrType PhoneNrType { get; set; }

        /// <summary>One number of the account: the same number of the same type.</summary>
        public override bool Equals(object obj) => obj is PhoneNrInfo other && other.PhoneNr == PhoneNr && other.PhoneNrType == PhoneNrType;

        public override int GetHashCode() => (PhoneNr ?? "").GetHashCode() ^ PhoneNrType.GetHashCode();
    }
}
