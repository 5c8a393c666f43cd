// Stand-in for the maker's VoIP SDK: the `Vsn.Vccb` entry point (vccb.Start, account, state, connection,
// extensions), the interfaces the app implements for it, and the small `Vsn.*` enum/placeholder namespaces.
#pragma warning disable CS8981 // the maker's lower-case type names (vsn.ng, vccb, logtrace, ...)
using System;
using System.Threading.Tasks;
using Vsn.Enums;
using Vsn.Vccb.Session.Call;

namespace Vsn
{
    /// <summary>How the stand-in answers: steps run one after another on a pool thread, never inside the
    /// caller's own call, each after its delay and under the framework lock, while <c>alive</c> holds.</summary>
    internal static class Later
    {
        internal static void Run(Func<bool> alive, params (int delayMs, Action step)[] steps)
        {
            Task.Run(async () =>
            {
                foreach (var (delayMs, step) in steps)
                {
                    if (delayMs > 0) await Task.Delay(delayMs);
                    lock (global::vsn.ng.synchronization)
                    {
                        if (alive != null && !alive()) return;
                        try { step(); }
                        catch (Exception ex) { global::vsn.ng.logtrace.Trace("SDK callback failed: {0}", ex); }
                    }
                }
            });
        }
    }

    /// <summary>A pending server request: the systemReference handed to the app; Cancel stops its answer.</summary>
    internal sealed class Request
    {
        internal bool Cancelled;

        internal void Answer(Action answer, int delayMs = 800)
            => Later.Run(() => !Cancelled, (delayMs, () => { Cancelled = true; answer(); }));

        internal static void Cancel(object systemReference)
        {
            if (systemReference is Request request) request.Cancelled = true;
        }

        internal static string Digits(string number)
        {
            var sb = new System.Text.StringBuilder();
            foreach (char c in number ?? "") if (char.IsDigit(c)) sb.Append(c);
            return sb.ToString();
        }
    }
}

namespace Vsn.Vccb
{
    public static class vccb
    {
        public static CAccount account { get; } = new CAccount();
        public static State state { get; } = new State();
        public static CConnection connection { get; private set; }
        public static CExtensions extensions { get; } = new CExtensions();

        internal static IMisc Misc { get; private set; }
        internal static IStorage Storage { get; private set; }
        internal static IVisual Visual { get; private set; }
        internal static IContacts Contacts { get; private set; }

        /// <summary>Keeps the app's implementations; the connection server name is the one the app chose.</summary>
        public static void Start(string connectionServer, IMisc misc, IStorage storage, IVisual visual, IContacts contacts,
            Vsn.Ng.Connections.Vtp.ISettings vtpSettings)
        {
            lock (global::vsn.ng.synchronization)
            {
                connection = new CConnection(connectionServer);
                Misc = misc;
                Storage = storage;
                Visual = visual;
                Contacts = contacts;
                global::vsn.ng.logtrace.Trace("vccb started, connection server {0}", connectionServer);
            }
        }
    }

    /// <summary>The connection to the maker's connection server (its name only, in the stand-in).</summary>
    public sealed class CConnection
    {
        internal CConnection(string server) { Server = server ?? ""; }

        public string Server { get; }
    }

    public sealed class CExtensions
    {
        public VoipCommonCodeBase.Extension.AudioExtension audio { get; set; } = new VoipCommonCodeBase.Extension.AudioExtension();
    }

    public class State
    {
        // Callers from several SDK versions spell the same state differently: the spellings share one value.
        public enum AccountStateEnum
        {
            Idle,
            Connecting,
            signingIn = Connecting,
            SignedIn,
            Authorized = SignedIn,
            Registered = SignedIn,
            signingOut,
        }

        public AccountStateEnum AccountState { get; internal set; } = AccountStateEnum.Idle;
    }

    public sealed class Time
    {
        public static Time Instance { get; } = new Time();

        public void Init(ITime time) { }
    }

    public interface IMisc
    {
        ConnectionType.EConnectionType GetConnectionType(out string Description);
        string GetDeviceId();
        string GetDeviceManufacturer();
        string GetDeviceModel();
        string GetOsVersion();
        void UpdateTileLogon();
        void UpdateTileLogoff();
        void StartPhoneCallTask(string displayname, string number);
        EPlatform Platform { get; }
        void GetLanguages(out Language.ELanguageType LanguageType, out string AppLanguage, out string DeviceLanguage);
    }

    public interface IStorage
    {
        void Store(Voip call);
        void Store(Callback call);
        void Store(GeoCall call);
        void Store(Vsn.Vccb.Session.Messaging.Sms sms);
        void Update(uint smsid, int status);
    }

    public interface IVisual
    {
        void MessageBox(string Title, string Content);
        void ConnectErrorMessageBox(string Title, string Content);
        void ShowMainScreen();
        void ShowActiveCallScreen(Voip call);
        void ShowActiveCallScreen(Callback call);
    }

    public interface IContacts
    {
        void AddContact(global::Messages.UserAccountMessage.UserAccountMessage.VoipClientContact voipclientcontact);
        void ClearVoipClientContacts();
        void LastContactReceived();
    }

    public interface ITime
    {
        int GetMilliSecondsSinceLastCall();
        int GetElapsedMilliSecondsSinceStart();
        bool IsRunning();
    }

    /// <summary>Texts of the maker's error server; the stand-in returns the text it is given.</summary>
    public sealed class ErrorServerInfo
    {
        public static ErrorServerInfo Instance { get; } = new ErrorServerInfo();

        public string GetHeader(string header) => header;
        public string GetMediumText(string text) => text;
    }
}

namespace Vsn.Vccb.Connection
{
    public enum ConnectionTypeEnum { Secure }
}

namespace Vsn.Enums
{
    public enum EPlatform { PC, WindowsPhone }

    public static class ConnectionType
    {
        public enum EConnectionType { NoConnection, WiredLan, Wlan, Cell }
    }

    public static class Language
    {
        public enum ELanguageType { Unknown }
    }

    /// <summary>Countries by ISO 3166 numeric code (the app selects its country list by this number).</summary>
    public enum ECountry
    {
        Netherlands = 528,
    }
}

namespace Vsn.AudioLib
{
    public interface IMedia
    {
        void SamplesToSpeaker(byte[] samples);
    }

    public interface IPlayout
    {
        void ThreadStopped();
    }
}

// Namespaces the app names in `using` lines without taking anything from them.
namespace Vsn.Audio.Clr { internal static class NamespacePlaceholder { } }
namespace Vsn.SocketClient { internal static class NamespacePlaceholder { } }
namespace Vsn.Tl2 { internal static class NamespacePlaceholder { } }
namespace Vsn.Vccb.Connector { internal static class NamespacePlaceholder { } }
namespace Vsn.Vccb.Extensions { internal static class NamespacePlaceholder { } }
namespace Vsn.Vccb.Messages { internal static class NamespacePlaceholder { } }
namespace Vsn.Vccb.Settings { internal static class NamespacePlaceholder { } }
