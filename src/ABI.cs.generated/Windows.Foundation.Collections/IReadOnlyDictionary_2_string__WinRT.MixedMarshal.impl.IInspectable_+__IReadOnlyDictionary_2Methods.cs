/*
 * Native entry points for a read-only string-to-object map: Lookup, HasKey, Split and Size. Keys
 * arrive as native string handles and are converted with MarshalString.FromAbi before the
 * IReadOnlyDictionaryMethods helper is called. Values go back out through MarshalInspectable.
 * Every output pointer is reset to its default before the try, so on failure the caller sees null
 * or zero together with the error HRESULT.
 */
using System;
using WinRT;

#nullable enable

namespace WinRT.WelbeTixGenericHelpers
{
    
    internal static partial class IReadOnlyDictionary_string_object
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();

                /// <summary>
                /// Looks up the converted key through the helper. The object found is converted by
                /// MarshalInspectable&lt;object&gt;.FromManaged into a native pointer that is
                /// written to the output.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_Lookup_0(global::System.IntPtr thisPtr, global::System.IntPtr key, global::System.IntPtr* __return_value__)
                {
                    object  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        // The key handle is turned into a managed string before the lookup, so the
                        // helper only ever sees managed strings.
                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, object>.Abi_Lookup_0(thisPtr, MarshalString.FromAbi(key));
                        *__return_value__ = MarshalInspectable<object>.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// HasKey writes 1 or 0 into a byte output, for example 1 when the helper finds the
                /// converted key.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_HasKey_2(global::System.IntPtr thisPtr, global::System.IntPtr key, byte* __return_value__)
                {
                    bool  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, object>.Abi_HasKey_2(thisPtr, MarshalString.FromAbi(key));
                        *__return_value__ = __return_value____inst ? (byte)1 : (byte)0;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Split has two output pointers and no return value. Both outputs are cleared
                /// before the try, so a failure leaves neither half set.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_Split_3(global::System.IntPtr thisPtr, global::System.IntPtr* first, global::System.IntPtr* second)
                {
                    *first = default;
                    *second = default;

                    try
                    {
                        // The helper hands back raw pointers through out parameters, which are
                        // held in locals until the call has finished.
                        global::System.IntPtr firstLocal = default;
                        global::System.IntPtr secondLocal = default;

                        // Both outputs are written only after the helper returns normally; an
                        // exception skips the writes and leaves the cleared defaults in place.
                        global::ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, object>.Abi_Split_3(thisPtr, out firstLocal, out secondLocal);
                        *first = firstLocal;
                        *second = secondLocal;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// The count from the helper is passed through unchanged as a uint.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_get_Size_1(global::System.IntPtr thisPtr, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyDictionaryMethods<string, object>.Abi_get_Size_1(thisPtr);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
    }
}
