/*
 * Adapts the platform-neutral call-control core to a Windows PC client, with one singleton per
 * interface the core calls back into. Contacts turns received contact records into local contacts
 * and forwards them to the shared ContactList. Misc reports the network type, device details and
 * language from Windows APIs. Storage writes finished Voip and Callback calls to the call-history
 * database. Media is a set of no-op stubs, and Time gives the core millisecond timings from a
 * Stopwatch.
 */
namespace WelbeTix.Vccb.Implementation
{
    using Messages.UserAccountMessage;
    using WelbeTix.Code;
    using System;
    using VoipCommonCodeBase.Extendable;
    using Vsn;
    using Vsn.AudioLib;
    using Vsn.Enums;
    using Vsn.Ng.LogTrace;
    using Vsn.Vccb;
    using Vsn.Vccb.Session.Call;
    using Vsn.Vccb.Session.Messaging;
    using Windows.Networking.Connectivity;
    using Windows.Security.ExchangeActiveSyncProvisioning;
    using Windows.System.UserProfile;

    /// <summary>
    /// Receives contact records pushed by the core and forwards them to the shared ContactList
    /// singleton, so every IContacts call acts on that one list.
    /// </summary>
    internal class Contacts : IContacts
    {
        internal static readonly Contacts Instance = new Contacts();
        private Contacts() { }

        void IContacts.AddContact(UserAccountMessage.VoipClientContact voipclientcontact)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                Contact cont = new WelbeTix.Code.Contact();

                // Builds the display name from the most complete set of names present, in priority
                // order: all three, then first+last, first+middle, middle+last, then any single
                // name, then company, then the first phone number. For example, first "Ann", empty
                // middle and last "Lee" gives "Ann Lee".
                if ((!string.IsNullOrEmpty(voipclientcontact.m_sFirstName)) && (!string.IsNullOrEmpty(voipclientcontact.m_sMiddleName)) && (!string.IsNullOrEmpty(voipclientcontact.m_sLastName)))
                {
                    cont.Name = string.Format("{0} {1} {2}", voipclientcontact.m_sFirstName.Value, voipclientcontact.m_sMiddleName.Value, voipclientcontact.m_sLastName.Value);
                }
                else if ((!string.IsNullOrEmpty(voipclientcontact.m_sFirstName)) && (!string.IsNullOrEmpty(voipclientcontact.m_sLastName)))
                {
                    cont.Name = string.Format("{0} {1}", voipclientcontact.m_sFirstName.Value, voipclientcontact.m_sLastName.Value);
                }
                else if ((!string.IsNullOrEmpty(voipclientcontact.m_sFirstName)) && (!string.IsNullOrEmpty(voipclientcontact.m_sMiddleName)))
                {
                    cont.Name = string.Format("{0} {1}", voipclientcontact.m_sFirstName.Value, voipclientcontact.m_sMiddleName.Value);
                }
                else if ((!string.IsNullOrEmpty(voipclientcontact.m_sMiddleName)) && (!string.IsNullOrEmpty(voipclientcontact.m_sLastName)))
                {
                    cont.Name = string.Format("{0} {1}", voipclientcontact.m_sMiddleName.Value, voipclientcontact.m_sLastName.Value);
                }
                else if (!string.IsNullOrEmpty(voipclientcontact.m_sFirstName))
                {
                    cont.Name = voipclientcontact.m_sFirstName.Value;
                }
                else if (!string.IsNullOrEmpty(voipclientcontact.m_sMiddleName))
                {
                    cont.Name = voipclientcontact.m_sMiddleName.Value;
                }
                else if (!string.IsNullOrEmpty(voipclientcontact.m_sLastName))
                {
                    cont.Name = voipclientcontact.m_sLastName.Value;
                }
                else if (!string.IsNullOrEmpty(voipclientcontact.m_sCompanyName))
                {
                    cont.Name = voipclientcontact.m_sCompanyName.Value;
                }
                else
                {
                    // Reached only when all name and company fields are empty, and assumes the
                    // record carries at least one phone number.
                    cont.Name = voipclientcontact.m_asPhoneNumber[0].Value;
                }

                // Pairs each number with the type at the same index, so the type list must be at
                // least as long as the number list; each type is mapped to the Windows Live phone
                // type before being stored.
                for (var Index = 0; Index < voipclientcontact.m_asPhoneNumber.Count; Index++)
                {
                    cont.ltPhoneNumber.Add(new ContactPhoneNumber(ContactList.Instance.convertVoipClientTypeToWindowsLiveType((int)voipclientcontact.m_aePhoneNrType[Index].Value), voipclientcontact.m_asPhoneNumber[Index].Value));
                }

                // Marked as a Voip contact before being handed over, so the list can tell these
                // apart from other contact kinds.
                cont.eContactType = EContactType.VoipContact;
                ContactList.Instance.AddVoipContact(cont);
            }
        }

        void IContacts.ClearVoipClientContacts()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                ContactList.Instance.RemoveAllVoipClientContacts();
            }
        }

        void IContacts.LastContactReceived()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                ContactList.Instance.SignalLastContactReceived();
            }
        }
    }

    /// <summary>
    /// Audio interfaces satisfied with empty bodies; GetPendingSpeakerBuffers always reports 0, so
    /// a caller waiting for the speaker queue to drain never waits.
    /// </summary>
    internal class Media : IMedia, IPlayout
    {
        internal static readonly Media Instance = new Media();
        private Media() { }

        void IMedia.SamplesToSpeaker(byte[] samples) { }

        void IPlayout.ThreadStopped() { }

        public void StartCapture() { }
        public void StopCapture() { }
        public void PlayAudio() { }
        public void StopAudio() { }
        public int GetPendingSpeakerBuffers() { return 0; }
    }

    internal class Misc : IMisc
    {
        internal static readonly Misc Instance = new Misc();
        private Misc() { }

        ConnectionType.EConnectionType IMisc.GetConnectionType(out string Description)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                Windows.Networking.Connectivity.ConnectionProfile connectionProfile = NetworkInformation.GetInternetConnectionProfile();
                if (connectionProfile != null)
                {
                    // Description is set on both paths because it is an out parameter; it carries
                    // the raw interface type so unexpected values can be diagnosed.
                    vsn.ng.logtrace.TraceFunctionParameter(0, "IanaInterfaceType", connectionProfile.NetworkAdapter.IanaInterfaceType);
                    Description = string.Format("IanaInterfaceType: {0}", connectionProfile.NetworkAdapter.IanaInterfaceType);
                    switch (connectionProfile.NetworkAdapter.IanaInterfaceType)
                    {
                        case 6: // ethernet
                            return ConnectionType.EConnectionType.WiredLan;
                        case 71: // wi-fi
                            return ConnectionType.EConnectionType.Wlan;
                        case 243: // GSM / 3G / 4G
                            return ConnectionType.EConnectionType.Cell;
                        // Any other interface type is reported as NoConnection, even though an
                        // internet profile exists.
                        default:
                            return ConnectionType.EConnectionType.NoConnection;
                    }
                }
                // No internet profile means the device has no active internet connection, so this
                // is reported as NoConnection.
                Description = "GetInternetConnectionProfile returned null";
                return ConnectionType.EConnectionType.NoConnection;
            }
        }

        string IMisc.GetDeviceId()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                // Each device query builds a fresh EasClientDeviceInformation and reads one
                // property from it; no result is cached.
                EasClientDeviceInformation devInfo = new EasClientDeviceInformation();
                // Id is a Guid, so this returns its default hyphenated string form.
                return devInfo.Id.ToString();
            }
        }
        string IMisc.GetDeviceManufacturer()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                EasClientDeviceInformation devInfo = new EasClientDeviceInformation();
                return devInfo.SystemManufacturer;
            }
        }

        string IMisc.GetDeviceModel()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                EasClientDeviceInformation devInfo = new EasClientDeviceInformation();
                return devInfo.SystemProductName;
            }
        }
        string IMisc.GetOsVersion()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                EasClientDeviceInformation devInfo = new EasClientDeviceInformation();
                return devInfo.OperatingSystem;
            }
        }

        void IMisc.UpdateTileLogon()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
            }
        }

        void IMisc.UpdateTileLogoff()
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
            }
        }

        void IMisc.StartPhoneCallTask(string displayname, string number)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {

            }
        }  

        /// <summary>
        /// Fixed value: this implementation always reports the PC platform.
        /// </summary>
        EPlatform IMisc.Platform
        {
            get { return EPlatform.PC; }
        }

        void IMisc.GetLanguages(out Language.ELanguageType LanguageType, out string AppLanguage, out string DeviceLanguage)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                // Only the device language is read from Windows; the language type and app
                // language are returned as Unknown and an empty string.
                LanguageType = Language.ELanguageType.Unknown;
                AppLanguage = "";
                //GlobalizationPreferences.Languages[0] may return something like "en-GB" or "en-US" based on the device language selection. We only need the first two letters: "en" 
                DeviceLanguage = GlobalizationPreferences.Languages[0].Substring(0, 2);
            }
        }
    }

    internal class Storage : IStorage
    {
        /// <summary>
        /// Process-wide settings held in public static fields with their starting defaults, so
        /// every user of Storage sees and changes the same values.
        /// </summary>
        public static string _lastStartedVersion = "";
        public static Boolean _traceEnabled = true;
        public static Boolean _networkTrace = true;
        public static string _networkTraceAddress = "";
        public static Int32 _networkTracePort = 0;
        public static string _username = "";
        public static string _passwordHash = "";
        public static Boolean _PlayoutSchedulerEnabled = true;
        public static Boolean _scheduling = false;
        public static Boolean _echoCancellerEnabled = false;


        internal static readonly Storage Instance = new Storage();
        private Storage() { }

        /// <summary>
        /// Records a finished Voip call in call history as ECallType.Mobile with "0" as the last
        /// field, whereas Callback calls store their A-number there.
        /// </summary>
        void IStorage.Store(Vsn.Vccb.Session.Call.Voip call)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                String name = call.Number;
                Contact cont = null;

                if (call.ClientReference != null)
                {
                    Type type = call.ClientReference.GetType();
                    // An exact type match, so only a plain Contact reference supplies the name and
                    // contact type; a subclass or other object falls back to the number.
                    if (type == typeof(Contact))
                    {
                        cont = call.ClientReference as Contact;
                        name = cont.Name;
                    }
                }

                if (cont == null)
                {
                    // Without a contact the number is written as both number and name, with
                    // contact type Unknown; the out result of the insert is discarded.
                    Dbs.History.Call.Insert.Start(null, out _, call.CallStart, call.Number, call.Number, Convert.ToInt16(EContactType.Unknown), Convert.ToInt32(ECallType.Mobile), Convert.ToInt32(call.EndCause), call.TotalDuration, call.TotalCharge, "0");
                }
                else
                {
                    Dbs.History.Call.Insert.Start(null, out _, call.CallStart, call.Number, cont.Name, Convert.ToInt16(cont.eContactType), Convert.ToInt32(ECallType.Mobile), Convert.ToInt32(call.EndCause), call.TotalDuration, call.TotalCharge, "0");
                }
            }
        }


        /// <summary>
        /// Same flow as the Voip overload, keyed on the B-number and stored as ECallType.Callback,
        /// with the A-number in the last field.
        /// </summary>
        void IStorage.Store(Vsn.Vccb.Session.Call.Callback call)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                String name = call.BNr;
                Contact cont = null;

                if (call.ClientReference != null)
                {
                    Type type = call.ClientReference.GetType();
                    if (type == typeof(Contact))
                    {
                        cont = call.ClientReference as Contact;
                        name = cont.Name;
                    }
                }

                if (cont == null)
                {
                    Dbs.History.Call.Insert.Start(null, out _, call.CallStart, call.BNr, call.BNr, Convert.ToInt16(EContactType.Unknown), Convert.ToInt32(ECallType.Callback), Convert.ToInt32(call.EndCause), call.TotalDuration, call.TotalCharge, call.ANr);
                }
                else
                {
                    Dbs.History.Call.Insert.Start(null, out _, call.CallStart, call.BNr, cont.Name, Convert.ToInt16(cont.eContactType), Convert.ToInt32(ECallType.Callback), Convert.ToInt32(call.EndCause), call.TotalDuration, call.TotalCharge, call.ANr);
                }
            }
        }


        /// <summary>
        /// GeoCall and Sms stores only trace a message; nothing is written to the database, and
        /// Update has an empty body.
        /// </summary>
        void IStorage.Store(Vsn.Vccb.Session.Call.GeoCall call)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.Trace("Call history storage not yet implemented");
            }
        }

        void IStorage.Store(Vsn.Vccb.Session.Messaging.Sms sms)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.Trace("Nothing will be done here. Sms store into database will be handled in Compose SMS Control");
            }
        }

        void IStorage.Update(uint smsid, int status)
        {
            using (var fTrace = CLogTrace.FunctionEntry(0))
            {
            }
        }
    }

    /// <summary>
    /// Millisecond clock for the core; the private constructor registers this instance with the
    /// core's Time singleton, which happens when Time.Instance is first touched.
    /// </summary>
    internal class Time : ITime
    {
        internal static readonly Time Instance = new Time();
        private Time()
        {
            Vsn.Vccb.Time.Instance.Init(this);
        }

        /// <summary>
        /// Stopwatch reading at the previous GetMilliSecondsSinceLastCall; starts at 0, so the
        /// first call returns the time since the stopwatch started.
        /// </summary>
        private double _LastElapsedMilliseconds;
        private System.Diagnostics.Stopwatch _StopWatch = new System.Diagnostics.Stopwatch();

        /// <summary>
        /// Returns the gap since the previous call and moves the mark forward, so the value is
        /// shared by all callers. For example, a mark of 1000.0 and a reading of 1500.4 returns 500
        /// and sets the mark to 1500.4.
        /// </summary>
        int ITime.GetMilliSecondsSinceLastCall()
        {
            double actualElapsedMilliseconds = _StopWatch.Elapsed.TotalMilliseconds;
            double ElapsedDiff = actualElapsedMilliseconds - _LastElapsedMilliseconds;
            _LastElapsedMilliseconds = actualElapsedMilliseconds;
            // Convert.ToInt32 rounds to the nearest integer (ties to even) and throws
            // OverflowException if the value is outside the int range.
            return Convert.ToInt32(ElapsedDiff);
        }

        int ITime.GetElapsedMilliSecondsSinceStart()
        {
            // Total since the stopwatch started, rounded the same way; a value above int.MaxValue
            // milliseconds (about 24.8 days) would overflow.
            return Convert.ToInt32(_StopWatch.Elapsed.TotalMilliseconds);
        }

        bool ITime.IsRunning()
        {
            return _StopWatch.IsRunning;
        }
    }
}
