/*
 * Reads call-history rows from the per-user SQLite file asynchronously and hands the resulting
 * list to a caller-supplied IGet. Each public Start overload chooses one of three SELECTs and
 * passes it to _Start. _Start creates an instance, returns it as systemReference, and starts the
 * async pipeline. That pipeline runs Open, then RunQuery, then one Success or Failed callback,
 * then Clear. Both callbacks receive the instance and the stored client reference, so callers can
 * match each result to its request. Cancel nulls the interface so a late result is dropped.
 */
using Dbs.History.Call;
using WelbeTix.Code;
using SQLite;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Vsn.Ng.LogTrace;
using Windows.Storage;

namespace Dbs.History.Call
{
    internal class Get
    {
        /// <summary>
        /// Echoed back in both callbacks so the caller can tell concurrent requests apart.
        /// </summary>
        private object _ClientReference;
        private IGet _Interface;
        private SQLiteAsyncConnection _SQLite;

        public static void Start(IGet interFace, object clientReference, out object systemReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                // Returns the 100 most recent calls, newest first, across all parties.
                _Start(interFace, clientReference, out systemReference, "SELECT otherParty, otherPartyId, otherPartyType, callstart, callid, calltype, endcause, duration, charge, aNumber FROM History_Calls ORDER BY callstart DESC LIMIT 100");
            }
        }

        public static void Start(IGet interFace, object clientReference, out object systemReference, string otherPartyId, short otherPartyType)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "otherPartyId", otherPartyId);

                // Returns every call for the party, with no limit; both id and type must match.
                _Start(interFace, clientReference, out systemReference, "SELECT CallId, CallStart, OtherParty, OtherPartyId, OtherPartyType, CallType, EndCause, Duration, Charge, aNumber FROM History_Calls WHERE OtherPartyId = ? AND OtherPartyType = ? ORDER BY callstart DESC", otherPartyId, otherPartyType);
            }
        }

        public static void Start(IGet interFace, object clientReference, out object systemReference, int maxCount)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "maxCount", maxCount);

                // Gives one row per otherPartyId, ordered newest first and capped at maxCount. In
                // SQLite the bare columns next to max(callstart) come from each party's latest
                // call. For example, three calls from one party produce one row holding the latest
                // call's details.
                _Start(interFace, clientReference, out systemReference, "SELECT otherParty, otherPartyId, otherPartyType, max(callstart) AS maxCall, callstart, callid, calltype, endcause, duration, charge, aNumber FROM History_Calls GROUP BY otherPartyId ORDER BY callstart DESC LIMIT ?", maxCount);
            }
        }

        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Get get = systemReference as Get;
                // Unlike the delete's Cancel, a handle that is not a Get is ignored rather than
                // dereferenced.
                if (get != null)
                {
                    get._Interface = null;
                }
            }
        }

        private static void _Start(IGet interFace, object clientReference, out object systemReference, string query, params object[] args)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "query", query);

                Get get = new Get();

                get._ClientReference = clientReference;
                get._Interface = interFace;

                // The instance is both the cancel handle and the sender passed to the callbacks.
                systemReference = get;

                get.Start(query, args);
            }
        }

        private async void Start(String query, params object[] args)
        {
            bool retVal = await Open();

            if (retVal)
            {
                List<Record> callHistory = await RunQuery(query, args);

                // Null means the query threw. An empty list is still a success and is reported
                // with recordcount 0.
                if (callHistory != null)
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry(0))
                        {
                            vsn.ng.logtrace.TraceFunctionParameter(0, "recordcount", callHistory.Count);

                            if (_Interface != null)
                            {
                                // The list goes to the caller as it is; this class keeps no
                                // reference to it after Clear.
                                _Interface.Success(this, _ClientReference, callHistory);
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
                                _Interface.Failed(this, _ClientReference, "Unable to retrieve call history");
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
                            _Interface.Failed(this, _ClientReference, "Unable to open database");
                        }
                    }
                }
            }

            // Clear always runs, so the connection and client reference are released whatever the
            // outcome.
            Clear();
        }

        private async Task<bool> Open()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
                {
                    String username = WelbeTix.Code.Settings.Username;
                    // Maps the user name to a file name the same way Delete and Insert do, so all
                    // three open the same database.
                    username = username.Replace('*', '~');
                    string path = "";
                    path = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, username + ".sqlite");

                    // The second argument must match the value used by Insert so stored DateTimes
                    // read back correctly.
                    _SQLite = new SQLiteAsyncConnection(path, true);
                }
            }

            try
            {
                if (_SQLite != null)
                {
                    // Ensures the table exists, so reading a fresh database returns an empty list
                    // instead of failing.
                    await _SQLite.CreateTableAsync<Record>();

                    return true;
                }
            }
            catch (Exception e)
            {
                // Returning false here leads to Failed with "Unable to open database".
                vsn.ng.logtrace.Trace(e.Message);
            }

            return false;
        }

        private async Task<List<Record>>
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
                // sqlite-net maps result columns to Record properties by name, which is why each
                // SELECT lists the Record column names.
                return await _SQLite.QueryAsync<Record>(query, args);
            }
            catch (Exception e)
            {
                vsn.ng.logtrace.TraceFunctionParameter(0, "Exception", e);
                // Null signals failure to Start, as distinct from an empty result.
                return null;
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
