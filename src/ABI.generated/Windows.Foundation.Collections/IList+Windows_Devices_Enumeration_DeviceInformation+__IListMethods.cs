/*
 * Native entry points for a mutable list of Windows.Devices.Enumeration.DeviceInformation. They
 * cover reads (GetAt, GetView, IndexOf, GetMany, Size) and changes (SetAt, InsertAt, RemoveAt,
 * Append, RemoveAtEnd, Clear, ReplaceAll). Each one forwards thisPtr to the matching IListMethods
 * helper. Elements are converted by the ABI DeviceInformation marshaler: FromAbi on the way in,
 * FromManaged on the way out. Methods that return data clear their outputs on entry. Every method
 * returns 0 on success, and an exception thrown inside its try is stored with SetErrorInfo and
 * returned as an HRESULT.
 */
using System;


using WinRT;

#nullable enable



namespace WinRT.WelbeTixGenericHelpers
{
    
    internal static partial class IList_Windows_Devices_Enumeration_DeviceInformation
    {
        internal static bool Initialized => _initialized;
        /// <summary>
        /// Init runs once during type initialization; Initialized returns the stored result without
        /// running it again.
        /// </summary>
        private static readonly bool _initialized = Init();
                /// <summary>
                /// GetAt reads one element at a uint index and writes it out as a native
                /// DeviceInformation pointer.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetAt_0(global::System.IntPtr thisPtr, uint  index, global::System.IntPtr* __return_value__)
                {
                    global::Windows.Devices.Enumeration.DeviceInformation  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        // The output is written only after the helper returns, so an index the
                        // helper rejects leaves the cleared default in place.
                        __return_value____inst  = global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_GetAt_0(thisPtr, index);
                        *__return_value__ = global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// GetView returns a read-only view of the list, converted with MarshalInterface
                /// for IReadOnlyList&lt;DeviceInformation&gt;.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetView_2(global::System.IntPtr thisPtr, global::System.IntPtr* __return_value__)
                {
                    global::System.Collections.Generic.IReadOnlyList<global::Windows.Devices.Enumeration.DeviceInformation>  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_GetView_2(thisPtr);
                        *__return_value__ = MarshalInterface<global::System.Collections.Generic.IReadOnlyList<global::Windows.Devices.Enumeration.DeviceInformation>>.FromManaged(__return_value____inst);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// IndexOf writes the position through index and the found flag as a byte, with 1
                /// for found and 0 otherwise.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_IndexOf_3(global::System.IntPtr thisPtr, global::System.IntPtr value, uint* index, byte* __return_value__)
                {
                    bool  __return_value____inst = default;
                    *index = default;
                    *__return_value__ = default;

                    try
                    {
                        // Receives the helper's out position, which is copied to the caller's
                        // pointer only after the call succeeds.
                        uint indexLocal = default;

                        __return_value____inst  = global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_IndexOf_3(thisPtr, global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbi(value), out indexLocal);
                        *index = indexLocal;
                        *__return_value__ = __return_value____inst ? (byte)1 : (byte)0;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// SetAt replaces the element at index. It has no output, so only the HRESULT tells
                /// the caller whether the change happened.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_SetAt_4(global::System.IntPtr thisPtr, uint  index, global::System.IntPtr value)
                {
                    try
                    {
                        

                        // The native value is converted to a managed DeviceInformation before the
                        // helper is called, so an exception during that conversion is caught by
                        // the try.
                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_SetAt_4(thisPtr, index, global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbi(value));
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// InsertAt places the converted value at index; the helper receives the index as a
                /// uint.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_InsertAt_5(global::System.IntPtr thisPtr, uint  index, global::System.IntPtr value)
                {
                    try
                    {
                        

                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_InsertAt_5(thisPtr, index, global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbi(value));
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// RemoveAt takes only an index and reports success or failure through the HRESULT.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_RemoveAt_6(global::System.IntPtr thisPtr, uint  index)
                {
                    try
                    {
                        

                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_RemoveAt_6(thisPtr, index);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Append converts the native value and adds it through the helper.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_Append_7(global::System.IntPtr thisPtr, global::System.IntPtr value)
                {
                    try
                    {
                        

                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_Append_7(thisPtr, global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbi(value));
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// RemoveAtEnd takes no arguments besides thisPtr; any exception from the helper
                /// comes back as an HRESULT.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_RemoveAtEnd_8(global::System.IntPtr thisPtr)
                {
                    try
                    {
                        

                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_RemoveAtEnd_8(thisPtr);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Clear passes thisPtr to the helper and returns 0 if the helper does not throw.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_Clear_9(global::System.IntPtr thisPtr)
                {
                    try
                    {
                        

                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_Clear_9(thisPtr);
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// GetMany fills the caller's buffer of __itemsSize entries starting at startIndex
                /// and returns the helper's uint result.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_GetMany_10(global::System.IntPtr thisPtr, uint  startIndex, int __itemsSize, global::System.IntPtr items, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;
                    // The ABI DeviceInformation marshaler builds the managed array from the
                    // caller's buffer before the try.
                    global::Windows.Devices.Enumeration.DeviceInformation[] itemsLocal = global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbiArray((__itemsSize, items));

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_GetMany_10(thisPtr, startIndex, ref itemsLocal);
                        // Marshaler<DeviceInformation>.CopyManagedArray writes the filled elements
                        // back into the native buffer, because the caller reads the items from
                        // there and not from the managed array.
                        Marshaler<global::Windows.Devices.Enumeration.DeviceInformation>.CopyManagedArray(itemsLocal, items);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// ReplaceAll takes a native array of __itemsSize entries and has no output besides
                /// the HRESULT.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_ReplaceAll_11(global::System.IntPtr thisPtr, int __itemsSize, global::System.IntPtr items)
                {
                    try
                    {
                        

                        // Here the whole native array is converted inside the try, so an exception
                        // during that conversion is also returned as an HRESULT.
                        global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_ReplaceAll_11(thisPtr, global::ABI.Windows.Devices.Enumeration.DeviceInformation.FromAbiArray((__itemsSize, items)));
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
                /// <summary>
                /// Size passes the helper's uint count straight through to the output pointer.
                /// </summary>
                [global::System.Runtime.InteropServices.UnmanagedCallersOnly(CallConvs = new global::System.Type[] { typeof(global::System.Runtime.CompilerServices.CallConvStdcall) })]
                private static unsafe int Do_Abi_get_Size_1(global::System.IntPtr thisPtr, uint* __return_value__)
                {
                    uint  __return_value____inst = default;
                    *__return_value__ = default;

                    try
                    {
                        

                        __return_value____inst  = global::ABI.System.Collections.Generic.IListMethods<global::Windows.Devices.Enumeration.DeviceInformation>.Abi_get_Size_1(thisPtr);
                        *__return_value__ = __return_value____inst;
                    } catch (Exception __exception__) {
                        ExceptionHelpers.SetErrorInfo(__exception__);
                        return ExceptionHelpers.GetHRForException(__exception__);
                    }
                    return 0;
                }
    }
}
