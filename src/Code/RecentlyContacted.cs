/*
 * Wraps either a call-history record or an SMS-history record so both can be listed together as
 * recent contacts through one set of properties. Each constructor sets one record; every property
 * reads the call record when present, else the SMS record, and throws when neither is set.
 */
using Dbs.History.Call;
using Dbs.History.Sms;
using System;

namespace WelbeTix.Code
{
    public class RecentlyContacted
    {
        private Dbs.History.Call.Record _call;
        private Dbs.History.Sms.Record _sms;

        /// <summary>
        /// Passing null leaves both records unset, so every property then throws.
        /// </summary>
        public RecentlyContacted(Dbs.History.Call.Record call)
        {
            _call = call;
        }

        public RecentlyContacted(Dbs.History.Sms.Record sms)
        {
            _sms = sms;
        }

        /// <summary>
        /// Call start time for calls, send time for messages.
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                if (_call != null)
                {
                    return _call.CallStart;
                }
                else if (_sms != null)
                {
                    return _sms.Sent;
                }
                else
                {
                    throw new Exception("All objects are null");
                }
            }
        }

        public string OtherPartyId
        {
            get
            {
                if (_call != null)
                {
                    return _call.OtherPartyId;
                }
                else if (_sms != null)
                {
                    return _sms.OtherPartyId;
                }
                else
                {
                    throw new Exception("All objects are null");
                }
            }
        }

        /// <summary>
        /// Type code of the other party, taken unchanged from whichever record is set.
        /// </summary>
        public short OtherPartyType
        {
            get
            {
                if (_call != null)
                {
                    return _call.OtherPartyType;
                }
                else if (_sms != null)
                {
                    return _sms.OtherPartyType;
                }
                else
                {
                    throw new Exception("All objects are null");
                }
            }
        }
    }
}
