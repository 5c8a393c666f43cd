/*
 * Stores SMS message history in a per-user SQLite file and runs delete, read, insert and update
 * operations on it in the background. Each operation class has static Start overloads that build
 * an instance, return it through systemReference and launch an async void worker. That worker
 * opens the database, makes sure the History_Messages table exists, runs one statement, then
 * reports to the caller's interface through Success or Failed. Cancel takes that same
 * systemReference and nulls the stored interface, so the work still finishes but no callback is
 * made. Get, Insert and Update callbacks pass back this and the caller's clientReference so a
 * result can be matched to its request; Delete callbacks carry neither.
 */
using WelbeTix.Code;
using SQLite;
using System.Collections.Generic;
using System.IO;
using Vsn.Ng.LogTrace;
using static vsn.ng;
using static vsn.ng.logtrace;

namespace Dbs.History.Sms
{
    /// <summary>
    /// One row of History_Messages. sqlite-net maps each property to a column of the same name, and
    /// SQLite assigns SmsId on insert.
    /// </summary>
    [Table("History_Messages")]
    public class Record
    {
        [PrimaryKey, AutoIncrement]
        public int SmsId { get; set; }
        /// <summary>
        /// Stored as ticks, because every connection in this file is opened with
        /// storeDateTimeAsTicks set to true. The Get queries sort and take MAX() on this column.
        /// </summary>
        public System.DateTime Sent { get; set; }
        public string OtherParty { get; set; }
        /// <summary>
        /// OtherPartyId and OtherPartyType together select a conversation in the filtered Get and
        /// Delete overloads, but the summary Get queries group on OtherPartyId alone.
        /// </summary>
        public string OtherPartyId { get; set; }
        public short OtherPartyType { get; set; }
        public int CallType { get; set; }
        /// <summary>
        /// Changed after insert only through Update.Start, which rewrites this column for one
        /// SmsId.
        /// </summary>
        public int Status { get; set; }
        public string Text { get; set; }

        /// <summary>
        /// Lists every column except SmsId, one labelled field per line, with the lines joined by
        /// CRLF.
        /// </summary>
        public override string ToString()
        {
            return string.Format("Sent           : {0}\r\n" +
                                     "OtherParty     : {1}\r\n" +
                                     "OtherPartyId   : {2}\r\n" +
                                     "OtherPartyType : {3}\r\n" +
                                     "CallType       : {4}\r\n" +
                                     "Status         : {5}\r\n" +
                                     "Text           : {6}",
                                     Sent,
                                     OtherParty,
                                     OtherPartyId,
                                     OtherPartyType,
                                     CallType,
                                     Status,
                                     Text);

        }
    }

    /// <summary>
    /// Removes rows from History_Messages. The three public Start overloads differ only in the
    /// WHERE clause and arguments they hand to _Start.
    /// </summary>
    class Delete
    {
        /// <summary>
        /// Held for the life of the operation and cleared by Clear; Delete's callbacks do not pass
        /// it back.
        /// </summary>
        private object _ClientReference = null;
        /// <summary>
        /// Receives Success or Failed. It is null after Cancel or Clear, and every callback checks
        /// for null first, so a cleared interface silences any later report.
        /// </summary>
        private IDelete _Interface = null;
        /// <summary>
        /// Created by each Open call and dropped by Clear, so no connection object is shared
        /// between operations.
        /// </summary>
        private SQLiteAsyncConnection _SQLite;

        /// <summary>
        /// Deletes every message, since the statement has no WHERE clause.
        /// </summary>
        public static void Start(object clientReference, IDelete interFace, out object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                _Start(clientReference, interFace, out systemReference, "DELETE FROM History_Messages");
            }
        }
        /// <summary>
        /// Deletes one conversation: a row must match both otherPartyId and otherPartyType, and the
        /// two ? placeholders bind in that order.
        /// </summary>
        public static void Start(object clientReference, IDelete interFace, out object systemReference, string otherPartyId, short otherPartyType)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(otherPartyId), otherPartyId);
                TraceFunctionParameter(nameof(otherPartyType), otherPartyType);
                _Start(clientReference, interFace, out systemReference, "DELETE FROM History_Messages WHERE OtherPartyId = ? AND OtherPartyType = ?", otherPartyId, otherPartyType);

            }
        }
        /// <summary>
        /// Deletes a single message by its SmsId key. An id that matches no row still reports
        /// Success, because RunQuery only checks that no rows came back.
        /// </summary>
        public static void Start(object clientReference, IDelete interFace, out object systemReference, int smsId)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(smsId), smsId);
                _Start(clientReference, interFace, out systemReference, "Delete FROM History_Messages WHERE smsId = ?", smsId);
            }
        }
        /// <summary>
        /// Only nulls the interface; the statement already under way still runs to completion.
        /// systemReference must be the object a Delete.Start returned.
        /// </summary>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                Delete dbOp = systemReference as Delete;
                dbOp._Interface = null;
            }
        }
        /// <summary>
        /// systemReference is set before the worker starts, so the caller already holds a handle
        /// for Cancel. The worker is async void, so this call returns once its first await yields,
        /// and results arrive only through the interface.
        /// </summary>
        private static void _Start(object clientReference, IDelete interFace, out object systemReference, string query, params object[] args)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(query), query);
                Delete dbSmsOp = new Delete();
                dbSmsOp._ClientReference = clientReference;
                dbSmsOp._Interface = interFace;
                systemReference = dbSmsOp;
                dbSmsOp.Start(query, args);
            }
        }
        /// <summary>
        /// Runs Open, then RunQuery, and reports exactly one outcome: Success, Failed "Unable to
        /// delete", or Failed "Unable to open database". Each report happens under the
        /// synchronization lock inside a trace scope.
        /// </summary>
        private async void Start(string query, params object[] args)
        {
            bool success = await Open();
            if (success)
            {
                bool deleted = await RunQuery(query, args);
                if (deleted)
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            Trace(0, "Delete Succes");
                            if (_Interface != null)
                            {
                                _Interface.Success();
                            }
                        }
                    }
                }
                else
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            if (_Interface != null)
                            {
                                _Interface.Failed("Unable to delete");
                            }
                        }
                    }
                }
            }
            else
            {
                lock (synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        if (_Interface != null)
                        {
                            _Interface.Failed("Unable to open database");
                        }
                    }
                }
            }
            // Reached on every path, success or failure, so the interface and connection are
            // released once the operation ends.
            Clear();
        }

        /// <summary>
        /// Builds the file name from the current user's name in the app's local folder, so each
        /// user has a separate database. For example, user "a*b" becomes "a~b.sqlite", because '*'
        /// is not allowed in Windows file names. CreateTableAsync creates History_Messages when it
        /// is missing. Any exception is traced and turns into false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> Open()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    string username = WelbeTix.Code.Settings.Username;
                    username = username.Replace('*', '~');
                    string filename = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, username + ".sqlite");
                    _SQLite = new SQLiteAsyncConnection(filename, true);
                }
            }
            try
            {
                if (_SQLite != null)
                {
                    await _SQLite.CreateTableAsync<Record>();
                    return true;
                }
            }
            catch (System.Exception x)
            {
                Trace(x.Message);
            }
            return false;
        }
        /// <summary>
        /// A DELETE run through QueryAsync returns no rows, so an empty list means the statement
        /// ran. A non-empty result or an exception yields false.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> RunQuery(string query, params object[] args)
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    TraceFunctionParameter(nameof(query), query);
                }
            }
            try
            {
                List<Record> records = await _SQLite.QueryAsync<Record>(query, args);
                if (records.Count == 0)
                {
                    return true;
                }
            }
            catch (System.Exception x)
            {
                TraceFunctionParameter("Exception", x);
            }
            return false;
        }
        private void Clear()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    _ClientReference = null;
                    _Interface = null;
                    _SQLite = null;

                }
            }
        }
    }
    /// <summary>
    /// Reads message rows and hands the whole list to the interface. An empty list is still
    /// reported as Success.
    /// </summary>
    class Get
    {
        private object _ClientReference = null;
        private IGet _Interface = null;
        private SQLiteAsyncConnection _SQLite;

        /// <summary>
        /// Returns the latest message of each other party, newest conversation first, capped at
        /// 100. With a single MAX() aggregate, SQLite takes the bare columns from the row that
        /// holds the maximum, so smsid, text and the rest belong to that latest message. Example:
        /// party A at 10:00 and 12:00 and party B at 11:00 gives A(12:00) then B(11:00).
        /// </summary>
        public static void Start(object clientReference, IGet interFace, out object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                _Start(clientReference, interFace, out systemReference, "SELECT otherParty, otherPartyId, otherPartyType, MAX(sent) AS sent, smsid, calltype, status, text FROM History_Messages GROUP BY otherpartyId ORDER BY sent DESC LIMIT 100");
            }
        }

        /// <summary>
        /// Returns the full history of one conversation, newest first, with no row limit.
        /// </summary>
        public static void Start(object clientReference, IGet interFace, out object systemReference, string otherPartyId, short otherPartyType)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(otherPartyId), otherPartyId);
                TraceFunctionParameter(nameof(otherPartyType), otherPartyType);
                _Start(clientReference, interFace, out systemReference, "SELECT otherParty, otherPartyId, otherPartyType, sent, smsid, calltype, status, text FROM History_Messages WHERE OtherPartyId = ? AND OtherPartyType = ? ORDER BY sent DESC", otherPartyId, otherPartyType);
            }
        }

        /// <summary>
        /// Same per-party summary as the parameterless overload, but the row cap is bound to
        /// maxCount instead of the fixed 100.
        /// </summary>
        public static void Start(object clientReference, IGet interFace, out object systemReference, int maxCount)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(maxCount), maxCount);
                _Start(clientReference, interFace, out systemReference, "SELECT otherParty, otherPartyId, otherPartyType, MAX(sent) AS sent, smsid, calltype, status, text FROM History_Messages GROUP BY otherPartyId ORDER BY sent DESC LIMIT ?", maxCount);
            }
        }
        /// <summary>
        /// Only nulls the interface; the query still runs. systemReference must be the object a
        /// Get.Start returned.
        /// </summary>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                Get dbOp = systemReference as Get;
                dbOp._Interface = null;
            }
        }
        /// <summary>
        /// Same sequence as Delete._Start: fill the instance, hand it out as systemReference, then
        /// launch the async worker.
        /// </summary>
        private static void _Start(object clientReference, IGet interFace, out object systemReference, string query, params object[] args)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(query), query);
                Get dbSmsOp = new Get();
                dbSmsOp._ClientReference = clientReference;
                dbSmsOp._Interface = interFace;
                systemReference = dbSmsOp;
                dbSmsOp.Start(query, args);
            }
        }
        /// <summary>
        /// A null list from RunQuery means the query threw, and it becomes Failed. Any list, even
        /// an empty one, becomes Success with its records, and the record count is traced first.
        /// </summary>
        private async void Start(string query, params object[] args)
        {
            bool success = await Open();
            if (success)
            {
                List<Record> records = await RunQuery(query, args);
                if (records == null)
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            if (_Interface != null)
                            {
                                _Interface.Failed(this, _ClientReference, "Unable to retrieve sms history");
                            }
                        }
                    }
                }
                else
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            TraceFunctionParameter("recordcount", records.Count);
                            if (_Interface != null)
                            {
                                _Interface.Success(this, _ClientReference, records);
                            }
                        }
                    }
                }
            }
            else
            {
                lock (synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        if (_Interface != null)
                        {
                            _Interface.Failed(this, _ClientReference, "Unable to open database");
                        }
                    }
                }
            }
            Clear();
        }

        /// <summary>
        /// Same per-user file rule and table check as Delete.Open, with the connection built under
        /// the lock.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> Open()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    string username = WelbeTix.Code.Settings.Username;
                    username = username.Replace('*', '~');
                    string filename = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, username + ".sqlite");
                    _SQLite = new SQLiteAsyncConnection(filename, true);
                }
            }
            try
            {
                if (_SQLite != null)
                {
                    await _SQLite.CreateTableAsync<Record>();
                    return true;
                }
            }
            catch (System.Exception x)
            {
                Trace(x.Message);
            }
            return false;
        }
        /// <summary>
        /// Returns null instead of throwing, so the worker can tell a failed query from an empty
        /// result.
        /// </summary>
        private async System.Threading.Tasks.Task<List<Record>> RunQuery(string query, params object[] args)
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    TraceFunctionParameter(nameof(query), query);
                }
            }
            try
            {
                return await _SQLite.QueryAsync<Record>(query, args);
            }
            catch (System.Exception x)
            {
                TraceFunctionParameter("Exception", x);
            }
            return null;
        }
        private void Clear()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    _ClientReference = null;
                    _Interface = null;
                    _SQLite = null;
                }
            }
        }
    }
    /// <summary>
    /// Adds one message and reports the SmsId that SQLite assigned to it.
    /// </summary>
    class Insert
    {
        private object _ClientReference = null;
        private IInsert _Interface = null;
        private SQLiteAsyncConnection _SQLite;
        /// <summary>
        /// Filled by Start before the worker runs. After InsertAsync, sqlite-net writes the
        /// auto-increment key back into SmsId, which the Success callback then reads.
        /// </summary>
        private Record _SmsRecord = new Record();

        /// <summary>
        /// Here interFace comes before clientReference, unlike in Delete and Get. Every column
        /// value is copied into _SmsRecord, and SmsId is left for SQLite to fill.
        /// </summary>
        public static void Start(IInsert interFace, object clientReference, out object systemReference, System.DateTime sent, string otherParty, string otherPartyId, short otherPartyType, int callType, int status, string text)
        {
            using (CLogTrace.FunctionEntry())
            {
                Insert dbOp = new Insert();
                dbOp._ClientReference = clientReference;
                dbOp._Interface = interFace;
                dbOp._SmsRecord.Sent = sent;
                dbOp._SmsRecord.OtherParty = otherParty;
                dbOp._SmsRecord.OtherPartyId = otherPartyId;
                dbOp._SmsRecord.OtherPartyType = otherPartyType;
                dbOp._SmsRecord.CallType = callType;
                dbOp._SmsRecord.Status = status;
                dbOp._SmsRecord.Text = text;
                systemReference = dbOp;
                dbOp.Start();
            }
        }
        /// <summary>
        /// Clears both the interface and the client reference; the insert itself still goes ahead.
        /// </summary>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                Insert dbOp = systemReference as Insert;
                dbOp._Interface = null;
                dbOp._ClientReference = null;
            }
        }
        /// <summary>
        /// Success carries _SmsRecord.SmsId, already filled by InsertAsync. Close runs after either
        /// insert outcome, but only once Open has succeeded.
        /// </summary>
        private async void Start()
        {
            bool success = await Open();
            if (success)
            {
                bool inserted = await InsertSms();
                if (inserted)
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            Trace("Insert Sms Success");
                            if (_Interface != null)
                            {
                                _Interface.Success(this, _ClientReference, _SmsRecord.SmsId);
                            }
                        }
                    }
                }
                else
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            if (_Interface != null)
                            {
                                _Interface.Failed(this, _ClientReference, "Insert Sms Failed");
                            }
                        }
                    }
                }
                Close();
            }
            else
            {
                lock (synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        if (_Interface != null)
                        {
                            _Interface.Failed(this, _ClientReference, "Unable to open database");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same path rule as the other Open methods, but the connection is built without taking the
        /// synchronization lock.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> Open()
        {
            string username = WelbeTix.Code.Settings.Username;
            username = username.Replace('*', '~');

            try
            {
                string filename = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, username + ".sqlite");
                _SQLite = new SQLiteAsyncConnection(filename, true);
                if (_SQLite != null)
                {
                    await _SQLite.CreateTableAsync<Record>();
                    return true;
                }
            }
            catch (System.Exception x)
            {
                Trace(x.Message);
            }
            return false;
        }

        /// <summary>
        /// Any exception from InsertAsync, such as a constraint error, is traced and returns false,
        /// which the worker reports as "Insert Sms Failed".
        /// </summary>
        private async System.Threading.Tasks.Task<bool> InsertSms()
        {
            if (_SQLite != null)
            {
                try
                {
                    await _SQLite.InsertAsync(_SmsRecord);
                    return true;
                }
                catch (System.Exception x)
                {
                    Trace(x.Message);
                }
            }
            return false;
        }
        /// <summary>
        /// Drops only the connection reference; the interface and client reference keep their
        /// values.
        /// </summary>
        private void Close()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (_SQLite != null)
                    {
                        _SQLite = null;
                    }
                }
            }
        }
    }
    /// <summary>
    /// Changes the Status of one message, identified by SmsId.
    /// </summary>
    class Update
    {
        private object _ClientReference = null;
        private IUpdate _Interface = null;
        private SQLiteAsyncConnection _SQLite;

        /// <summary>
        /// status is passed before smsId to match the order of the ? placeholders, SET first and
        /// then WHERE.
        /// </summary>
        public static void Start(IUpdate interFace, object clientReference, out object systemReference, int smsId, int status)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(status), status);
                _Start(clientReference, interFace, out systemReference, "UPDATE History_Messages SET Status = ? WHERE smsId = ?",
                       status, smsId);
            }
        }
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                Update dbOp = systemReference as Update;
                dbOp._Interface = null;
                dbOp._ClientReference = null;
            }
        }

        /// <summary>
        /// Same sequence as Delete._Start. clientReference is also forwarded to the worker, which
        /// uses that argument in its callbacks.
        /// </summary>
        private static void _Start(object clientReference, IUpdate interFace, out object systemReference, string query, params object[] args)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(query), query);
                Update dbOp = new Update();
                dbOp._Interface = interFace;
                dbOp._ClientReference = clientReference;
                systemReference = dbOp;
                dbOp.Start(clientReference, query, args);
            }
        }
        /// <summary>
        /// An open failure and a statement failure both report the same "Updating Sms Failed" text,
        /// so the caller cannot tell them apart from the message.
        /// </summary>
        private async void Start(object clientReference, string query, params object[] args)
        {
            bool success = await Open();
            if (success)
            {
                bool updated = await RunQuery(query, args);
                if (updated)
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            Trace("Updating Sms Success");
                            if (_Interface != null)
                            {
                                _Interface.Success(this, clientReference);
                            }
                        }
                    }
                }
                else
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            if (_Interface != null)
                            {
                                _Interface.Failed(this, clientReference, "Updating Sms Failed");
                            }
                        }
                    }
                }
                Close();
            }
            else
            {
                lock (synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        if (_Interface != null)
                        {
                            _Interface.Failed(this, clientReference, "Updating Sms Failed");
                        }
                    }
                }
            }
        }

        private async System.Threading.Tasks.Task<bool> Open()
        {
            string username = WelbeTix.Code.Settings.Username;
            username = username.Replace('*', '~');

            try
            {
                string filename = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, username + ".sqlite");
                _SQLite = new SQLiteAsyncConnection(filename, true);
                if (_SQLite != null)
                {
                    await _SQLite.CreateTableAsync<Record>();
                    return true;
                }
            }
            catch (System.Exception x)
            {
                Trace(x.Message);
            }
            return false;
        }

        /// <summary>
        /// As in Delete, the UPDATE runs through QueryAsync and returns no rows, so an empty list
        /// counts as success. An smsId that matches nothing also gives an empty list and reports
        /// Success.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> RunQuery(string query, params object[] args)
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    TraceFunctionParameter(nameof(query), query);
                }
            }
            try
            {
                List<Record> records = await _SQLite.QueryAsync<Record>(query, args);
                if (records.Count == 0)
                {
                    return true;
                }
            }
            catch (System.Exception x)
            {
                TraceFunctionParameter("Exception", x);
            }
            return false;
        }
        private void Close()
        {
            lock (synchronization)
            {
                using (CLogTrace.FunctionEntry())
                {
                    if (_SQLite != null)
                    {
                        _SQLite = null;
                    }
                }
            }
        }
    }
}
