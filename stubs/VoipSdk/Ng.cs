// Stand-in for the maker's VoIP SDK: the `Vsn.Ng` framework types (CLogTrace, the lock, timer callbacks,
// phone-number comparison, the newer NetTrace logging names, VTP connection settings).
#pragma warning disable CS8981 // the maker's lower-case type names (vsn.ng, vccb, logtrace, ...)
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using Vsn.Enums;

namespace Vsn.Ng
{
    public static class Synchronization
    {
        /// <summary>Takes the framework lock (vsn.ng.synchronization) until the result is disposed.</summary>
        public static IDisposable Lock()
        {
            Monitor.Enter(global::vsn.ng.synchronization);
            return new Releaser();
        }

        private sealed class Releaser : IDisposable
        {
            private bool _Released;

            public void Dispose()
            {
                if (_Released) return;
                _Released = true;
                Monitor.Exit(global::vsn.ng.synchronization);
            }
        }
    }
}

namespace Vsn.Ng.LogTrace
{
    public enum EEventType { UI_Layer }

    /// <summary>A function entry: writes "> name" when made and "< name" when disposed (see vsn.ng.logtrace).</summary>
    public class CLogTrace : IDisposable
    {
        public const int WELBETIX_CODE = 1;

        public enum Level { Normal }

        /// <summary>For free trace lines outside a function entry.</summary>
        public static CLogTrace Instance { get; } = new CLogTrace(null);

        private readonly string _Name;
        private bool _Disposed;

        internal CLogTrace(string name)
        {
            _Name = name;
            if (name != null) global::vsn.ng.logtrace.Enter(name);
        }

        public static CLogTrace FunctionEntry([CallerMemberName] string name = "") => new CLogTrace(name);
        public static CLogTrace FunctionEntry(int id, [CallerMemberName] string name = "") => new CLogTrace(name);
        public static CLogTrace FunctionEntry(Level level, [CallerMemberName] string name = "") => new CLogTrace(name);
        public static CLogTrace FunctionEntry(EEventType eventType, [CallerMemberName] string name = "") => new CLogTrace(name);

        public void Log(string msg) => global::vsn.ng.logtrace.Log(msg);
        public void Log(string format, params object[] args) => global::vsn.ng.logtrace.Log(global::vsn.ng.logtrace.Format(format, args));
        public void Trace(string msg) => global::vsn.ng.logtrace.Trace(msg);
        public void Trace(string format, params object[] args) => global::vsn.ng.logtrace.Trace(format, args);

        public void Dispose()
        {
            if (_Name == null || _Disposed) return;
            _Disposed = true;
            global::vsn.ng.logtrace.Leave(_Name);
        }
    }
}

namespace Vsn.Ng.NetTrace
{
    // The newer logging names (one page uses them): the same lock and trace lines as vsn.ng.
    public enum EInfoFilter { Pages }

    public static class Ref
    {
        public static object synchronization => global::vsn.ng.synchronization;

        public static class logtrace
        {
            public static void Trace(EInfoFilter filter, string msg) => global::vsn.ng.logtrace.Trace($"[{filter}] {msg}");
        }
    }

    public static class LogTrace
    {
        public static IDisposable FunctionEntry(EInfoFilter filter, [CallerMemberName] string name = "")
            => Vsn.Ng.LogTrace.CLogTrace.FunctionEntry(name);
    }
}

namespace Vsn.Ng.TimersV2
{
    public interface ITimers
    {
        void Expired(object SystemReference, object ClientReference);
    }
}

namespace Vsn.Ng.Misc
{
    public static class NumberPlan
    {
        /// <summary>True when both numbers reach the same line: separators ( - . / ( ) and spaces are ignored,
        /// and "+CC…", "00CC…" (when <paramref name="internationalPrefix"/>) and a national "0…" (when
        /// <paramref name="nationalPrefix"/>, using the country's calling code) are taken alike.</summary>
        public static bool ComparePhoneNumbers(string a, string b, ECountry country, bool nationalPrefix, bool internationalPrefix)
        {
            string na = Normalize(a, country, nationalPrefix, internationalPrefix);
            string nb = Normalize(b, country, nationalPrefix, internationalPrefix);
            return na.Length > 0 && na == nb;
        }

        private static string Normalize(string number, ECountry country, bool nationalPrefix, bool internationalPrefix)
        {
            var sb = new StringBuilder();
            foreach (char c in (number ?? "").Replace("(0)", ""))
            {
                if (char.IsDigit(c) || (c == '+' && sb.Length == 0)) sb.Append(c);
            }
            string n = sb.ToString();
            if (n.StartsWith("+")) return n.Substring(1);
            if (internationalPrefix && n.StartsWith("00")) return n.Substring(2);
            if (nationalPrefix && n.StartsWith("0")) return CallingCode(country) + n.Substring(1);
            return n;
        }

        internal static string CallingCode(ECountry country) => country switch
        {
            ECountry.Netherlands => "31",
            _ => "",
        };
    }
}

namespace Vsn.Ng.Connections.Vtp
{
    /// <summary>VTP connection settings kept by the app (handed to vccb.Start).</summary>
    public interface ISettings
    {
        List<VtpSettings.Proxy> GetEmergencyProxies();
        List<VtpSettings.Proxy> GetProxies();
        long GetSearchPositionTime();
        int GetTimedStartPosition();
        long GetTimedStartTime();
        long GetTime();
        int GetPosition();
        string GetDeviceId();
        void SetPosition(int index);
        void ResetSearchPositionTime(long time);
        void SetTimedStartTime(long time);
        void SetTimedStartPosition(int position);
        void SetEmergencyProxies(List<VtpSettings.Proxy> emergencyProxies);
        void SetProxies(List<VtpSettings.Proxy> proxies);
        Dictionary<string, string> GetOptions();
        void SetOptions(Dictionary<string, string> dtOptions);
    }

    public static class VtpSettings
    {
        [DataContract]
        public class Proxy { }
    }
}

namespace Vsn.Ng.Connections.Vtp.proxy
{
    internal static class NamespacePlaceholder { }
}

namespace Vsn.Ng.Connections.Base
{
    internal static class NamespacePlaceholder { }
}
