/*
 * Collects static helpers used across the app: AES encryption of strings and byte arrays, each
 * keyed by the MD5 digest of a fixed string, user-facing text for direct and callback call states,
 * SMS segment sizing, page navigation and a single modal message box. The string pair and the byte
 * pair hash different key strings, so output from one Encrypt overload is reversed only by the
 * Decrypt overload of the same kind. Ended call states combine end-cause text with ErrorServerInfo
 * lookups. The only shared state is the dialog field, which keeps a second message from opening
 * while one is showing.
 */
using System;
using System.Diagnostics;
using System.Text;
using Microsoft.UI.Xaml.Controls;
using Vsn.Vccb;
using Vsn.Vccb.Connector;
using Vsn.Vccb.Session.Call;
using Windows.Security.Cryptography;
using Windows.Security.Cryptography.Core;
using Windows.Storage.Streams;
using Windows.System.UserProfile;

namespace WelbeTix.Code
{    
    public class Misc
    {
        public enum EVerificationType
        {
            eVerifyNarrator = 0,
            eVerifySMS = 1,
            eVerifyHaveCode = 2
        }

        /// <summary>
        /// Non-null exactly while a dialog from MessageBoxRT is on screen; it is reset to null when
        /// that dialog closes.
        /// </summary>
        private static ContentDialog _MessageDialog = null; 

        /// <summary>
        /// Hashes the UTF-8 bytes of key into a 16-byte MD5 digest, which the callers use directly
        /// as a 128-bit AES key, so the same string always yields the same key.
        /// </summary>
        private static IBuffer GetMD5Hash(string key)
        {
            var keyBuffer = CryptographicBuffer.ConvertStringToBinary(key, BinaryStringEncoding.Utf8);

            HashAlgorithmProvider objMD5Provider = HashAlgorithmProvider.OpenAlgorithm(HashAlgorithmNames.Md5);
            var hashBuffer = objMD5Provider.HashData(keyBuffer);

            //Verify that the hash length equals the length specified for the algorithm.
            if (hashBuffer.Length != objMD5Provider.HashLength)
            {
                throw new Exception("There was an error creating the hash");
            }

            return hashBuffer;
        }

        /// <summary>
        /// Encrypts the UTF-8 bytes with AES in ECB mode with PKCS7 padding and returns Base64.
        /// Padding fills whole 16-byte blocks, so a 5-character ASCII string gives 16 bytes (24
        /// Base64 characters) and an empty string still gives one block. Any exception yields an
        /// empty string, which callers must read as failure.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {            
            try
            {
                IBuffer iKey = GetMD5Hash("TEXT_ENCRYPTION_KEY_PLACEHOLDER");
            
                IBuffer iBuff = CryptographicBuffer.ConvertStringToBinary(toEncrypt, BinaryStringEncoding.Utf8);
                
                SymmetricKeyAlgorithmProvider objAlgProv = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesEcbPkcs7);
                
                CryptographicKey PasswordKey = objAlgProv.CreateSymmetricKey(iKey);
                
                // ECB mode takes no initialization vector, hence the null.
                IBuffer encrypted = CryptographicEngine.Encrypt(PasswordKey, iBuff, null);
                return CryptographicBuffer.EncodeToBase64String(encrypted);
            }
            catch (Exception)
            {
                return "";            
            }        
        }

        /// <summary>
        /// Reverses Encrypt(string) using the same key string. Any exception while decoding or
        /// decrypting returns an empty string, the same result as decrypting an encrypted empty
        /// string, so callers cannot tell the two apart.
        /// </summary>
        public static string Decrypt(string cipherString)
        {
            
            try
            {
                IBuffer iKey = GetMD5Hash("TEXT_ENCRYPTION_KEY_PLACEHOLDER");

                IBuffer iBuff = CryptographicBuffer.DecodeFromBase64String(cipherString);

                SymmetricKeyAlgorithmProvider objAlgProv = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesEcbPkcs7);
                
                CryptographicKey PasswordKey = objAlgProv.CreateSymmetricKey(iKey);
                
                IBuffer decrypted = CryptographicEngine.Decrypt(PasswordKey, iBuff, null);
                return CryptographicBuffer.ConvertBinaryToString(BinaryStringEncoding.Utf8, decrypted);
            }
            catch (Exception) 
            {
                return "";
            }            
        }

        /// <summary>
        /// Byte-array counterpart of Encrypt(string) with its own key string and no catch, so
        /// failures propagate to the caller. PKCS7 always adds padding: 20 bytes become 32, and 16
        /// bytes also become 32.
        /// </summary>
        public static byte[] Encrypt(byte[] unencryptedData)
        {
            IBuffer iKey = GetMD5Hash("DATA_ENCRYPTION_KEY_PLACEHOLDER");

            SymmetricKeyAlgorithmProvider objAlgProv = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesEcbPkcs7);

            CryptographicKey PasswordKey = objAlgProv.CreateSymmetricKey(iKey);

            var encrypted = CryptographicEngine.Encrypt(PasswordKey, CryptographicBuffer.CreateFromByteArray(unencryptedData), null);
            CryptographicBuffer.CopyToByteArray(encrypted, out byte[] res);
            
            return res;
        }

        /// <summary>
        /// Reverses Encrypt(byte[]) with the same key string; the padding is removed, so 32 bytes
        /// from a 20-byte input come back as 20. Errors propagate as exceptions.
        /// </summary>
        public static byte[] Decrypt(byte[] encryptedData)
        {
            IBuffer iKey = GetMD5Hash("DATA_ENCRYPTION_KEY_PLACEHOLDER");

            IBuffer iBuff = CryptographicBuffer.CreateFromByteArray(encryptedData);
            
            SymmetricKeyAlgorithmProvider objAlgProv = SymmetricKeyAlgorithmProvider.OpenAlgorithm(SymmetricAlgorithmNames.AesEcbPkcs7);
            
            CryptographicKey PasswordKey = objAlgProv.CreateSymmetricKey(iKey);

            var decrypted = CryptographicEngine.Decrypt(PasswordKey, iBuff, null);
            CryptographicBuffer.CopyToByteArray(decrypted, out byte[] res);
            
            return res;
        }

        /// <summary>
        /// Uses the current culture's currency pattern and digits with CurrencySymbol swapped in.
        /// The culture is cloned because CurrentCulture may be read-only and editing the clone
        /// leaves the thread culture unchanged; under en-US, 12.5 with "€" gives "€12.50".
        /// </summary>
        public static string CurrencyToString(decimal value, string CurrencySymbol)
        {            
            System.Globalization.CultureInfo culture = (System.Globalization.CultureInfo)System.Globalization.CultureInfo.CurrentCulture.Clone();
            var format = culture.NumberFormat;
            format.CurrencySymbol = CurrencySymbol;
            return value.ToString("C", culture);
        }

        /// <summary>
        /// Only the ended state consults ErrorServerInfo, passing the header key "Ended" and the
        /// English cause from CallEndCauseToReadableString, joined as "header: text". Unlisted
        /// states show the enum value.
        /// </summary>
        public static string CallStateToReadableString(Voip call)
        {
            switch (call.CurrentState)
            {
                case Voip.StateEnum.StateCalling:
                    return "dialing...";
                case Voip.StateEnum.StateRinging:
                    return "ringing...";
                case Voip.StateEnum.StateConnected:
                    return "connected";
                case Voip.StateEnum.StateEnded:
                    return String.Format("{0}: {1}", 
                        ErrorServerInfo.Instance.GetHeader("Ended"), 
                        ErrorServerInfo.Instance.GetMediumText(Misc.CallEndCauseToReadableString(call.EndCause)));
                default:
                    return String.Format("unknown call state {0}", call.CurrentState);
            }
        }

        /// <summary>
        /// EndCauseHotelAlarm is reported as no answer; unlisted causes still produce text
        /// containing the enum value.
        /// </summary>
        public static string CallEndCauseToReadableString(Voip.EndCauseEnum endcause)
        {
            switch (endcause)
            {
                case Voip.EndCauseEnum.EndCauseBusy:
                    return "busy";
                case Voip.EndCauseEnum.EndCauseConnectionLost:
                    return "connection lost";
                case Voip.EndCauseEnum.EndCauseHotelAlarm:
                    return "the other party did not answer your call";
                case Voip.EndCauseEnum.EndCauseOtherPartyCleared:            
                    return "the other party ended the call";
                case Voip.EndCauseEnum.EndCauseCleared:
                    return "you ended the call";
                case Voip.EndCauseEnum.EndCauseBalanceLow:
                    return "balance too low";            
                case Voip.EndCauseEnum.EndCauseNumberInvalid:
                    return "invalid number";            
                case Voip.EndCauseEnum.EndCauseNoMicrophoneDevice:
                    return "no microphone available";
                case Voip.EndCauseEnum.EndCauseNoSpeakerDevice:
                    return "no speaker device available";
                default:
                    return String.Format("call ended due to unknown reason ({0})", endcause);
            }
        }

        /// <summary>
        /// Originating and destination legs of each phase share one text, so the user sees a single
        /// dialing, ringing or connected status. StateException is shown like StateEnded, with the
        /// end cause.
        /// </summary>
        public static string CallBackCallStateToReadableString(Callback cbCall)
        {
            switch (cbCall.CurrentState)
            {
                case Callback.StateEnum.StateCallingOriginate:
                case Callback.StateEnum.StateCallingDestination:
                    return "dialing...";
                case Callback.StateEnum.StateRingingOriginate:
                case Callback.StateEnum.StateRingingDestination:
                    return "ringing...";
                case Callback.StateEnum.StateConnectedOriginate:
                case Callback.StateEnum.StateConnectedDestination:
                    return "connected";
                case Callback.StateEnum.StateEnded:
                case Callback.StateEnum.StateException:
                    return String.Format("{0}: {1}", 
                        ErrorServerInfo.Instance.GetHeader("Ended"), 
                        ErrorServerInfo.Instance.GetMediumText(Misc.CallBackEndCauseToReadableString(cbCall.EndCause)));
                case Callback.StateEnum.StateInitial:
                case Callback.StateEnum.StateSettingUp:
                    return "Setting up call";
                case Callback.StateEnum.StatePlayAnnAMsg:
                case Callback.StateEnum.StatePlayAnnBMsg:
                    return "playing announcement...";
                default:
                    return String.Format("unknown call state {0}", cbCall.CurrentState);
            }
        }

        /// <summary>
        /// EndCauseInsufficientCredit shares its balance text with the direct-call
        /// EndCauseBalanceLow.
        /// </summary>
        public static string CallBackEndCauseToReadableString(Callback.EndCauseEnum endcause)
        {
            switch (endcause)
            {
                case Callback.EndCauseEnum.EndCauseBusy:
                    return "busy";
                case Callback.EndCauseEnum.EndCauseConnectionLost:
                    return "connection lost";
                case Callback.EndCauseEnum.EndCauseHotelAlarm:
                    return "the other party did not answer your call";
                case Callback.EndCauseEnum.EndCauseOtherPartyCleared:
                    return "the other party ended the call";
                case Callback.EndCauseEnum.EndCauseCleared:
                    return "you ended the call";
                case Callback.EndCauseEnum.EndCauseBackendError:
                    return "system failure";
                case Callback.EndCauseEnum.EndCauseNoSuchParty:
                    return "number does not exist";
                case Callback.EndCauseEnum.EndCauseInsufficientCredit:
                    return "balance too low";
                case Callback.EndCauseEnum.EndCauseNumberInvalid:
                    return "invalid number";
                default:
                    return String.Format("call ended due to unknown reason ({0})", endcause);
            }
        }

        /// <summary>
        /// App.m_window must be a MainWindow, otherwise the cast throws InvalidCastException.
        /// </summary>
        public static void Navigate(Type sourcePageType, object navigationParameter = null)
        {
            // Get a reference to the Frame object from the current instance of the MainWindow class
            Microsoft.UI.Xaml.Controls.Frame frame = ((MainWindow)App.m_window).contenFrame;

            // Navigate to the requested page
            frame.Navigate(sourcePageType, navigationParameter);
        }

        /// <summary>
        /// A single part holds 160 GSM or 70 UTF-16 characters; concatenated parts hold 153 or 67
        /// each because of the part header, so 3 GSM parts give 459 and 0 parts give 0.
        /// </summary>
        public static int MaxCharacterCount(bool Utf16, int NumberOfMessages)
        {
            if (!Utf16)
            {
                if (NumberOfMessages == 1)
                    return 160;
                else
                    return NumberOfMessages * 153;
            }
            else
            {
                if (NumberOfMessages == 1)
                    return 70;
                else
                    return NumberOfMessages * 67;
            }
        }

        /// <summary>
        /// Reports how many parts smsText needs, its counted length (iMessagePosition) and the
        /// capacity of those parts (iMessageSize), using the limits of MaxCharacterCount. A null
        /// smsText throws NullReferenceException.
        /// </summary>
        public static void SmsInfo(string smsText, out int iNrOfMessages, out int iMessagePosition, out int iMessageSize)
        {            
            int numChars = smsText.Length;
            
            int iLengthUtf8 = Encoding.UTF8.GetByteCount(smsText);

            // The encoding applies to the whole text: one character outside the GSM set switches
            // every part to the UTF-16 limits.
            if (!IsSmSUTF16(smsText))
            {
                int iNrOfExtendedChars = 0;
                for (int iChar = 0; iChar < numChars; iChar++)
                {
                    // GSM character map, extended chars:
                    //12 226 ^
                    //40 91[
                    //41 93]
                    //47 92\
                    //60 123{
                    //62 125}
                    //64 124|
                    //94 126~
                    //164 164€
                    if (smsText[iChar] == 12 || smsText[iChar] == '^' || smsText[iChar] == '{' || smsText[iChar] == '}' || smsText[iChar] == '\\' || smsText[iChar] == '[' || smsText[iChar] == '~' || smsText[iChar] == ']' || smsText[iChar] == '|' || smsText[iChar] == '€')
                    {
                        // only extended chars in the list count for 2 10bit characters
                        iNrOfExtendedChars++;
                    }
                }

                // Example: 150 characters with 6 extended ones count as 156 and fit one
                // 160-character part; 170 plain characters do not.
                if ((numChars + iNrOfExtendedChars) <= 160)
                {
                    iNrOfMessages = 1;
                    iMessageSize = 160;
                }
                else
                {
                    // each part of a concatenated message holds 153 characters
                    iNrOfMessages = (int)Math.Ceiling((double)(numChars + iNrOfExtendedChars) / (double)153);
                    // For 170 counted characters, ceil(170 / 153) = 2 parts with a capacity of
                    // 306.
                    iMessageSize = iNrOfMessages*153;
                }
                // Extended characters are included, so the 156 example reports 156, not 150.
                iMessagePosition = (numChars + iNrOfExtendedChars);
            }
            else
            {
                // Example: 100 characters exceed 70, so ceil(100 / 67) = 2 parts with a capacity
                // of 134. Length counts UTF-16 code units, so a surrogate pair counts as 2.
                if (numChars <= 70)
                {
                    iNrOfMessages = 1;
                    iMessageSize = 70;
                }
                else
                {
                    iNrOfMessages = (int)Math.Ceiling((double)(numChars) / (double)67);
                    iMessageSize = iNrOfMessages * 67;
                }

                iMessagePosition = numChars;
            }            
        }

        /// <summary>
        /// Returns true at the first character outside the listed codes, false for an empty string
        /// or when every character is listed. Code 96 (`) and anything above 255 force UTF-16, so
        /// "a`b" returns true.
        /// </summary>
        public static bool IsSmSUTF16(string sText)
        {
            for (int iChar = 0; iChar < sText.Length; iChar++)
            {
                int Asc = sText[iChar];
                switch (Asc)
                {
                    case 0:     // Null
                    case 10:    // Line Feed
                    case 12:    // Form Feed
                    case 13:    // Carriage Return
                    case >= 32 and <= 95:   // Space up to Low Line (_)
                    case >= 97 and <= 126:  // Latin Small Letter A up to Tilde (~)
                    case 161:   // Inverted Exclamation Mark (¡)
                    case 163:   // Pound Sign (£)
                    case 164:   // Currency Sign (¤)
                    case 165:   // Yen Sign (¥)
                    case 167:   // Section Sign (§)
                    case 191:   // Inverted Question Mark (¿)
                    case 196:   // Latin Capital Letter A with Diaeresis (Ä)
                    case 197:   // Latin Capital Letter A with Ring Above (Å)
                    case 198:   // Latin Capital Letter AE (Æ)
                    case 199:   // Latin Capital Letter C with Cedilla (Ç)
                    case 201:   // Latin Capital Letter E with Acute Accent (É)
                    case 209:   // Latin Capital Letter N with Tilde (Ñ)
                    case 214:   // Latin Capital Letter O with Diaeresis (Ö)
                    case 216:   // Latin Capital Letter O with Stroke (Ø)
                    case 220:   // Latin Capital Letter U with Diaeresis (Ü)
                    case 223:   // Latin Small Letter Sharp S (ß)
                    case 224:   // Latin Small Letter A with Grave Accent (à)
                    case 228:   // Latin Small Letter A with Diaeresis (ä)
                    case 229:   // Latin Small Letter A with Ring Above (å)
                    case 230:   // Latin Small Letter Ae (æ)
                    case 232:   // Latin Small Letter E with Grave Accent (è)
                    case 233:   // Latin Small Letter E with Acute Accent (é)
                    case 236:   // Latin Small Letter I with Grave Accent (ì)
                    case 241:   // Latin Small Letter N with Tilde (ñ)
                    case 242:   // Latin Small Letter O with Grave Accent (ò)
                    case 246:   // Latin Small Letter O with Diaeresis (ö)
                    case 248:   // Latin Small Letter O with Stroke (ø)
                    case 249:   // Latin Small Letter U with Grave Accent (ù)
                    case 252:   // Latin Small Letter U with Diaeresis (ü)
                        break;
                    default:
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Being async void, it returns to the caller at the first await; callers cannot await the
        /// close or catch its exceptions. A call made while a dialog is open is only logged and its
        /// message is dropped.
        /// </summary>
        public static async void MessageBoxRT(string Title, string Content)
        {
            if (Misc._MessageDialog == null)
            {
                Misc._MessageDialog = new ContentDialog()
                {
                    Title = Title,
                    Content = Content,
                    CloseButtonText = "OK"
                };
                // WinUI 3 requires a ContentDialog's XamlRoot to be set before ShowAsync.
                Misc._MessageDialog.XamlRoot = App.m_window.Content.XamlRoot;
                await Misc._MessageDialog.ShowAsync();
                // Cleared only after the dialog closes, so calls in between take the else branch.
                Misc._MessageDialog = null;
            }
            else
            {
                Debug.WriteLine("Messagebox already open, new message: "+ Content);
            }
        }
    }
}
