/*
 * Native entry points for an enumerator over System.Collections.IEnumerable: MoveNext, GetMany,
 * Current and HasCurrent. Each one clears its output pointer first, calls the matching
 * IEnumeratorMethods helper with thisPtr, and converts the managed result into its native form
 * (booleans as bytes, elements as interface pointers through MarshalInterface). Each one returns 0
 * on success. An exception raised inside its try is stored with SetErrorInfo and turned into an
 * HRESULT, because UnmanagedCallersOnly methods must not let exceptions escape to the native
 * caller.
 */
using System;
using WinRT;

#nullable enable

namespace WinRT.WelbeTixGenericHelpers
{
    
    internal static partial class IEnumerator_System_Collections_IEnumerable
    {
        internal static bool Initialized => _initialized;
        /// <summary>
        /// Init is evaluated once, when the type is initialized; the Initialized property only
        /// reads the stored result.
        /// </summary>
        private static readonly bool _initialized = Init();

                /// <summary>
                /// Native callers reach this method only through a function pointer with the
                /// stdcall convention. Managed code cannot call it directly because it is marked
                /// UnmanagedCallersOnly.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_MoveNext_2(global::System.IntPtr thisPtr, byte* __return_value__)
                {
                    bool  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.Abi_MoveNext_2(thisPtr);
                        *__return_value__ = __return_value____inst ? (byte)1 : (byte)0;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// GetMany fills a caller-owned native buffer of __itemsSize entries and returns
                /// the helper's uint result.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetMany_3(global::System.IntPtr thisPtr, int __itemsSize, global::System.IntPtr items, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;
                    // Builds a managed array from the caller's buffer so the helper can fill it by
                    // ref.
                    global::System.Collections.IEnumerable[] itemsLocal = MarshalInterface<global::System.Collections.IEnumerable>.FromAbiArray((__itemsSize, items));

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.Abi_GetMany_3(thisPtr, ref itemsLocal);
                        // The helper writes into the managed array only, so its elements must be
                        // copied back into the native buffer the caller reads from. Skipping this
                        // step would return a count with an untouched buffer.
                        MarshalInterface<global::System.Collections.IEnumerable>.CopyManagedArray(itemsLocal, items);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Current is returned as a native interface pointer created by MarshalInterface
                /// from the managed element.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_get_Current_0(global::System.IntPtr thisPtr, global::System.IntPtr* __return_value__)
                {
                    global::System.Collections.IEnumerable  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.Abi_get_Current_0(thisPtr);
                        *__return_value__ = MarshalInterface<global::System.Collections.IEnumerable>.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// HasCurrent is reported as a byte, using the same 1 or 0 encoding as MoveNext.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_get_HasCurrent_1(global::System.IntPtr thisPtr, byte* __return_value__)
                {
                    bool  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IEnumeratorMethods<global::System.Collections.IEnumerable>.Abi_get_HasCurrent_1(thisPtr);
                        *__return_value__ = __return_value____inst ? (byte)1 : (byte)0;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
    }
}
