/*
 * Persists connection settings for the Vtp layer in the app's local settings store, with each
 * value under its own "vtp ..." key. Proxy lists and the option dictionary are turned into binary
 * XML by SerializeObject, passed through Code.Misc.Encrypt and stored as byte arrays. Reading
 * reverses this with Code.Misc.Decrypt and DeserializeObject. Numbers are stored as the encrypted
 * form of their decimal string and parsed back after decryption. Getters report an absent key as
 * null or -1, and setters ignore a null collection, so a list that is already stored survives a
 * null write.
 */
using Microsoft.UI.Xaml.Controls;
using WelbeTix.Code;
using System;
using System.Collections.Generic;
using System.IO;

using System.Xml;
using System.Runtime.Serialization;
using System.Windows;

using Ng = Vsn.Ng;
using Vsn.Ng.Connections.Vtp;
using Vsn.Vccb;
using Windows.Security.ExchangeActiveSyncProvisioning;
using Windows.Storage;
using Xml = System.Xml;
using Vsn.Ng.Connections.Base;
using Vsn.Ng.Connections.Vtp.proxy;
using Vsn.Ng.LogTrace;


#pragma warning disable CSE3410
#pragma warning disable CS0168 // Variable is declared but never used
#pragma warning disable CS0108 // Member hides inherited member; missing new keyword
#pragma warning disable CS0183 // The given expression is always of the provided ('object') type
#pragma warning disable CS8600 // Converting null literal or possible null value to non-nullable type.
#pragma warning disable CS8602 // Dereference of a possibly null reference.
#pragma warning disable CS8603 // Possible null reference return.
#pragma warning disable CS8625 // Cannot convert null literal to non-nullable reference type.

namespace WelbeTix.Vccb.Implementation
{
    /// <summary>
    /// Every ISettings member is implemented explicitly, so it can be called only through an
    /// ISettings reference, for example Instance cast to the interface.
    /// </summary>
    public class VTPSettings : Vsn.Ng.Connections.Vtp.ISettings
    {
        /// <summary>
        /// Writes obj with DataContractSerializer in the binary XML format rather than text. The
        /// bytes are compact, but only DeserializeObject with the same T can read them back.
        /// </summary>
        public static byte[] SerializeObject<T>(T obj)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            using (XmlDictionaryWriter writer
            = XmlDictionaryWriter.CreateBinaryWriter(memoryStream))
            {
                DataContractSerializer ser = new DataContractSerializer(typeof(T));
                ser.WriteObject(writer, obj);
                // Flush pushes the writer's buffered output into memoryStream; without it, ToArray
                // could return a truncated payload.
                writer.Flush();
                return memoryStream.ToArray();
            }
        }


        public static T DeserializeObject<T>(byte[] xml)
        {
            // Reads with XmlDictionaryReaderQuotas.Max, so no size or depth quota rejects a large
            // decrypted payload. T must match the type used when serializing, or ReadObject fails.
            using (MemoryStream stream = new MemoryStream(xml))
            using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
            {
                DataContractSerializer ser = new DataContractSerializer(typeof(T));
                return (T)ser.ReadObject(reader);
            }
        }


        /// <summary>
        /// Returns null when the key was never written. Otherwise it decrypts the stored bytes and
        /// rebuilds the list that SetEmergencyProxies saved.
        /// </summary>
        List<VtpSettings.Proxy> ISettings.GetEmergencyProxies()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp emergencyproxies"] != null)
                {
                    // The as cast yields null when the stored value is not a byte array, and that
                    // null is passed on to Decrypt.
                    var encrypted = ApplicationData.Current.LocalSettings.Values["vtp emergencyproxies"] as byte[];
                    byte[] xml = Code.Misc.Decrypt(encrypted);
                    return DeserializeObject<List<VtpSettings.Proxy>>(xml);
                }
                else
                    return null;
            }
        }

        /// <summary>
        /// Follows the same decrypt-and-deserialize path as GetEmergencyProxies, but uses the "vtp
        /// proxies" key that SetProxies writes.
        /// </summary>
        List<VtpSettings.Proxy> ISettings.GetProxies()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp proxies"] != null)
                {
                    var encrypted = ApplicationData.Current.LocalSettings.Values["vtp proxies"] as byte[];
                    byte[] xml = Code.Misc.Decrypt(encrypted);
                    return DeserializeObject<List<VtpSettings.Proxy>>(xml);
                }
                else return null;
            }
        }

        /// <summary>
        /// Returns -1 when the key is unset, so callers must treat -1 as no value. The stored value
        /// is converted to a string before decryption because the setter stored Encrypt of a
        /// string. For example, ResetSearchPositionTime(1500) stores the encryption of "1500",
        /// which reads back here as 1500.
        /// </summary>
        long ISettings.GetSearchPositionTime()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp searchpositiontime"] != null)
                {
                    // If the decrypted text is not a valid whole number, Convert.ToInt64 throws
                    // instead of returning -1.
                    return System.Convert.ToInt64(Code.Misc.Decrypt (ApplicationData.Current.LocalSettings.Values["vtp searchpositiontime"].ToString()));
                }
                else return -1;
            }
        }

        /// <summary>
        /// This is the Int32 counterpart. Because -1 also means unset, a stored -1 cannot be told
        /// apart from a missing value.
        /// </summary>
        int ISettings.GetTimedStartPosition()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp timedstartposition"] != null)
                {
                    return System.Convert.ToInt32(Code.Misc.Decrypt(ApplicationData.Current.LocalSettings.Values["vtp timedstartposition"].ToString()));
                }
                else return -1;
            }
        }

        long ISettings.GetTimedStartTime()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp timedstarttime"] != null)
                {
                    return System.Convert.ToInt64(Code.Misc.Decrypt(ApplicationData.Current.LocalSettings.Values["vtp timedstarttime"].ToString()));
                }
                else return -1;
            }
        }

        /// <summary>
        /// Reads the "vtp time" key with the same decrypt-and-parse path and the same -1 default.
        /// </summary>
        long ISettings.GetTime()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp time"] != null)
                {
                    return System.Convert.ToInt64(Code.Misc.Decrypt (ApplicationData.Current.LocalSettings.Values["vtp time"].ToString()));
                }
                else return -1;
            }
        }
        /// <summary>
        /// Reads the value SetPosition wrote, with -1 when nothing has been stored yet.
        /// </summary>
        int ISettings.GetPosition()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp position"] != null)
                {
                    return System.Convert.ToInt32(Code.Misc.Decrypt(ApplicationData.Current.LocalSettings.Values["vtp position"].ToString()));
                }
                else return -1;
            }
        }

        /// <summary>
        /// The device id is not stored. It is read fresh from EasClientDeviceInformation on each
        /// call, and its Id Guid is formatted with the default ToString pattern.
        /// </summary>
        string ISettings.GetDeviceId()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                var devInfo = new EasClientDeviceInformation();
                return devInfo.Id.ToString();
            }
        }

        /// <summary>
        /// Overwrites any earlier value. There is no range check, so negative positions are stored
        /// as well.
        /// </summary>
        void ISettings.SetPosition(int index)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                ApplicationData.Current.LocalSettings.Values["vtp position"] = Code.Misc.Encrypt(index.ToString());
            }
        }

        /// <summary>
        /// Stores time exactly as given, and GetSearchPositionTime returns that value later.
        /// </summary>
        void ISettings.ResetSearchPositionTime(long time)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                ApplicationData.Current.LocalSettings.Values["vtp searchpositiontime"] = Code.Misc.Encrypt(time.ToString());
            }
        }


        /// <summary>
        /// Paired with GetTimedStartTime, which reads the same key back.
        /// </summary>
        void ISettings.SetTimedStartTime(long time)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                ApplicationData.Current.LocalSettings.Values["vtp timedstarttime"] = Code.Misc.Encrypt(time.ToString());
            }
        }

        /// <summary>
        /// Paired with GetTimedStartPosition, which reads the same key back.
        /// </summary>
        void ISettings.SetTimedStartPosition(int position)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                ApplicationData.Current.LocalSettings.Values["vtp timedstartposition"] = Code.Misc.Encrypt(position.ToString());
            }
        }

        /// <summary>
        /// A null list is ignored and leaves the previously stored proxies in place. An empty list
        /// is stored and reads back as empty.
        /// </summary>
        void ISettings.SetEmergencyProxies(List<VtpSettings.Proxy> emergencyProxies)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (emergencyProxies != null)
                {
                    byte[] proxies = SerializeObject<List<VtpSettings.Proxy>>(emergencyProxies);
                    byte[] encrypted = Code.Misc.Encrypt(proxies);
                    ApplicationData.Current.LocalSettings.Values["vtp emergencyproxies"] = encrypted;
                }
            }
        }

        /// <summary>
        /// Same null rule as SetEmergencyProxies, but for the regular proxy list under "vtp
        /// proxies".
        /// </summary>
        void ISettings.SetProxies(List<VtpSettings.Proxy> proxies)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (proxies != null)
                {
                    byte[] xml = SerializeObject<List<VtpSettings.Proxy>>(proxies);
                    var encrypted = Code.Misc.Encrypt(xml);
                    ApplicationData.Current.LocalSettings.Values["vtp proxies"] = encrypted;
                }
            }
        }

        /// <summary>
        /// Returns null when no options were ever saved.
        /// </summary>
        Dictionary<string, string> ISettings.GetOptions()
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (ApplicationData.Current.LocalSettings.Values["vtp options"] != null)
                {
                    var encrypted = ApplicationData.Current.LocalSettings.Values["vtp options"] as byte[];
                    byte[] xml = Code.Misc.Decrypt(encrypted);
                    return DeserializeObject<Dictionary<string, string>>(xml);
                }
                else return null;
            }
        }

        /// <summary>
        /// The whole dictionary is replaced as one blob, so a key stored earlier but missing from
        /// dtOptions is gone after this call. A null dictionary leaves the old options untouched.
        /// </summary>
        void ISettings.SetOptions(Dictionary<string, string> dtOptions)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                if (dtOptions != null)
                {
                    byte[] options = SerializeObject<Dictionary<string, string>>(dtOptions);
                    byte[] encrypted = Code.Misc.Encrypt(options);
                    ApplicationData.Current.LocalSettings.Values["vtp options"] = encrypted;
                }
            }
        }


        /// <summary>
        /// This is the single shared instance; the private constructor stops other code from
        /// creating more.
        /// </summary>
        internal static readonly VTPSettings Instance = new();
        private VTPSettings()
        {
        }

    }
}
