/*
 * Sends one HTTP GET or POST through HttpWebRequest, either blocking in Send or asynchronously in
 * SendAsync, whose callbacks report through the AsyncResponseReceived and AsyncSendError events.
 * Both paths first call CreateWebRequest, which builds the final URI and configures a new request.
 * That request is kept in a field so the callbacks and the timeout watcher can reach it and abort
 * it. CreateFailedSendResult turns any failure into an HttpSendResult, and CreateResponse turns a
 * successful reply into an HttpResponse.
 */
using System;
using System.IO;
using System.Net;
using log4net;
using log4net.Appender;
using GarmeNia.Http.Context;
using System.Threading;

namespace GarmeNia.Http
{
    public class HttpRequest
    {
        private HttpWebRequest _webRequest;

        /// <summary>
        /// Set by TimeoutCallback when the async wait expires, so the exception caused by the
        /// resulting Abort is reported as a timeout.
        /// </summary>
        private bool _timedOut;

        public string Uri { get; private set; }

        public string ContentType { get; set; }

        public HttpMethodType MethodType { get; set; }

        /// <summary>
        /// Request body; it must be non-null for POST, because its length sets ContentLength and
        /// the whole array is written to the request stream.
        /// </summary>
        public byte[] Data { get; set; }

        public int TimeoutInterval { get; set; }

        public bool Pending { get; private set; }

        public string QueryString { get; set; }

        public string Accept { get; set; }

        public event EventHandler<HttpSendResult> AsyncSendError;

        public event EventHandler<HttpResponse> AsyncResponseReceived;

        public HttpResponse Response { get; private set; }

        public NetworkCredential BasicAuthentication { get; set; }

        private readonly Object _sync;
        private ILog _logger = LogManager.GetLogger("DradaRia");


        /// <summary>
        /// Requests default to POST with form-urlencoded content; a timeout of 5 becomes 5000 ms.
        /// </summary>
        public HttpRequest(string uri, int timeout)
        {
            Uri = uri;
            MethodType = HttpMethodType.POST;
            ContentType = HttpContentTypesEx.AsString(ContentTypes.WWWFormUrlencoded);
            TimeoutInterval = timeout*1000; // a parameter to the constructor si passed in seconds but we need milliseconds
            if (TimeoutInterval == 0)
            {
                TimeoutInterval = 3000; // set the defeault value if 0 was passed
            }
            _sync = new object();
        }

        private bool CreateWebRequest()
        {
            string uri = Uri;
            // Only GET appends QueryString to Uri. A Uri ending in "?" gets the QueryString
            // directly, one that already contains "?" gets "&" and then the QueryString, and any
            // other gets "?" first. For example, "p?x=2" with "a=1" becomes "p?x=2&a=1".
            if (MethodType == HttpMethodType.GET)
            {
                if (Uri.EndsWith("?"))
                {
                    uri = Uri + QueryString;
                }
                else if (Uri.Contains("?"))
                {
                    uri = Uri + "&" + QueryString;
                }
                else
                {
                    uri = Uri + "?" + QueryString;
                }
            }

            try
            {
                // Create throws on a malformed or unsupported URI; returning false lets callers
                // report InvalidURI instead of an exception.
                _webRequest = (HttpWebRequest) WebRequest.Create(uri);
            }
            catch (Exception)
            {
                return false;
            }


            _webRequest.Method = MethodType == HttpMethodType.POST ? "POST" : "GET";
            _webRequest.ContentType = ContentType;
            _webRequest.ContentLength = MethodType == HttpMethodType.GET ? 0 : Data.Length;
            _webRequest.Timeout = TimeoutInterval;
            // The request bypasses any proxy, closes the connection afterwards, skips caching and
            // uses HTTP/1.0.
            _webRequest.Proxy = null;
            _webRequest.KeepAlive = false;
            _webRequest.CachePolicy = new System.Net.Cache.HttpRequestCachePolicy(System.Net.Cache.HttpRequestCacheLevel.NoCacheNoStore);
            _webRequest.ProtocolVersion = HttpVersion.Version10;

            if (!string.IsNullOrEmpty(Accept))
            {
                _webRequest.Accept = Accept;
            }
            if (BasicAuthentication != null)
            {
                _webRequest.Credentials = BasicAuthentication;
                _webRequest.PreAuthenticate = true;
            }

            return true;
        }

        /// <summary>
        /// Blocks until the response arrives or HttpWebRequest.Timeout expires; on success it
        /// stores the parsed reply in Response and returns OK. A failure is returned and also
        /// raised through AsyncSendError, so subscribers see errors from synchronous sends too.
        /// </summary>
        public HttpSendResult Send()
        {
            if (!CreateWebRequest())
            {
                return new HttpSendResult(HttpSendStatus.InvalidURI,"");
            }

            try
            {
                if (MethodType == HttpMethodType.POST)
                {
                    using (Stream stream = _webRequest.GetRequestStream())
                    {
                        stream.Write(Data, 0, Data.Length);
                    }
                }

                using (WebResponse webResponse = _webRequest.GetResponse())
                {
                    var response = webResponse as HttpWebResponse;
                    // A response that is not an HttpWebResponse leaves Response unchanged but
                    // still yields OK.
                    if (response != null)
                    {
                        Response = CreateResponse(response);
                    }
                }

                return new HttpSendResult(HttpSendStatus.OK,"");
            }
            catch (Exception ex)
            {
                // Aborting releases the connection before the failure is classified.
                _webRequest.Abort();
                var sendResult = CreateFailedSendResult(ex);

                OnSendErrorOccurred(sendResult);

                return sendResult;
            }
        }

        /// <summary>
        /// Returns true once the request has started; the outcome arrives later through the events.
        /// POST first obtains the request stream in GetRequestStreamCallback, while GET goes
        /// straight to the response.
        /// </summary>
        public bool SendAsync()
        {
            if (!CreateWebRequest())
            {
                OnSendErrorOccurred(new HttpSendResult(HttpSendStatus.InvalidURI,""));
                return false;
            }

            try
            {
                if (MethodType == HttpMethodType.POST)
                {

                    _webRequest.BeginGetRequestStream(GetRequestStreamCallback, null);
                }
                else
                {
                    IAsyncResult asyncResult = _webRequest.BeginGetResponse(GetResponseCallback, null);
                    // HttpWebRequest.Timeout does not apply to BeginGetResponse, so a one-shot
                    // wait on the operation's handle calls TimeoutCallback after TimeoutInterval.
                    // If the response completes first, the handle is signaled and the callback
                    // receives timedOut as false.
                    ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, TimeoutCallback, _webRequest, TimeoutInterval, true);
                }

            }
            catch (Exception ex)
            {
                var sendResult = CreateFailedSendResult(ex);
                _webRequest.Abort();
                OnSendErrorOccurred(sendResult);
                return false;
            }

            return true;
        }


        /// <summary>
        /// Runs on a thread-pool thread: it writes Data, then starts the response phase with the
        /// same timeout watch a GET gets in SendAsync. If the write fails, the request is aborted
        /// and the error is reported without asking for a response.
        /// </summary>
        private void GetRequestStreamCallback(IAsyncResult asynchronousResult)
        {

            try
            {
                using (Stream postStream = _webRequest.EndGetRequestStream(asynchronousResult))
                {
                    postStream.Write(Data, 0, Data.Length);
                }
            }
            catch (Exception ex)
            {
                var sendResult = CreateFailedSendResult(ex);
                _webRequest.Abort();
                OnSendErrorOccurred(sendResult);
                return;
            }


            IAsyncResult asyncResult = _webRequest.BeginGetResponse(GetResponseCallback, null);

            ThreadPool.RegisterWaitForSingleObject(asyncResult.AsyncWaitHandle, TimeoutCallback, _webRequest, TimeoutInterval, true);

        }

        private void GetResponseCallback(IAsyncResult asyncResult)
        {
            HttpResponse response;
            try
            {
                // After a timeout abort, EndGetResponse throws a WebException with status
                // RequestCanceled, which CreateFailedSendResult maps to Timeout.
                using (var webResponse = (HttpWebResponse)_webRequest.EndGetResponse(asyncResult))
                {
                    response = CreateResponse(webResponse);
                }
            }
            catch (Exception ex)
            {
                var sendResult = CreateFailedSendResult(ex);
                _webRequest.Abort();
                OnSendErrorOccurred(sendResult);

                return;

            }
            OnResponseReceived(response);
        }

        /// <summary>
        /// The thread pool fires this once; timedOut is true only when TimeoutInterval elapsed
        /// before the wait handle was signaled.
        /// </summary>
        private void TimeoutCallback(object state, bool timedOut)
        {
            if (timedOut)
            {
                _timedOut = true;
                if (_webRequest != null)
                {
                    _webRequest.Abort();
                }
            }

        }

        /// <summary>
        /// Maps an exception to a send status, checking in this order. A non-WebException gives
        /// Error. ConnectFailure or ConnectionClosed give ConnectionFailure, then Pending is
        /// checked, then ProtocolError, meaning the server answered with an error status such as
        /// 404. Timeout, a set _timedOut flag or RequestCanceled give Timeout, and anything else
        /// gives Error. Every result carries the exception message.
        /// </summary>
        private HttpSendResult CreateFailedSendResult(Exception ex)
        {
            var webException = ex as WebException;
            if (webException == null)
            {
                return new HttpSendResult(HttpSendStatus.Error, ex.Message);
            }



            WebExceptionStatus status = webException.Status;
            string resultMessage = ex.Message;

            if ((status == WebExceptionStatus.ConnectFailure) || (status == WebExceptionStatus.ConnectionClosed))
            {
                return new HttpSendResult(HttpSendStatus.ConnectionFailure, resultMessage);
            }

            if (status == WebExceptionStatus.Pending)
            {
                return new HttpSendResult(HttpSendStatus.Pending, resultMessage);
            }

            if (status == WebExceptionStatus.ProtocolError)
            {
                return new HttpSendResult(HttpSendStatus.ProtocolError, resultMessage);
            }

            if (status == WebExceptionStatus.Timeout || _timedOut || status == WebExceptionStatus.RequestCanceled)
            {
                return new HttpSendResult(HttpSendStatus.Timeout, resultMessage);
            }

            return new HttpSendResult(HttpSendStatus.Error, resultMessage);

        }
        /// <summary>
        /// Reads the whole body as text using StreamReader's default UTF-8 decoding with BOM
        /// detection. If reading fails, the error is swallowed and the body stays null, but the
        /// status code, description and headers are still returned.
        /// </summary>
        private HttpResponse CreateResponse(HttpWebResponse webResponse)
        {
            string responseBody = null;
            Stream responseStream = null;
            try
            {
                responseStream = webResponse.GetResponseStream();

                if (responseStream != null)
                {
                    using (var reader = new StreamReader(responseStream))
                    {
                        responseBody = reader.ReadToEnd();
                    }
                }

            }
            catch (Exception)
            {
            }
            finally
            {
                if (responseStream != null)
                {
                    responseStream.Close();
                }

            }

            var response = new HttpResponse((int)webResponse.StatusCode, webResponse.StatusDescription, webResponse.Headers, responseBody ); 

            return response;
        }

        protected void OnResponseReceived(HttpResponse response)
        {
            // Copying the delegate to a local before the null check stops a concurrent unsubscribe
            // from making it null between the check and the call.
            var handler = AsyncResponseReceived;

            if (handler != null)
            {
                handler(this, response);
            }
        }

        protected void OnSendErrorOccurred(HttpSendResult result)
        {
            // Handlers run on whichever thread reports the error: the caller's thread for Send, a
            // thread-pool thread for async callbacks.
            var handler = AsyncSendError;

            if (handler != null)
            {
                handler(this, result);
            }
        }
    }
}
