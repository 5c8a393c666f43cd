/*
 * Writes one call record into the per-user call-history table asynchronously, with no callback to
 * the caller. The static Start fills a new instance's Record from its arguments, returns the
 * instance as systemReference, and launches the async Start. That method runs Open, then
 * InsertCall, logs success or failure, and finally Close. Results are visible only in the trace
 * log.
 */
using WelbeTix.Code;
using SQLite;
using System;
using System.Threading.Tasks;
using Vsn.Ng.LogTrace;
using Windows.Storage;

namespace Dbs.History.Call
{
    internal class Insert
    {
        private object _ClientReference;
        /// <summary>
        /// Created with the instance; CallId keeps its default so AutoIncrement assigns the key on
        /// insert.
        /// </summary>
        private Record _CallRecord = new Record();
        private SQLiteAsyncConnection _SQLite;

        public static void Start(object clientReference, out object systemReference, DateTime callStart, string otherParty, string otherPartyId, short otherPartyType, int callType, int endCause, UInt32 duration, long charge, string aNumber)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Insert insert = new Insert();

                insert._ClientReference = clientReference;

                // CallId is not set here. The database assigns it, and the key is what the CallId
                // overload of the delete takes.
                insert._CallRecord.CallStart = callStart;
                insert._CallRecord.OtherParty = otherParty;
                insert._CallRecord.OtherPartyId = otherPartyId;
                insert._CallRecord.OtherPartyType = otherPartyType;
                insert._CallRecord.CallType = callType;
                insert._CallRecord.EndCause = endCause;
                insert._CallRecord.Duration = duration;
                insert._CallRecord.Charge = charge;
                insert._CallRecord.ANumber = aNumber;
                systemReference = insert;
                // Returns to the caller at the first await, so the row may not exist yet when
                // Start returns.
                insert.Start();
            }
        }

        /// <summary>
        /// Clears only the client reference. The insert still proceeds, because no step checks that
        /// field.
        /// </summary>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry(0))
            {
                Insert insert = systemReference as Insert;
                insert._ClientReference = null;
            }
        }

        private async void Start()
        {
            bool retVal = await Open();

            if (retVal)
            {
                // Runs only after Open succeeded, so _SQLite is non-null here.
                retVal = await InsertCall();

                if (retVal)
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry(0))
                        {
                            vsn.ng.logtrace.Trace("Insert Call Success");
                        }
                    }
                }
                else
                {
                    lock (vsn.ng.synchronization)
                    {
                        using (CLogTrace.FunctionEntry(0))
                        {
                            vsn.ng.logtrace.Trace("Insert Call Failed");
                        }
                    }
                }

                // Close runs after both the success path and the failure path of the insert.
                Close();
            }
            else
            {
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry(0))
                    {
                        vsn.ng.logtrace.Trace("Unable to open database");
                    }
                }
            }
        }

        private async Task<bool> Open()
        {
            string username = WelbeTix.Code.Settings.Username;
            // Same file-name mapping as Get and Delete, so the row lands in the database they
            // read.
            username = username.Replace('*', '~');

            try
            {
                string path = "";
                path = System.IO.Path.Combine(ApplicationData.Current.LocalFolder.Path, username + ".sqlite");

                // Uses the same DateTime storage flag as Get, so their ORDER BY on callstart
                // compares like with like.
                _SQLite = new SQLiteAsyncConnection(path, true);

                if (_SQLite != null)
                {
                    // Creates History_Calls on first use so the insert has a table to write to.
                    await _SQLite.CreateTableAsync<Record>();

                    return true;
                }
            }
            catch (Exception e)
            {
                vsn.ng.logtrace.Trace(e.Message);
            }

            return false;
        }

        private async Task<bool> InsertCall()
        {
            bool retVal = false;

            if (_SQLite != null)
            {
                try
                {
                    // sqlite-net writes each Record property to its column and fills in the
                    // auto-increment CallId.
                    await _SQLite.InsertAsync(_CallRecord);

                    retVal = true;
                }
                catch (Exception)
                {
                }
            }

            return retVal;
        }

        private void Close()
        {
            lock (vsn.ng.synchronization)
            {
                using (CLogTrace.FunctionEntry(0))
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
