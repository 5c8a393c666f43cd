// Stand-in for the maker's VoIP SDK: the maker's servers (caller-ID add/delete, caller-ID verification, labels,
// feedback, SMS, auto-login). Each answers through the callback interface or event the app passes in, from another
// thread, a little later; a cancelled request does not answer.
using System;
using System.Collections.Generic;
using Vsn.Enums;
using Vsn.Vccb;
using Vsn.Vccb.Account.Profile;
using Vsn.Vccb.Labels;
using AddResult = Messages.UserServerMessage.EAddPhoneNumberResult;
using EResultCode = Messages.VerificationServerMessage.Result.EResultCode;

namespace Vsn.Vccb.Portal.ConnectionServer.UserServer
{
    public interface IAddPhoneNr
    {
        void IAddPhoneNrSuccess(object systemReference, object clientReference, string phonenumber, bool verified);
        void IAddPhoneNrFailed(object systemReference, object clientReference, string description, int error);
    }

    public interface IDeletePhoneNr
    {
        void IDeletePhoneNrSuccess(object systemReference, object clientReference);
        void IDeletePhoneNrFailed(object systemReference, object clientReference, string description);
    }

    /// <summary>Registers a caller ID with the user server. Success hands back the number in international
    /// digits (no "+") and unverified; the app adds it to vccb.account.PhoneNrs itself.</summary>
    public static class AddPhoneNr
    {
        public static bool Start(IAddPhoneNr itf, object clientReference, ref object systemReference, string username,
            string phoneNr, PhoneNrInfo.EPhoneNrType type, EPlatform platform)
        {
            if (itf == null || string.IsNullOrEmpty(username)) return false;
            var request = new Request();
            systemReference = request;
            string digits = Request.Digits(phoneNr);
            request.Answer(() =>
            {
                if (digits.Length < 6)
                    itf.IAddPhoneNrFailed(request, clientReference, "EAddPhoneNumberResult." + AddResult.eatheInvalidNumber, (int)AddResult.eatheInvalidNumber);
                else if (vccb.account.PhoneNrs.Exists(p => Request.Digits(p.PhoneNr) == digits))
                    itf.IAddPhoneNrFailed(request, clientReference, "EAddPhoneNumberResult." + AddResult.eatheExistingNumber, (int)AddResult.eatheExistingNumber);
                else
                {
                    CAccount.ServerPhoneNrs(username).Add(new PhoneNrInfo { PhoneNr = "+" + digits, PhoneNrType = type });
                    itf.IAddPhoneNrSuccess(request, clientReference, digits, false);
                }
            });
            return true;
        }

        public static void Cancel(object systemReference) => Request.Cancel(systemReference);
    }

    /// <summary>Removes a caller ID at the user server; the app removes it from vccb.account.PhoneNrs itself.</summary>
    public static class DeletePhoneNr
    {
        public static bool Start(IDeletePhoneNr itf, object clientReference, ref object systemReference, string username, string phoneNr)
        {
            if (itf == null || string.IsNullOrEmpty(username)) return false;
            var request = new Request();
            systemReference = request;
            request.Answer(() =>
            {
                CAccount.ServerPhoneNrs(username).RemoveAll(p => Request.Digits(p.PhoneNr) == Request.Digits(phoneNr));
                itf.IDeletePhoneNrSuccess(request, clientReference);
            });
            return true;
        }

        public static void Cancel(object systemReference) => Request.Cancel(systemReference);
    }
}

namespace Vsn.Vccb.Portal.ConnectionServer.UserServer.VerificationServer
{
    public interface INarrator
    {
        void INarratorSuccess(object systemReference, object clientReference);
        void INarratorFailed(object systemReference, object clientReference, EResultCode eResultCode, string description);
    }

    public interface ISms
    {
        void ISmsSuccess(object systemReference, object clientReference);
        void ISmsFailed(object systemReference, object clientReference, Sms.EError eError, EResultCode eResultCode, string description);
    }

    public interface IValidateCode
    {
        void IValidateCodeSuccess(object systemReference, object clientReference);
        void IValidateCodeFailed(object systemReference, object clientReference, ValidateCode.EError eError, string description);
    }

    /// <summary>Has a verification code read out by phone.</summary>
    public static class Narrator
    {
        public static bool Start(INarrator itf, object clientReference, out object systemReference, string username, string phoneNr, int productNr)
        {
            var request = new Request();
            systemReference = request;
            if (itf == null || string.IsNullOrEmpty(username)) return false;
            request.Answer(() => itf.INarratorSuccess(request, clientReference), 1500);
            return true;
        }

        public static void Cancel(object systemReference) => Request.Cancel(systemReference);
    }

    /// <summary>Has a verification code sent by text message.</summary>
    public static class Sms
    {
        public enum EError { eInvalidMobileNr }

        public static bool Start(ISms itf, object clientReference, out object systemReference, string username, string phoneNr, int productNr)
        {
            var request = new Request();
            systemReference = request;
            if (itf == null || string.IsNullOrEmpty(username)) return false;
            request.Answer(() => itf.ISmsSuccess(request, clientReference));
            return true;
        }

        public static void Cancel(object systemReference) => Request.Cancel(systemReference);
    }

    /// <summary>Checks the code the user typed; the stand-in's server accepts any code of 4 to 8 digits.</summary>
    public static class ValidateCode
    {
        public enum EError { eInvalidCode }

        public static bool Start(IValidateCode itf, object clientReference, out object systemReference, string username, string phoneNr,
            int productNr, string code)
        {
            var request = new Request();
            systemReference = request;
            if (itf == null || string.IsNullOrEmpty(username)) return false;
            bool valid = code != null && code.Length >= 4 && code.Length <= 8 && Request.Digits(code) == code;
            request.Answer(() =>
            {
                if (valid)
                {
                    CAccount.ServerPhoneNrs(username).ForEach(p => p.Verified |= Request.Digits(p.PhoneNr) == Request.Digits(phoneNr));
                    itf.IValidateCodeSuccess(request, clientReference);
                }
                else itf.IValidateCodeFailed(request, clientReference, EError.eInvalidCode, "Invalid code");
            });
            return true;
        }

        public static void Cancel(object systemReference) => Request.Cancel(systemReference);
    }
}

namespace Vsn.Vccb.Labels
{
    public class LabelItem
    {
        public int WxxProduct { get; set; }
        public string Description { get; set; }
    }

    public class LabelList : List<LabelItem> { }
}

namespace Vsn.Vccb.Session.Account
{
    /// <summary>Asks the account server for the product labels (names of the providers).</summary>
    public class LabelQuery
    {
        public interface ILabelQuery
        {
            void Success(LabelList labelList);
            void Failed(string Error);
        }

        public void Start(ILabelQuery itf)
        {
            new Request().Answer(() =>
            {
                if (!vccb.account.IsLoggedOn)
                {
                    itf.Failed("Not signed in");
                    return;
                }
                itf.Success(new LabelList
                {
                    new LabelItem { WxxProduct = vccb.account.WxxProductNr, Description = global::vsn.ng.ApplicationName },
                });
            });
        }
    }
}

namespace Vsn.Vccb.Session
{
    public class SendFeedback
    {
        public interface ISendFeedback
        {
            void Success();
            void Failed(string Error);
        }

        private readonly CConnection _Connection;
        private Request _Request;

        public SendFeedback(CConnection connection) { _Connection = connection; }

        public bool Start(string username, int issueType, string description, ISendFeedback itf)
        {
            if (itf == null || _Connection == null) return false;
            _Request = new Request();
            global::vsn.ng.logtrace.Trace("feedback from {0} (issue type {1}) to {2}: {3}", username, issueType, _Connection.Server, description);
            _Request.Answer(() =>
            {
                if (vccb.account.IsLoggedOn) itf.Success();
                else itf.Failed("Not signed in");
            }, 1000);
            return true;
        }

        public void Cancel() => Request.Cancel(_Request);
    }
}

namespace Vsn.Vccb.Session.Messaging
{
    public interface ISms
    {
        void Failed(object clientReference, string description, Sms.SmsResultEnum smsResult);
        void Success(object clientReference, Sms.SmsResultEnum smsResult);
    }

    /// <summary>Sends one text message; a sent message is then handed to the IStorage that vccb.Start received.</summary>
    public class Sms
    {
        public enum SmsResultEnum { Success = 0, Failed = 1, InvalidNumber = 2, ConnectionLost = 3 }

        private readonly CConnection _Connection;
        private readonly CAccount _Account;

        public Sms(CConnection connection, CAccount account)
        {
            _Connection = connection;
            _Account = account;
        }

        public bool Start(object clientReference, string destination, string text, ISms itf)
        {
            if (itf == null) return false;
            new Request().Answer(() =>
            {
                if (_Connection == null || _Account == null || !_Account.IsLoggedOn)
                    itf.Failed(clientReference, "Not signed in", SmsResultEnum.ConnectionLost);
                else if (Request.Digits(destination).Length < 6)
                    itf.Failed(clientReference, "Invalid number", SmsResultEnum.InvalidNumber);
                else if (string.IsNullOrEmpty(text))
                    itf.Failed(clientReference, "Empty message", SmsResultEnum.Failed);
                else
                {
                    itf.Success(clientReference, SmsResultEnum.Success);
                    vccb.Storage?.Store(this);
                }
            }, 1000);
            return true;
        }
    }
}

namespace Vsn.Ng.Connections.AutoLogin
{
    /// <summary>Gets a signed-in web address (e.g. to buy credit) on the connection server the app chose.</summary>
    public class AutoLogin
    {
        public class AutoLoginEventArgs : EventArgs
        {
            internal AutoLoginEventArgs(string url) { AutoLoginUrl = url; }

            public string AutoLoginUrl { get; }
        }

        private readonly string _Username;
        private readonly string _PasswordHash;
        private readonly int _ProductNr;

        public AutoLogin(string username, string passwordHash, int productNr)
        {
            _Username = username;
            _PasswordHash = passwordHash;
            _ProductNr = productNr;
        }

        public event EventHandler<AutoLoginEventArgs> AutoLoginCompleted;

        public void Start()
        {
            new Request().Answer(() => AutoLoginCompleted?.Invoke(this, new AutoLoginEventArgs(Url())));
        }

        private string Url()
        {
            string server = vccb.connection?.Server;
            if (string.IsNullOrEmpty(server) || string.IsNullOrEmpty(_Username) || string.IsNullOrEmpty(_PasswordHash))
                return string.Empty;
            string token = global::vsn.ng.encryption.md5.Get($"{_Username}:{_PasswordHash}:{_ProductNr}").Hash;
            return $"https://{server}/autologin?user={Uri.EscapeDataString(_Username)}&product={_ProductNr}&token={token}";
        }
    }
}
