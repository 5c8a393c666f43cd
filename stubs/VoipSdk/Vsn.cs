// Stand-in for the maker's VoIP SDK: the lower-case `vsn` framework (vsn.ng utilities: framework start/stop,
// the global lock, trace lines, threads, timers, MD5) and the `vsn.*` namespaces the app names.
#pragma warning disable CS8981 // the maker's lower-case type names (vsn.ng, vccb, logtrace, ...)
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using Vsn.Ng.TimersV2;

namespace vsn
{
    public static class ng
    {
        /// <summary>The framework-wide lock: the SDK raises its events and callbacks while holding it.</summary>
        public static readonly object synchronization = new object();

        public static string ApplicationName { get; private set; } = "";
        public static int ApplicationMajorVersion { get; private set; }
        public static int ApplicationMinorVersion { get; private set; }
        public static int ApplicationBuildNumber { get; private set; }
        public static string ApplicationVersion =>
            $"{ApplicationMajorVersion}.{ApplicationMinorVersion}.{ApplicationBuildNumber}";

        public static void InitVsnFramework(string appName, string instance, int major, int minor, int build)
        {
            lock (synchronization)
            {
                ApplicationName = appName ?? "";
                ApplicationMajorVersion = major;
                ApplicationMinorVersion = minor;
                ApplicationBuildNumber = build;
                logtrace.Trace("{0} {1} started (instance {2})", ApplicationName, ApplicationVersion, instance);
            }
        }

        public static void StopVsnFramework()
        {
            lock (synchronization)
            {
                timersv2.CancelAll();
                logtrace.Trace("{0} stopped", ApplicationName);
                System.Diagnostics.Trace.Flush();
            }
        }

        /// <summary>Trace lines go to System.Diagnostics.Trace, indented per thread by the open function entries.</summary>
        public static class logtrace
        {
            [ThreadStatic] private static int _Depth;

            internal static void Write(string text)
            {
                System.Diagnostics.Trace.WriteLine(
                    $"{DateTime.Now:HH:mm:ss.fff} [{Environment.CurrentManagedThreadId,3}] {new string(' ', 2 * Math.Max(_Depth, 0))}{text}");
            }

            internal static void Enter(string name) { Write("> " + name); _Depth++; }
            internal static void Leave(string name) { _Depth--; Write("< " + name); }

            public static void Trace(string msg) => Write(msg);
            public static void Trace(string format, params object[] args) => Write(Format(format, args));
            public static void Trace(int level, string msg) => Write(msg);
            public static void Log(string msg) => Write("LOG " + msg);
            public static void TraceFunctionParameter(int level, string name, object value) => TraceFunctionParameter(name, value);
            public static void TraceFunctionParameter(string name, object value) => Write($"  {name} = {value ?? "null"}");

            public static IDisposable FunctionEntry([System.Runtime.CompilerServices.CallerMemberName] string name = "")
                => new Vsn.Ng.LogTrace.CLogTrace(name);

            /// <summary>Writes a marker line; the trace itself is always on.</summary>
            public static void ShowTrace() => Write("---- trace ----");

            internal static string Format(string format, object[] args)
            {
                if (args == null || args.Length == 0) return format;
                try { return string.Format(format, args); }
                catch (FormatException) { return format + " " + string.Join(", ", args); }
            }

            public static class indent
            {
                public static void Push() => _Depth++;
                public static void Pop() => _Depth = Math.Max(_Depth - 1, 0);
            }
        }

        public static class threadpool
        {
            /// <summary>Runs the body on a new background thread.</summary>
            public static void StartThread(string name, Action body)
            {
                var thread = new Thread(() =>
                {
                    try { body(); }
                    catch (Exception ex) { logtrace.Trace("thread {0}: {1}", name, ex); }
                });
                thread.Name = name;
                thread.IsBackground = true;
                thread.Start();
            }
        }

        /// <summary>Real timers: ITimers.Expired(systemReference, clientReference) is called on a pool thread,
        /// under the framework lock, until the timer is cancelled (once when not repeating).</summary>
        public static class timersv2
        {
            private sealed class Entry
            {
                internal Timer Timer;
                internal bool Cancelled;
            }

            private static readonly HashSet<Entry> _Running = new HashSet<Entry>();

            public static void Start(int ms, ITimers itf, object clientReference, ref object systemReference)
                => Start(ms, false, itf, clientReference, ref systemReference);

            public static void Start(int ms, bool repeat, ITimers itf, object clientReference, ref object systemReference)
            {
                Cancel(systemReference);
                var entry = new Entry();
                systemReference = entry;
                lock (_Running) _Running.Add(entry);
                entry.Timer = new Timer(_ =>
                {
                    lock (synchronization)
                    {
                        if (entry.Cancelled) return;
                        if (!repeat) Cancel(entry);
                        try { itf.Expired(entry, clientReference); }
                        catch (Exception ex) { logtrace.Trace("timer: {0}", ex); }
                    }
                }, null, ms, repeat ? ms : Timeout.Infinite);
            }

            public static void Cancel(object systemReference)
            {
                if (systemReference is Entry entry)
                {
                    entry.Cancelled = true;
                    entry.Timer?.Dispose();
                    lock (_Running) _Running.Remove(entry);
                }
            }

            public static void Cancel(ref object systemReference)
            {
                Cancel(systemReference);
                systemReference = null;
            }

            internal static void CancelAll()
            {
                Entry[] all;
                lock (_Running) all = new List<Entry>(_Running).ToArray();
                foreach (var entry in all) Cancel(entry);
            }
        }

        public static class encryption
        {
            public static class md5
            {
                public sealed class Result
                {
                    public string Hash { get; internal set; }
                }

                /// <summary>MD5 of the UTF-8 text, as lower-case hex.</summary>
                public static Result Get(string text)
                {
                    byte[] hash = MD5.HashData(Encoding.UTF8.GetBytes(text ?? ""));
                    return new Result { Hash = Convert.ToHexString(hash).ToLowerInvariant() };
                }
            }
        }
    }
}

namespace vsn.tl4.sm
{
    public static class CErrorIds
    {
        public const int ERROR_ID_NONE = 0;
    }
}

namespace vsn.Vcc.Winrt.BackgroundTasks.Shared
{
    internal static class NamespacePlaceholder { }
}
