/*
 * Callback contracts for SMS other-party settings: a read yields the other-party string or an
 * error, an insert yields an SMS id, and an update reports plain success.
 */
namespace Dbs.Settings.SmsOtherParty
{
    internal interface IGet
    {
        void Failed(string error);
        void Success(string OtherParty);
    }

    /// <summary>
    /// Unlike the read callback, the insert and update callbacks carry two reference objects on
    /// both success and failure.
    /// </summary>
    internal interface IInsert
    {
        void Failed(object systemReference, object clientReference, string error);
        void Success(object systemReference, object clientReference, int smsId);
    }

    internal interface IUpdate
    {
        void Failed(object systemReference, object clientReference, string error);
        void Success(object systemReference, object clientReference);
    }
}
