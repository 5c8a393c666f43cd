/*
 * Keeps a lookup from OtherPartyId to an OtherParty value in the Settings_OtherParty table, in the
 * same per-user SQLite file name used by the SMS history. Get, Insert and Update follow one
 * pattern: a static Start builds the operation, returns it as systemReference and launches an
 * async void worker. That worker opens the file, ensures the table exists, runs one statement and
 * reports through the caller's interface. Cancel nulls that interface, so the finished work
 * produces no callback. Insert only adds an id that is not yet stored, and Update only changes one
 * that is.
 */
using WelbeTix.Code;
using System.Collections.Generic;
using System.IO;
using Vsn.Ng.LogTrace;
using static vsn.ng;
using static vsn.ng.logtrace;

namespace Dbs.Settings.SmsOtherParty
{
    /// <summary>
    /// OtherPartyId is the primary key, so each id has at most one row, and a second Insert with
    /// the same id fails.
    /// </summary>
    [SQLite.Table("Settings_OtherParty")]
    public class Record
    {
        [SQLite.PrimaryKey]
        public string OtherPartyId { get; set; }
        public string OtherParty { get; set; }

        /// <summary>
        /// Both labelled lines end with CRLF.
        /// </summary>
        public override string ToString()
        {
            return string.Format("OtherPartyId     : {0}\r\n" + "OtherParty   : {1}\r\n",
                                     OtherPartyId,
                                     OtherParty);
        }
    }

    /// <summary>
    /// Looks up the OtherParty stored for one id and returns only that string, not a record.
    /// </summary>
    class Get
    {
        private object _ClientReference = null;
        private IGet _Interface = null;
        private SQLite.SQLiteAsyncConnection _SQLite;

        /// <summary>
        /// The query selects only otherParty, so the returned records have OtherPartyId unset; only
        /// the OtherParty column is read from them.
        /// </summary>
        public static void Start(object clientReference, IGet interFace, out object systemReference, string otherPartyId)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter(nameof(otherPartyId), otherPartyId);
                _Start(clientReference, interFace, out systemReference, "SELECT otherParty FROM Settings_OtherParty WHERE OtherPartyId = ?", otherPartyId);
            }
        }
        /// <summary>
        /// Only nulls the interface; the lookup still runs. systemReference must be the object a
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
        /// Sets systemReference before launching the worker, so the handle already exists for
        /// Cancel.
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
        /// Besides Success there are three failures: a null list (the query threw), an empty list
        /// ("No other party number", meaning the id is not stored) and an open failure. Because the
        /// id is the primary key, records[0] is the only possible match. These callbacks carry just
        /// a string, with no sender or clientReference.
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
                                _Interface.Failed("Unable to retrieve sms history");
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
                                if (records.Count > 0)
                                {
                                    _Interface.Success(records[0].OtherParty);
                                }
                                else
                                {
                                    _Interface.Failed("No other party number");
                                }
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
            Clear();
        }

        /// <summary>
        /// Per-user file name with '*' turned into '~'. CreateTableAsync adds Settings_OtherParty
        /// to that file when it is missing.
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
                    _SQLite = new SQLite.SQLiteAsyncConnection(filename, true);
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
        /// Null signals an exception, which keeps it distinct from an empty result.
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
        /// <summary>
        /// Runs after every outcome to release the interface and the connection.
        /// </summary>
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
    /// Adds a new id and value pair. When the id is already stored, the insert fails instead of
    /// overwriting the existing row.
    /// </summary>
    class Insert
    {
        private object _ClientReference = null;
        private IInsert _Interface = null;
        private SQLite.SQLiteAsyncConnection _SQLite;
        private Record _OtherPartyRecord = new Record();

        /// <summary>
        /// interFace comes before clientReference, as in the history Insert. The arguments are
        /// given as the value first, then the id.
        /// </summary>
        public static void Start(IInsert interFace, object clientReference, out object systemReference, string otherParty, string otherPartyId)
        {
            using (CLogTrace.FunctionEntry())
            {
                Insert dbOp = new Insert();
                dbOp._ClientReference = clientReference;
                dbOp._Interface = interFace;
                dbOp._OtherPartyRecord.OtherParty = otherParty;
                dbOp._OtherPartyRecord.OtherPartyId = otherPartyId;
                systemReference = dbOp;
                dbOp.Start();
            }
        }
        /// <summary>
        /// Clears the interface and client reference; the insert still goes ahead.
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
        /// Success passes 0 because the key is the caller's string id, not a number SQLite
        /// generates.
        /// </summary>
        private async void Start()
        {
            bool success = await Open();
            if (success)
            {
                bool inserted = await InsertOtherParty();
                if (inserted)
                {
                    lock (synchronization)
                    {
                        using (CLogTrace.FunctionEntry())
                        {
                            Trace("Insert OtherParty Success");
                            if (_Interface != null)
                            {
                                _Interface.Success(this, _ClientReference, 0);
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
                                _Interface.Failed(this, _ClientReference, "Insert OtherParty Failed");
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
        /// Same per-user file rule as Get.Open, but the connection is built without taking the
        /// lock.
        /// </summary>
        private async System.Threading.Tasks.Task<bool> Open()
        {
            string username = WelbeTix.Code.Settings.Username;
            username = username.Replace('*', '~');

            try
            {
                string filename = Path.Combine(Windows.Storage.ApplicationData.Current.LocalFolder.Path, username + ".sqlite");
                _SQLite = new SQLite.SQLiteAsyncConnection(filename, true);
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
        /// A duplicate OtherPartyId makes InsertAsync throw a constraint exception. It is traced
        /// and returns false, which the worker reports as "Insert OtherParty Failed".
        /// </summary>
        private async System.Threading.Tasks.Task<bool> InsertOtherParty()
        {
            if (_SQLite != null)
            {
                try
                {
                    await _SQLite.InsertAsync(_OtherPartyRecord);
                    return true;
                }
                catch (System.Exception x)
                {
                    Trace(x.Message);
                }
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
    /// <summary>
    /// Replaces the stored OtherParty value for an id that is already present.
    /// </summary>
    class Update
    {
        private object _ClientReference = null;
        private IUpdate _Interface = null;
        private SQLite.SQLiteAsyncConnection _SQLite;

        /// <summary>
        /// The new value binds to SET and the id to WHERE, matching the order of the ?
        /// placeholders.
        /// </summary>
        public static void Start(IUpdate interFace, object clientReference, out object systemReference, string otherParty, string otherPartyId)
        {
            using (CLogTrace.FunctionEntry())
            {
                TraceFunctionParameter("otherparty", otherParty);
                _Start(clientReference, interFace, out systemReference, "UPDATE Settings_OtherParty SET OtherParty = ? WHERE OtherPartyId = ?", otherParty, otherPartyId);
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
        /// Same handle-then-launch sequence as Get._Start. clientReference is also passed to the
        /// worker for its callbacks.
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
        /// An open failure and a statement failure both report "Updating OtherParty Failed".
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
                            Trace("Updating OtherParty Success");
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
                                _Interface.Failed(this, clientReference, "Updating OtherParty Failed");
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
                            _Interface.Failed(this, clientReference, "Updating OtherParty Failed");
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
                _SQLite = new SQLite.SQLiteAsyncConnection(filename, true);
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
        /// Unlike the history Update, this uses ExecuteAsync and its count of affected rows: 1 for
        /// a stored id, 0 for an unknown id. An unknown id therefore reports Failed, so a new id
        /// must go through Insert first.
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
                return await _SQLite.ExecuteAsync(query, args) > 0;
            }
            catch (System.Exception x)
            {
                TraceFunctionParameter("Exception", x);
            }
            return false;
        }
        /// <summary>
        /// Drops only the connection; the interface and client reference stay as they were.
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
}
