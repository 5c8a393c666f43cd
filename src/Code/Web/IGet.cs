/*
 * Callback contract: a request reports either Failed with a description or Success with its data.
 */
using System;
using Vsn.Ng;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Code.Web
{
    public interface IGet
    {
        void Failed(object systemReference, object clientReference, String description);
        void Success(object systemReference, object clientReference, object data);
    }
}
