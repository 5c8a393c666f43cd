/*
 * Native entry points for a read-only list of System.Collections.IEnumerable: GetAt, IndexOf,
 * GetMany and Size. Each one forwards thisPtr and its index arguments to the matching
 * IReadOnlyListMethods helper. Elements cross the boundary as interface pointers through
 * MarshalInterface. Outputs are cleared on entry and written only after the helper succeeds, and
 * any exception inside the try is stored with SetErrorInfo and returned as an HRESULT.
 */
using System;
using WinRT;

#nullable enable

namespace WinRT.WelbeTixGenericHelpers
{
    
    internal static partial class IReadOnlyList_System_Collections_IEnumerable
    {
        internal static bool Initialized => _initialized;
        private static readonly bool _initialized = Init();

                /// <summary>
                /// Fetches the element at index through the helper and returns it to the caller as
                /// a native interface pointer. The uint index is passed through without any range
                /// check here.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetAt_0(global::System.IntPtr thisPtr, uint  index, global::System.IntPtr* __return_value__)
                {
                    global::System.Collections.IEnumerable  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.Abi_GetAt_0(thisPtr, index);
                        *__return_value__ = MarshalInterface<global::System.Collections.IEnumerable>.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// IndexOf has two outputs: the position, through index, and whether the value was
                /// found, as a byte. Both are cleared before the try.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_IndexOf_2(global::System.IntPtr thisPtr, global::System.IntPtr value, uint* index, byte* __return_value__)
                {
                    bool  __return_value____inst = default;
                    *index = default;
                    *__return_value__ = default;

                    try
                    {
                        // Holds the position from the helper's out parameter. It is copied to the
                        // caller only after the helper returns normally.
                        uint indexLocal = default;

                        // The incoming native pointer is converted to a managed IEnumerable by
                        // MarshalInterface.FromAbi before the search.
                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.Abi_IndexOf_2(thisPtr, MarshalInterface<global::System.Collections.IEnumerable>.FromAbi(value), out indexLocal);
                        *index = indexLocal;
                        *__return_value__ = __return_value____inst ? (byte)1 : (byte)0;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Fills the caller's buffer of __itemsSize entries starting at startIndex, and
                /// returns the helper's uint result.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetMany_3(global::System.IntPtr thisPtr, uint  startIndex, int __itemsSize, global::System.IntPtr items, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;
                    // The managed array is created from the caller's buffer before the try and is
                    // passed by ref so the helper can fill it.
                    global::System.Collections.IEnumerable[] itemsLocal = MarshalInterface<global::System.Collections.IEnumerable>.FromAbiArray((__itemsSize, items));

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.Abi_GetMany_3(thisPtr, startIndex, ref itemsLocal);
                        // Copies the filled managed elements back into the native buffer. Without
                        // this copy the caller would see only the returned count and none of the
                        // items.
                        MarshalInterface<global::System.Collections.IEnumerable>.CopyManagedArray(itemsLocal, items);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Returns the list's size from the helper unchanged, or 0 with an error HRESULT if
                /// the helper throws.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_get_Size_1(global::System.IntPtr thisPtr, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IReadOnlyListMethods<global::System.Collections.IEnumerable>.Abi_get_Size_1(thisPtr);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
    }
}
