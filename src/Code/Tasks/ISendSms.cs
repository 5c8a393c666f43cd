/*
 * Callback for the result of sending an SMS; a failure also carries a description and the SMS
 * record.
 */
namespace WelbeTix.Code.Tasks
{
    public interface ISendSms
    {
        void Failed(object systemReference, object clientReference, string description, Dbs.History.Sms.Record smsRecord);
        void Success(object systemReference, object clientReference);
    }
}
