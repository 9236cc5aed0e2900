using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;

namespace PluginTests
{
    /// <summary>A SIP agent on a free UDP port of 127.0.0.1, or of another loopback address (a phone or a provider's server):
    /// sends message text to its peer and waits for the next message of a kind.</summary>
    class SipAgent : IDisposable
    {
        readonly UdpClient udp;

        public SipAgent(string address = "127.0.0.1") { udp = new UdpClient(new IPEndPoint(IPAddress.Parse(address), 0)) { Client = { ReceiveTimeout = 10000 } }; }

        public int Port { get { return ((IPEndPoint)udp.Client.LocalEndPoint).Port; } }

        /// <summary>Where messages go: set at first, then the sender of the last message received.</summary>
        public IPEndPoint Peer { get; set; }

        public void Send(string text)
        {
            var data = Encoding.UTF8.GetBytes(text);
            udp.Send(data, data.Length, Peer);
        }

        /// <summary>A request from USER in the call CALLID (the Call-ID is also the From tag).</summary>
        public void Request(string method, string uri, string user, string callId, int cseq, string headers = "", string body = "")
        {
            Send(method + " " + uri + " SIP/2.0\r\nVia: SIP/2.0/UDP 127.0.0.1:" + Port + ";branch=z9hG4bK" + Guid.NewGuid().ToString("N")
                + "\r\nFrom: <sip:" + user + "@127.0.0.1>;tag=" + callId + "\r\nTo: <" + uri + ">\r\nCall-ID: " + callId + "\r\nCSeq: " + cseq + " " + method
                + "\r\nContact: <sip:" + user + "@127.0.0.1:" + Port + ">\r\n" + headers + "Content-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\n\r\n" + body);
        }

        /// <summary>A response to the request (its Via, From, To with a tag, Call-ID and CSeq).</summary>
        public void Reply(string request, string status, string headers = "")
        {
            Send("SIP/2.0 " + status + "\r\nVia: " + Header(request, "Via") + "\r\nFrom: " + Header(request, "From") + "\r\nTo: " + Header(request, "To")
                + ";tag=agent\r\nCall-ID: " + Header(request, "Call-ID") + "\r\nCSeq: " + Header(request, "CSeq") + "\r\n" + headers + "Content-Length: 0\r\n\r\n");
        }

        /// <summary>The next message whose first line starts with the text (and of the CSeq, if given); others (100 Trying,
        /// 180 Ringing) are passed over.</summary>
        public string Receive(string start, string cseq = null)
        {
            while (true)
            {
                var from = new IPEndPoint(IPAddress.Any, 0);
                var text = Encoding.UTF8.GetString(udp.Receive(ref from));
                if (!text.StartsWith(start) || (cseq != null && Header(text, "CSeq") != cseq))
                    continue;
                Peer = from;
                return text;
            }
        }

        public static string Header(string message, string name)
        {
            return Regex.Match(message, "^" + name + ":\\s*(.*?)\\r?$", RegexOptions.Multiline).Groups[1].Value;
        }

        public void Dispose() { udp.Close(); }
    }
}
