/*
 * Carries one accepted HTTP request to RequestReceived subscribers. It holds the listener context
 * for replying, the decoded request text, the caller's endpoint and the GUID string that tags the
 * request in log entries.
 */
using System;
using System.Net;

namespace DradaRia.HttpListener
{
    public class ReceivedRequestEventArgs : EventArgs
    {
        public HttpListenerContext Context { get; set; }
        public string Message { get; set; }
        public IPEndPoint RemoteAddress { get; set; }
        public string RequestId { get; set; }

        public ReceivedRequestEventArgs(HttpListenerContext context, string message, IPEndPoint remoteAddress,string requestId)
        {
            Context = context;
            Message = message;
            RemoteAddress = remoteAddress;
            RequestId = requestId;

        }
    }
}
