// Stand-in for IIS Express (iisexpress.exe): one HttpListener request/response seen as an ASP.NET worker request.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Hosting;

namespace IISExpress
{
    class ListenerWorkerRequest : SimpleWorkerRequest
    {
        private readonly HttpListenerContext context;
        private readonly HttpListenerRequest request;
        private readonly HttpListenerResponse response;
        private readonly MemoryStream body = new MemoryStream();
        private bool headersSent;

        public ListenerWorkerRequest(HttpListenerContext context)
            : base(context.Request.Url.AbsolutePath.TrimStart('/'), context.Request.Url.Query.TrimStart('?'), TextWriter.Null)
        {
            this.context = context;
            request = context.Request;
            response = context.Response;
        }

        public override string GetUriPath() { return request.Url.AbsolutePath; }
        public override string GetFilePath() { return request.Url.AbsolutePath; }
        public override string GetPathInfo() { return ""; }
        public override string GetQueryString() { return request.Url.Query.TrimStart('?'); }
        public override string GetRawUrl() { return request.RawUrl; }
        public override string GetHttpVerbName() { return request.HttpMethod; }
        public override string GetHttpVersion() { return "HTTP/" + request.ProtocolVersion; }
        public override string GetRemoteAddress() { return request.RemoteEndPoint.Address.ToString(); }
        public override int GetRemotePort() { return request.RemoteEndPoint.Port; }
        public override string GetLocalAddress() { return request.LocalEndPoint.Address.ToString(); }
        public override int GetLocalPort() { return request.LocalEndPoint.Port; }
        public override string GetServerName() { return request.Url.Host; }
        public override bool IsSecure() { return request.IsSecureConnection; }
        public override string GetProtocol() { return request.Url.Scheme; }
        // Mono's HttpResponse chunk-encodes HTTP/1.1 bodies itself unless the gateway is CGI; HttpListener frames them here.
        public override string GetServerVariable(string name) { return name == "GATEWAY_INTERFACE" ? "CGI/1.1" : base.GetServerVariable(name); }

        public override string GetKnownRequestHeader(int index)
        {
            return request.Headers[GetKnownRequestHeaderName(index)];
        }

        public override string GetUnknownRequestHeader(string name)
        {
            return request.Headers[name];
        }

        public override string[][] GetUnknownRequestHeaders()
        {
            return request.Headers.AllKeys.Where(k => GetKnownRequestHeaderIndex(k) < 0)
                .Select(k => new[] { k, request.Headers[k] }).ToArray();
        }

        public override byte[] GetPreloadedEntityBody() { return null; }
        public override bool IsEntireEntityBodyIsPreloaded() { return false; }

        public override int ReadEntityBody(byte[] buffer, int size)
        {
            return request.HasEntityBody ? request.InputStream.Read(buffer, 0, size) : 0;
        }

        public override int ReadEntityBody(byte[] buffer, int offset, int size)
        {
            return request.HasEntityBody ? request.InputStream.Read(buffer, offset, size) : 0;
        }

        public override void SendStatus(int statusCode, string statusDescription)
        {
            response.StatusCode = statusCode;
            response.StatusDescription = statusDescription;
        }

        public override void SendKnownResponseHeader(int index, string value)
        {
            SendUnknownResponseHeader(GetKnownResponseHeaderName(index), value);
        }

        public override void SendUnknownResponseHeader(string name, string value)
        {
            if (headersSent) return;
            switch (name.ToLowerInvariant())
            {
                case "content-length": response.ContentLength64 = long.Parse(value); break;
                case "content-type": response.ContentType = value; break;
                case "location": response.RedirectLocation = value; break;
                case "keep-alive": response.KeepAlive = true; break;
                case "transfer-encoding": break;
                case "set-cookie": response.Headers.Add(name, value); break;
                default: response.Headers[name] = value; break;
            }
        }

        public override void SendResponseFromMemory(byte[] data, int length)
        {
            body.Write(data, 0, length);
        }

        public override void SendResponseFromFile(string filename, long offset, long length)
        {
            using (var file = File.OpenRead(filename))
            {
                file.Seek(offset, SeekOrigin.Begin);
                var buffer = new byte[length < 0 ? file.Length - offset : length];
                int read = file.Read(buffer, 0, buffer.Length);
                body.Write(buffer, 0, read);
            }
        }

        public override void SendResponseFromFile(IntPtr handle, long offset, long length)
        {
            throw new NotSupportedException();
        }

        public override void SendCalculatedContentLength(int contentLength)
        {
        }

        public override void FlushResponse(bool finalFlush)
        {
            if (!finalFlush) return;
            headersSent = true;
            response.ContentLength64 = body.Length;
            body.WriteTo(response.OutputStream);
        }

        public override void EndOfRequest()
        {
            try
            {
                response.OutputStream.Close();
                response.Close();
            }
            catch (Exception)
            {
            }
        }

        public override bool HeadersSent() { return headersSent; }
        public override bool IsClientConnected() { return true; }
    }
}
