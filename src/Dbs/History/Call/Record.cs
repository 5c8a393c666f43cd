/*
 * Defines the History_Calls row that sqlite-net maps to and from the table, used by all three
 * operations. Property names are the column names the SELECTs refer to.
 */
using SQLite;
using System;

namespace Dbs.History.Call
{
    [Table("History_Calls")]
    public class Record
    {
        /// <summary>
        /// The database assigns this key. Inserted records leave it at 0, and the delete-by-CallId
        /// query targets it.
        /// </summary>
        [PrimaryKey, AutoIncrement]
        public int CallId { get; set; }
        public DateTime CallStart { get; set; }
        public string OtherParty { get; set; }
        public string OtherPartyId { get; set; }
        public short OtherPartyType { get; set; }
        public int CallType { get; set; }
        public int EndCause { get; set; }
        public uint Duration { get; set; }
        public long Charge { get; set; }
        public string ANumber { get; set; }
        public override string ToString()
        {
            // Multi-line dump with one field per CRLF-ended line, meant for trace output. CallId
            // is not included.
            return $"CallStart        : {CallStart}\r\nOtherParty     : {OtherParty}\r\nOtherPartyId   : {OtherPartyId}\r\nOtherPartyType : {OtherPartyType}\r\nCallType       : {CallType}\r\nEndCause       : {EndCause}\r\nDuration       : {Duration}\r\nCharge\t\t\t: {Charge}\r\nANumber\t\t: {ANumber}\r\n";
        }
    }
}
