/*
 * Runs one asynchronous DELETE against the per-user call-history table and reports the outcome to
 * a caller-supplied IDelete. Each public Start overload picks the SQL and its arguments and passes
 * them to _Start. _Start creates an instance, hands it back as systemReference, and launches the
 * instance's async Start. That method calls Open, then RunQuery, then one callback, then Clear.
 * Cancel only nulls the instance's interface, so the delete still runs but its result is not
 * reported. Field changes and callbacks happen under the shared vsn.ng.synchronization lock.
 */
using WelbeTix.Code;
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Vsn.Ng.LogTrace;
using Windows.Storage;

namespace Dbs.History.Call
{
    internal class Delete
    {
        private object _ClientReference;
        /// <summary>
        /// Target for Success or Failed. When it is null, which happens after Cancel or Clear, no
        /// callback is made.
        /// </summary>
        private IDelete _Interface;
        /// <summary>
        /// Connection created fresh by each Open and dropped by Clear; it is never reused across
        /// operations.
        /// </summary>
        private SQLiteAsyncConnection _SQLite;

        public static void Start(object clientReference, IDelete interFace, out object systemReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                // No WHERE clause, so every call-history row is removed.
                _Start(clientReference, interFace, out systemReference, "DELETE FROM History_Calls");
            }
        }

        public static void Start(object clientReference, IDelete interFace, out object systemReference, string otherPartyId, short otherPartyType)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "otherPartyId", otherPartyId);
                vsn.ng.logtrace.TraceFunctionParameter(0, "otherPartyType", otherPartyType);
                // A row is removed only when both the party id and the party type match.
                _Start(clientReference, interFace, out systemReference, "DELETE FROM History_Calls WHERE OtherPartyId = ? AND otherPartyType = ?", otherPartyId, otherPartyType);
            }
        }

        public static void Start(object clientReference, IDelete interFace, out object systemReference, int callId)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "callId", callId);
                // CallId is the auto-increment primary key, so at most one row is removed.
                _Start(clientReference, interFace, out systemReference, "Delete FROM History_Calls WHERE CallId = ?", callId);
            }
        }

        /// <summary>
        /// Cancel drops only the callback target. The query already started keeps running, and
        /// Clear still runs afterwards.
        /// </summary>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Delete del = systemReference as Delete;
                del._Interface = null;
            }
        }

        /// <summary>
        /// The params array is passed on unchanged to QueryAsync, so its order must match the ?
        /// placeholders in the query.
        /// </summary>
        private static void _Start(object clientReference, IDelete interFace, out object systemReference, string query, params object[] args)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "query", query);

                Delete del = new Delete();

                del._ClientReference = clientReference;
                del._Interface = interFace;

                // The handle is the operation instance itself; Cancel casts it back to Delete.
                systemReference = del;

                // Start is async void, so control returns to the caller at its first await. The
                // outcome arrives only through the interface.
                del.Start(query, args);
            }
        }

        /// <summary>
        /// The three outcomes are mutually exclusive, so exactly one of Success, Failed("Unable to
        /// delete") or Failed("Unable to open database") is attempted. Each is skipped if Cancel
        /// has already nulled the interface.
        /// </summary>
        private async void Start(String query, params object[] args)
        {
            bool retVal = await Open();

            if (retVal)
            {
                retVal = await RunQuery(query, args);

                if (retVal)
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry(0))
                        {
                            vsn.ng.logtrace.Trace(0, "Delete Succes");

                            if (_Interface != null)
                            {
                                _Interface.Success();
                            }
                        }
                    }
                }
                else
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry(0))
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
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry(0))
                    {
                        if (_Interface != null)
                        {
                            _Interface.Failed("Unable to open database");
                        }
                    }
                }
            }

            // Clear runs after every outcome, so the instance holds no connection or callback once
            // it has reported.
            Clear();
        }

        private async Task<bool> Open()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    string username = WelbeTix.Code.Settings.Username;
                    // The database file is named after the user. For example, username "ab*c"
                    // gives "ab~c.sqlite" in the app's local folder.
                    username = username.Replace('*', '~');
                    string path = "";
                    path = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, username + ".sqlite");

                    // In sqlite-net the second argument stores DateTime as ticks. Get and Insert
                    // pass the same value, so CallStart is written and sorted in one format.
                    _SQLite = new SQLiteAsyncConnection(path, true);
                }
            }

            try
            {
                if (_SQLite != null)
                {
                    // Creates History_Calls if it is missing, so the DELETE does not fail on a
                    // brand-new database file.
                    await _SQLite.CreateTableAsync<Record>();

                    return true;
                }
            }
            catch (Exception e)
            {
                // Any exception here is logged and turned into false, which Start reports as
                // "Unable to open database".
                vsn.ng.logtrace.Trace(e.Message);
            }

            return false;
        }

        private async Task<bool>
            RunQuery(String query, params object[] args)
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    vsn.ng.logtrace.TraceFunctionParameter(0, "query", query);
                }
            }

            try
            {
                // A DELETE yields no result rows, so an empty list is taken as success. A delete
                // that matches nothing also returns an empty list and counts as success.
                List<Record> deleteCount = await _SQLite.QueryAsync<Record>(query, args);

                if (deleteCount.Count == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                // An exception is logged and returns false, which Start reports as "Unable to
                // delete".
                vsn.ng.logtrace.TraceFunctionParameter(0, "Exception", e);

                return false;
            }
        }

        private void Clear()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    _ClientReference = null;
                    _Interface = null;
                    _SQLite = null;
                }
            }
        }
    }
}
