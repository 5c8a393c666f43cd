// Stand-in for the maker's VoIP SDK: the protocol message types of the maker's servers that the app names.
using System.Collections.Generic;

namespace Messages
{
    public static class UserServerMessage
    {
        public enum EAddPhoneNumberResult { eatheInvalidNumber = 1, eatheMaximumNumberReached = 2, eatheExistingNumber = 3 }
    }

    public static class VerificationServerMessage
    {
        public static class Result
        {
            public enum EResultCode { }
        }
    }
}

namespace Messages.UserAccountMessage
{
    public class UserAccountMessage
    {
        /// <summary>A message field: its Value, and usable as that value.</summary>
        public sealed class Field<T>
        {
            public Field(T value) { Value = value; }

            public T Value { get; }

            public static implicit operator T(Field<T> field) => field == null ? default : field.Value;
        }

        // The app reads these as numbers (0 other, 3 mobile): eMobile keeps its value.
        public enum EPhoneNrType { eOther, eMobile = 3 }

        /// <summary>A contact from the user's account on the maker's server.</summary>
        public class VoipClientContact
        {
            public Field<string> m_sFirstName;
            public Field<string> m_sMiddleName;
            public Field<string> m_sLastName;
            public Field<string> m_sCompanyName;
            public List<Field<string>> m_asPhoneNumber = new List<Field<string>>();
            public List<Field<EPhoneNrType>> m_aePhoneNrType = new List<Field<EPhoneNrType>>();

            internal static VoipClientContact Create(string firstName, string lastName, string phoneNumber)
            {
                var contact = new VoipClientContact
                {
                    m_sFirstName = new Field<string>(firstName),
                    m_sLastName = new Field<string>(lastName),
                };
                contact.m_asPhoneNumber.Add(new Field<string>(phoneNumber));
                contact.m_aePhoneNrType.Add(new Field<EPhoneNrType>(EPhoneNrType.eOther));
                return contact;
            }
        }
    }
}
