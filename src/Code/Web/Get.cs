/*
 * Runs one HTTP GET per call to Start and reports the outcome through an IGet callback. Start
 * creates a private Get, stores the callback, client reference, URL and body type, launches the
 * request and hands the instance back as systemReference, which Cancel later takes to detach the
 * callback. The request continues asynchronously; on completion the body is read as a string or
 * byte array and passed to Success, while any exception goes to Failed with its message. Each
 * callback runs under a lock on vsn.ng.synchronization, and only if the callback is still
 * attached.
 */
using System;
using System.Net.Http;
using Vsn.Ng.LogTrace;

namespace WelbeTix.Code.Web
{
    public class Get
    {
        /// <summary>
        /// Selects how the body is read: Text passes a string and Binary a byte array, both as
        /// object data.
        /// </summary>
        public enum TypeEnum { Text, Binary }


        /// <summary>
        /// Internal interface pointer.
        /// </summary>
        private IGet _Interface;

        /// <summary>
        /// Handed back unchanged in every callback so the caller can tell its requests apart.
        /// </summary>
        private object _ClientReference;
        private string _Url;
        private TypeEnum _Type;

       
        /// <summary>
        /// Start.
        /// </summary>
        /// <param name="itf">Interface.</param>
        /// <param name="clientReference">The client reference.</param>
        /// <param name="systemReference">The system reference.</param>
        /// <param name="url">Url.</param>
        public static void Start(IGet itf, object clientReference, out object systemReference, string url, TypeEnum type=TypeEnum.Text)
        {
            using (CLogTrace.FunctionEntry())
            {
                Get me = new Get();

                me._Interface = itf;
                me._ClientReference = clientReference;

                me._Url = url;
                me._Type = type;

                // Returns at the first await that does not finish at once, so callbacks usually
                // arrive after this method has returned.
                me.Start();

                systemReference = me; 
            }
        }

  
        /// <summary>
        /// Cancel.
        /// </summary>
        /// <param name="systemReference">The system reference.</param>
        public static void Cancel(object systemReference)
        {
            using (CLogTrace.FunctionEntry())
            {
                // A reference that is not a Get yields null here, and the next line then throws
                // NullReferenceException.
                Get me = systemReference as Get;

                // Does not abort the HTTP request; it only makes the null checks before each
                // callback skip the call.
                me._Interface = null;
            }
        }

        private Get()
        {
            using (CLogTrace.FunctionEntry())
            {
          
            }
        }

        /// <summary>
        /// Declared async void, so nothing can await it or see its exceptions, which is why
        /// everything is caught below and reported through Failed.
        /// </summary>
        private async void Start()
        {
            try
            {
                HttpResponseMessage response = null;
                object data;

                using (CLogTrace.FunctionEntry())
                { 
                    
                    using HttpClient client = new HttpClient();
                   
                    // GetAsync with default options buffers the whole body before completing, so
                    // the content can still be read after the client is disposed at the end of
                    // this block.
                    response = await client.GetAsync(_Url);
                }

                // Throws HttpRequestException for any non-2xx status, for example 404, and the
                // catch reports that through Failed.
                response.EnsureSuccessStatusCode();

                // Request succeeded.
                switch (_Type)
                {
                    case TypeEnum.Text:
                        string responseText = await response.Content.ReadAsStringAsync();
                        data = responseText;

                        lock (vsn.ng.synchronization)
                        {
                            using (CLogTrace.FunctionEntry())
                            {
                                // Success.
                                if (_Interface != null)
                                {
                                    _Interface.Success(this, _ClientReference, data);
                                }
                            }
                        }
                        break;

                    case TypeEnum.Binary:
                        byte [] responseBin = await response.Content.ReadAsByteArrayAsync();
                        data = responseBin;

                        lock (vsn.ng.synchronization)
                        {
                            using (CLogTrace.FunctionEntry())
                            {
                                // Success.
                                if (_Interface != null)
                                {
                                    _Interface.Success(this, _ClientReference, data);
                                }
                            }
                        }
                        break;

                    // Reached only for an integer cast to TypeEnum that is neither Text nor
                    // Binary.
                    default:
                        lock (vsn.ng.synchronization)
                        {
                            using (CLogTrace.FunctionEntry())
                            {
                                // Failed.
                                if (_Interface != null)
                                {
                                    _Interface.Failed(this, _ClientReference, "Unknown type specified");
                                }
                            }
                        }

                            break;
                }
            }
            catch (Exception ex)
            {
                lock (vsn.ng.synchronization)
                {
                    using (CLogTrace.FunctionEntry())
                    {
                        // Failed.
                        if (_Interface != null)
                        {
                            _Interface.Failed(this, _ClientReference, ex.Message);
                        }
                    }
                }
            }
        }
    }
}
