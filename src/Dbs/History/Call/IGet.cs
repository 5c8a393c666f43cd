/*
 * Callback contracts for call-history operations: deletion reports success or an error, while
 * retrieval also carries two reference objects and, on success, the list of records.
 */
using System.Collections.Generic;

namespace Dbs.History.Call
{
    internal interface IDelete
    {
        void Failed(string error);
        void Success();
    }

    internal interface IGet
    {
        void Failed(object systemReference, object clientReference, string error);
        void Success(object systemReference, object clientReference, List<Record> historyRecords);
    }
}
