/*
 * Extends WebClient so every request it creates gets a configurable timeout and write-buffering
 * setting.
 */
using System;
using System.Net;

namespace IxvaVia
{
    class ExtendedWebClient : WebClient
    {
        public int Timeout { get; set; }

        public bool AllowWriteStreamBuffering { get; set; }

        protected override WebRequest GetWebRequest(Uri address)
        {
            WebRequest request = base.GetWebRequest(address);
            if (request != null)
            {
                // Applied to each request, as WebClient creates a fresh request for every
                // operation.
                request.Timeout = Timeout;
                if (request is HttpWebRequest)
                {
                    ((HttpWebRequest) request).AllowWriteStreamBuffering = AllowWriteStreamBuffering;
                }
            }
            return request;
        }

        public ExtendedWebClient()
            : base()
        {
            // 100000 milliseconds is 100 seconds; AllowWriteStreamBuffering stays at its default
            // of false unless a caller sets it.
            Timeout = 100000;
        }

    }
}
