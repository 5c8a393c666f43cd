/*
 * Exposes First for an enumerable of System.Collections.IEnumerable as a native entry point. The
 * managed helper returns an IEnumerator, which MarshalInterface turns into a native interface
 * pointer written through the output argument. An exception thrown inside the try becomes an
 * HRESULT instead of reaching native code.
 */
using System;
using WinRT;

#nullable enable

namespace WinRT.WelbeTixGenericHelpers
{
    
    internal static partial class IEnumerable_System_Collections_IEnumerable
    {
        internal static bool Initialized => _initialized;
        /// <summary>
        /// Init runs once, during type initialization, and its result is stored here; reading
        /// Initialized forces that initialization.
        /// </summary>
        private static readonly bool _initialized = Init();

                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_First_0(global::System.IntPtr thisPtr, global::System.IntPtr* __return_value__)
                {
                    global::System.Collections.Generic.IEnumerator<global::System.Collections.IEnumerable>  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        __return_value____inst  = global::ABI.System.Collections.Generic.IEnumerableMethods<global::System.Collections.IEnumerable>.Abi_First_0(thisPtr);
                        *__return_value__ = MarshalInterface<global::System.Collections.Generic.IEnumerator<global::System.Collections.IEnumerable>>.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        // The error info is recorded before the HRESULT is returned, and the
                        // output pointer keeps the default it was given on entry.
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
    }
}
