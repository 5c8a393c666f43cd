namespace WelbeTix.Code
{
    /// <summary>
    /// Type of a history entry, stored as int in the CallType column of the call history (History_Calls)
    /// and of the SMS history (History_Messages).
    /// </summary>
    public enum ECallType
    {
        /// <summary>VoIP call (the call history shows the call icon).</summary>
        Mobile = 1,

        /// <summary>Callback call: the service calls the A number and connects it to the B number.</summary>
        Callback = 2,

        /// <summary>Geo call (the call history shows the geo-call icon).</summary>
        GeoCall = 3,

        /// <summary>SMS sent by this client.</summary>
        Sent = 4
    }
}
