/*
 * Stores app preferences as static properties over the app's local settings store, with no
 * caching: every get and set reads or writes ApplicationData.Current.LocalSettings directly. Most
 * values sit at the root of the store and return a fixed default when their key is missing (empty
 * string, false, true, 443 or Secure). Three call-related values are kept per user in a child
 * container named after the stored Username, which the Username property creates; their getters
 * fall back to a root-level key of the same name. The nested ConnectionServer class groups server
 * connection overrides under keys prefixed with ConnectionServer_.
 */
using System;
using Windows.Storage;
using Vsn.Vccb.Connection;

namespace WelbeTix.Code
{
    class Settings
    {
        /// <summary>
        /// Both the getter and the setter make sure a container named after the username exists, so
        /// once a username is stored, the ContainsKey(Username) checks in LastDialed, CallerId and
        /// LastCallbackSelected find it.
        /// </summary>
        public static string Username
		{
			get
			{
				if (ApplicationData.Current.LocalSettings.Values["Username"] != null)
				{
					// CreateContainer with Always opens the container if it exists and creates it
					// otherwise. Calling it on every read costs nothing extra and creates the
					// container even when the Username key was written without going through this
					// setter.
					ApplicationData.Current.LocalSettings.CreateContainer(ApplicationData.Current.LocalSettings.Values["Username"].ToString(),
					                                                      ApplicationDataCreateDisposition.Always);
                    return ApplicationData.Current.LocalSettings.Values["Username"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                // The container is created before the key is written, so the per-user setters find
                // it as soon as the new username is in place. The previous user's container is
                // left untouched, so switching back brings that user's values back.
                ApplicationData.Current.LocalSettings.CreateContainer(value, ApplicationDataCreateDisposition.Always);
				ApplicationData.Current.LocalSettings.Values["Username"] = value;
			}
		}

		/// <summary>
		/// Kept at the root, so only one value exists no matter which username is set; empty when
		/// missing.
		/// </summary>
		public static string PasswordHash
		{
			get
			{
				if (ApplicationData.Current.LocalSettings.Values["PasswordHash"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["PasswordHash"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["PasswordHash"] = value;
			}
		}

		/// <summary>
		/// Returns true when the key has never been written. Once written, the stored value must be
		/// a boxed bool or the cast throws InvalidCastException.
		/// </summary>
		public static bool ShowVersionInfoOnStartUp
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["ShowVersionInfoOnStartUp"] == null)
                    return true;

                return (bool)ApplicationData.Current.LocalSettings.Values["ShowVersionInfoOnStartUp"];
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["ShowVersionInfoOnStartUp"] = value;
			}
		}

		public static string LastStartedVersion
		{
			get
			{
				if (ApplicationData.Current.LocalSettings.Values["LastStartedVersion"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["LastStartedVersion"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["LastStartedVersion"] = value;
			}
		}

		/// <summary>
		/// The getter reads the current user's container first, then a root-level LastDialed key,
		/// then returns empty. Example: with Username "user1" and a container value "123", it
		/// returns "123". If that container lacks the key, it returns the root value instead.
		/// </summary>
		public static string LastDialed
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username) && ApplicationData.Current.LocalSettings.Containers[Username].Values["LastDialed"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Containers[Username].Values["LastDialed"].ToString();
				}

                if (ApplicationData.Current.LocalSettings.Values["LastDialed"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["LastDialed"].ToString();
				}
                return "";
			}
			set
			{
                // Writes only into the per-user container; the root-level fallback is read but
                // never written here. If no container with the current username exists, the value
                // is not stored and no error is raised.
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username))
				{
                    ApplicationData.Current.LocalSettings.Containers[Username].Values["LastDialed"] = value;
				}
			}
		}

		/// <summary>
		/// Uses the same container-then-root lookup and per-user-only write as LastDialed.
		/// </summary>
		public static string CallerId
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username) && ApplicationData.Current.LocalSettings.Containers[Username].Values["CallerId"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Containers[Username].Values["CallerId"].ToString();
				}

                if (ApplicationData.Current.LocalSettings.Values["CallerId"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["CallerId"].ToString();
				}
                return "";
			}
			set
			{
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username))
				{
                    ApplicationData.Current.LocalSettings.Containers[Username].Values["CallerId"] = value;
				}
			}
		}



		/// <summary>
		/// Audio device ids are kept at the root, so they apply to every username; empty when
		/// unset.
		/// </summary>
		public static string RenderDeviceId
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["RenderDeviceId"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["RenderDeviceId"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["RenderDeviceId"] = value;
			}
		}


		public static string CaptureDeviceId
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["CaptureDeviceId"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["CaptureDeviceId"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["CaptureDeviceId"] = value;
			}
		}

		/// <summary>
		/// Uses the same per-user lookup and write rules as LastDialed.
		/// </summary>
		public static string LastCallbackSelected
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username) && ApplicationData.Current.LocalSettings.Containers[Username].Values["LastCallbackSelected"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Containers[Username].Values["LastCallbackSelected"].ToString();
				}

                if (ApplicationData.Current.LocalSettings.Values["LastCallbackSelected"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["LastCallbackSelected"].ToString();
				}
                return "";
			}
			set
			{
                if (ApplicationData.Current.LocalSettings.Containers.ContainsKey(Username))
				{
                    ApplicationData.Current.LocalSettings.Containers[Username].Values["LastCallbackSelected"] = value;
				}
			}
		}


		public static string CustomVTPProxy
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["CustomVTPProxy"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["CustomVTPProxy"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["CustomVTPProxy"] = value;
			}
		}


		/// <summary>
		/// False when unset. The flag and CustomVTPProxy are stored separately, so a proxy string
		/// stays saved while the flag is off.
		/// </summary>
		public static bool UseCustomVTPProxy
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["UseCustomVTPProxy"] == null)
                    return false;

                return (bool)ApplicationData.Current.LocalSettings.Values["UseCustomVTPProxy"];
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["UseCustomVTPProxy"] = value;
			}
		}

		public static string CustomServiceProcessor
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["CustomServiceProcessor"] != null)
				{
                    return ApplicationData.Current.LocalSettings.Values["CustomServiceProcessor"].ToString();
				}
				else
				{
					return string.Empty;
				}
			}
			set
			{
                ApplicationData.Current.LocalSettings.Values["CustomServiceProcessor"] = value;
			}
		}

		public static bool UseCustomServiceProcessor
		{
			get
			{
                if (ApplicationData.Current.LocalSettings.Values["UseCustomServiceProcessor"] == null)
                    return false;

				return (bool)ApplicationData.Current.LocalSettings.Values["UseCustomServiceProcessor"];
			}
			set
			{
				ApplicationData.Current.LocalSettings.Values["UseCustomServiceProcessor"] = value;
			}
		}

        /// <summary>
        /// The ConnectionServer_ prefix keeps these keys apart from the other root-level settings
        /// in the same store.
        /// </summary>
        public class ConnectionServer
        {
			public static bool UseCustomAddress
			{
				get
				{
					if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomAddress"] == null)
						return false;

					return (bool)ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomAddress"];
				}
				set
				{
					ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomAddress"] = value;
				}
			}

			public static bool UseCustomPort
			{
				get
				{
					if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomPort"] == null)
						return false;

                    return (bool)ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomPort"];
				}
				set
				{
                    ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomPort"] = value;
				}
			}

			public static bool UseCustomType
			{
				get
				{
                    if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomType"] == null)
						return false;

                    return (bool)ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomType"];
				}
				set
				{
                    ApplicationData.Current.LocalSettings.Values["ConnectionServer_UseCustomType"] = value;
				}
			}

			public static string Address
			{
				get
				{
                    if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_Address"] != null)
						{
                            return ApplicationData.Current.LocalSettings.Values["ConnectionServer_Address"].ToString();
						}
						else
						{
							return string.Empty;
						}
				}
				set
				{
                    ApplicationData.Current.LocalSettings.Values["ConnectionServer_Address"] = value;
				}
			}

			/// <summary>
			/// Convert.ToInt32 accepts the stored boxed int and also a numeric string; a missing
			/// key yields 443.
			/// </summary>
			public static int Port
			{
				get
				{
                    if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_Port"] != null)
					{
                        return Convert.ToInt32(ApplicationData.Current.LocalSettings.Values["ConnectionServer_Port"]);
					}
					else
					{
						return 443;
					}
				}
				set
				{
                    ApplicationData.Current.LocalSettings.Values["ConnectionServer_Port"] = value;
				}
			}

			/// <summary>
			/// The enum is stored as its member name, not its number: setting Secure writes
			/// "Secure", and the getter parses that text back with Enum.Parse, which throws
			/// ArgumentException if the text matches no member. A missing key yields Secure.
			/// </summary>
			public static ConnectionTypeEnum Type
			{
				get
				{
                    if (ApplicationData.Current.LocalSettings.Values["ConnectionServer_Type"] != null)
					{
                        return (ConnectionTypeEnum)Enum.Parse(typeof(ConnectionTypeEnum), ApplicationData.Current.LocalSettings.Values["ConnectionServer_Type"].ToString());
					}
					else
					{
						return ConnectionTypeEnum.Secure;
					}
				}
				set
				{
                    ApplicationData.Current.LocalSettings.Values["ConnectionServer_Type"] = value.ToString();
				}
			}
        }
    }
}
