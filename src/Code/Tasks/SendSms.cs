/*
 * Records an outgoing SMS in the history store, sends it, then writes the send result back to that
 * record, reporting the outcome to an ISendSms caller. Start fills a Dbs.History.Sms.Record and
 * inserts it. A successful insert triggers the actual send. Either send result triggers a status
 * update. The update callbacks finally call the caller's Failed or Success. Each step is
 * asynchronous and calls back into this same instance, so _smsRecord, _FailedDescription and
 * _InterFace carry state across the whole chain. Cancel only clears _InterFace, which silences the
 * final reporting.
 */
using System;
using Vsn.Ng.LogTrace;
using Vsn.Vccb;
using VoipCommonCodeBase.Extendable;
using Vsn.Vccb.Session;
using Vsn.Vccb.Session.Messaging;



namespace WelbeTix.Code.Tasks
{
    public class SendSms : Dbs.History.Sms.IInsert, Dbs.History.Sms.IUpdate, ISms
    {
        /// <summary>
        /// Internal failed description.
        /// </summary>
        private string _FailedDescription;

        /// <summary>
        /// Internal interface pointer.
        /// </summary>
        private ISendSms _InterFace;

        /// <summary>
        /// Start.
        /// </summary>
        /// <param name="interFace">Interface.</param>
        /// <param name="clientReference">The client reference.</param>
        /// <param name="systemReference">The system reference.</param>
        /// <param name="Destination">Destination.</param>
        /// <param name="SmsBody">Sms body.</param>
        public static void Start(ISendSms interFace, object clientReference, out object systemReference, Contact contact, string Destination, string SmsBody)
        {
            using (CLogTrace.FunctionEntry())
            {
                // One instance is created per message and serves as the callback target for every
                // later step.
                SendSms me = new SendSms();

                me._InterFace = interFace;

                // Populate sms history record.
                me._smsRecord.Sent = DateTime.Now;
                me._smsRecord.OtherParty = Destination;
                me._smsRecord.OtherPartyId = contact.Name;
                me._smsRecord.OtherPartyType = Convert.ToInt16(contact.eContactType);
                me._smsRecord.CallType = Convert.ToInt32(ECallType.Sent);
                // Status starts at 0, and IUpdate.Success treats 0 as success and any other value
                // as failure.
                me._smsRecord.Status = 0;
                me._smsRecord.Text = SmsBody;

                object systemRef;
                // The insert's own system reference is not kept. Passing me routes the outcome to
                // the IInsert.Failed and IInsert.Success handlers.
                Dbs.History.Sms.Insert.Start(me, clientReference, out systemRef, me._smsRecord.Sent, me._smsRecord.OtherParty, me._smsRecord.OtherPartyId, me._smsRecord.OtherPartyType, me._smsRecord.CallType, me._smsRecord.Status, me._smsRecord.Text);
                // The caller receives this instance, and Cancel expects exactly this object back.
                systemReference = me;
            }
        }

        /// <summary>
        /// Cancel.
        /// </summary>
        /// <param name="systemReference">The system reference.</param>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                SendSms me = systemReference as SendSms;

                // Pending insert, send and update steps still run. Only the handlers that check
                // _InterFace for null stop reporting to the caller.
                me._InterFace = null;
            }
        }

        
        /// <summary>
        /// Internal sms history record.
        /// </summary>
        private Dbs.History.Sms.Record _smsRecord = new Dbs.History.Sms.Record();

        private SendSms()
        {
            using (CLogTrace.FunctionEntry())
            {
          
            }
        }

        #region Dbs.History.Sms.IInsert interface methods.
        void Dbs.History.Sms.IInsert.Failed(object systemReference, object clientReference, string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                // A database insert failure is reported with the store's error text before any SMS
                // is sent.
                if (_InterFace != null)
                {
                    _InterFace.Failed(this, clientReference, error, _smsRecord);
                }
            }
        }

        void Dbs.History.Sms.IInsert.Success(object systemReference, object clientReference, int smsId)
        {
            using (CLogTrace.FunctionEntry())
            {
                // The generated id is kept so the later status update targets the same history
                // row.
                _smsRecord.SmsId = smsId;

                Vsn.Vccb.Session.Messaging.Sms sms = new Vsn.Vccb.Session.Messaging.Sms(vccb.connection, vccb.account);
                // The message is sent only after its history row exists. The result arrives
                // through this instance's ISms handlers.
                sms.Start(clientReference, _smsRecord.OtherParty, _smsRecord.Text, this);
            }
        }
        #endregion

        #region Vsn.Vccb.Session.Messaging.ISms interface methods.
        void Vsn.Vccb.Session.Messaging.ISms.Failed(object clientReference, string description, Vsn.Vccb.Session.Messaging.Sms.SmsResultEnum smsResult)
        {
            using (CLogTrace.FunctionEntry())
            {

                _smsRecord.Status = Convert.ToInt32(smsResult);
                // The send failure text is saved because the caller is only told after the status
                // update completes, in IUpdate.Success.
                _FailedDescription = description;

                object systemReference;
                // The numeric result is written to the history row. The caller hears about it from
                // the IUpdate handlers.
                Dbs.History.Sms.Update.Start(this, clientReference, out systemReference, _smsRecord.SmsId, Convert.ToInt32(smsResult));
            }
        }

        void Vsn.Vccb.Session.Messaging.ISms.Success(object clientReference, Vsn.Vccb.Session.Messaging.Sms.SmsResultEnum smsResult)
        {
            using (CLogTrace.FunctionEntry())
            {
                // The send result becomes the stored status, so IUpdate.Success decides success or
                // failure from its numeric value.
                _smsRecord.Status = Convert.ToInt32(smsResult);

                object systemReference;
                Dbs.History.Sms.Update.Start(this, clientReference, out systemReference, _smsRecord.SmsId, Convert.ToInt32(smsResult));
            }
        }
        #endregion

        #region Dbs.History.Sms.IUpdate interface methods.

        void Dbs.History.Sms.IUpdate.Failed(object systemReference, object clientReference, string error)
        {
            using (CLogTrace.FunctionEntry())
            {
                if (_InterFace != null)
                {
                    // If the status update fails, the database error is reported instead of the
                    // send result.
                    _InterFace.Failed(this, clientReference, error, _smsRecord);
                }
            }
        }

        void Dbs.History.Sms.IUpdate.Success(object systemReference, object clientReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                if (_InterFace != null)
                {
                    // A nonzero Status means ISms.Failed or ISms.Success stored a nonzero result.
                    // It is reported with the description saved in ISms.Failed, if any.
                    if (_smsRecord.Status != 0)
                    {
                        _InterFace.Failed(this, clientReference, _FailedDescription, _smsRecord);
                    }
                    else
                    {
                        _InterFace.Success(this, clientReference);
                    }

                }

            }
        }

        #endregion
    }
}
