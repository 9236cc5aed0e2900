// Stand-in for the maker's SIP/media engine (VoIPSDK): the SIP message text (RFC 3261 request/response
// parsing and building) and the header helpers the SIP layer (SIPLayer.cs) needs. UDP datagrams only.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Ozeki.Media.Session;
using Ozeki.VoIP.PBX.Session;
using Ozeki.VoIP.SIP;

namespace Ozeki.VoIP.Engine
{
    internal class SIPMessageText
    {
        static readonly Dictionary<string, string> Compact = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { { "v", "Via" }, { "f", "From" }, { "t", "To" }, { "i", "Call-ID" }, { "m", "Contact" }, { "l", "Content-Length" }, { "c", "Content-Type" }, { "k", "Supported" } };

        static readonly Dictionary<int, string> Phrases = new Dictionary<int, string>
        {
            { 100, "Trying" }, { 180, "Ringing" }, { 200, "OK" }, { 202, "Accepted" }, { 400, "Bad Request" }, { 401, "Unauthorized" }, { 403, "Forbidden" },
            { 404, "Not Found" }, { 408, "Request Timeout" }, { 415, "Unsupported Media Type" }, { 480, "Temporarily Unavailable" }, { 481, "Call/Transaction Does Not Exist" },
            { 486, "Busy Here" }, { 487, "Request Terminated" }, { 500, "Server Internal Error" }, { 501, "Not Implemented" }, { 603, "Decline" }
        };

        public string Method, Uri, Reason;
        public int Code;
        public string Body = "";
        public readonly List<KeyValuePair<string, string>> Headers = new List<KeyValuePair<string, string>>();

        public bool IsRequest { get { return Method != null; } }
        public string this[string name] { get { return All(name).FirstOrDefault(); } }
        public IEnumerable<string> All(string name) { return Headers.Where(h => string.Equals(h.Key, name, StringComparison.OrdinalIgnoreCase)).Select(h => h.Value); }
        public SIPMessageText Add(string name, string value) { if (value != null) Headers.Add(new KeyValuePair<string, string>(name, value)); return this; }

        public static SIPMessageText Request(string method, string uri) { return new SIPMessageText { Method = method, Uri = uri }; }
        public static SIPMessageText Response(int code) { string r; return new SIPMessageText { Code = code, Reason = Phrases.TryGetValue(code, out r) ? r : "Error" }; }

        /// <summary>The message in a datagram, or null when it is not SIP.</summary>
        public static SIPMessageText Parse(string text)
        {
            int split = text.IndexOf("\r\n\r\n", StringComparison.Ordinal);
            string head = split < 0 ? text : text.Substring(0, split);
            var lines = head.Replace("\r\n", "\n").Split('\n');
            var first = lines[0].Split(new[] { ' ' }, 3);
            if (first.Length < 3) return null;
            var m = new SIPMessageText { Body = split < 0 ? "" : text.Substring(split + 4) };
            if (first[0] == "SIP/2.0") { if (!int.TryParse(first[1], out m.Code)) return null; m.Reason = first[2]; }
            else if (first[2] == "SIP/2.0") { m.Method = first[0].ToUpperInvariant(); m.Uri = first[1]; }
            else return null;
            foreach (var line in lines.Skip(1))
            {
                if (line.Length > 0 && (line[0] == ' ' || line[0] == '\t') && m.Headers.Count > 0)
                {
                    var last = m.Headers[m.Headers.Count - 1];
                    m.Headers[m.Headers.Count - 1] = new KeyValuePair<string, string>(last.Key, last.Value + " " + line.Trim());
                    continue;
                }
                int colon = line.IndexOf(':');
                if (colon <= 0) continue;
                string name = line.Substring(0, colon).Trim(), full;
                m.Add(Compact.TryGetValue(name, out full) ? full : name, line.Substring(colon + 1).Trim());
            }
            return m;
        }

        public override string ToString()
        {
            var sb = new StringBuilder(IsRequest ? Method + " " + Uri + " SIP/2.0\r\n" : "SIP/2.0 " + Code + " " + Reason + "\r\n");
            foreach (var h in Headers.Where(h => !string.Equals(h.Key, "Content-Length", StringComparison.OrdinalIgnoreCase)))
                sb.Append(h.Key).Append(": ").Append(h.Value).Append("\r\n");
            sb.Append("Content-Length: ").Append(Encoding.UTF8.GetByteCount(Body ?? "")).Append("\r\n\r\n").Append(Body);
            return sb.ToString();
        }

        #region Header helpers

        /// <summary>The URI inside a name-addr ("Name" &lt;sip:u@h&gt;;tag=x) or the bare URI (without its header parameters).</summary>
        public static string UriOf(string header)
        {
            if (header == null) return null;
            int lt = header.IndexOf('<'), gt = header.IndexOf('>');
            if (lt >= 0 && gt > lt) return header.Substring(lt + 1, gt - lt - 1);
            int semi = header.IndexOf(';');
            return (semi < 0 ? header : header.Substring(0, semi)).Trim();
        }

        /// <summary>"1000" from sip:1000@host:5060;transport=udp.</summary>
        public static string UserOf(string header)
        {
            string uri = UriOf(header) ?? "";
            int colon = uri.IndexOf(':'), at = uri.IndexOf('@');
            return colon >= 0 && at > colon ? System.Uri.UnescapeDataString(uri.Substring(colon + 1, at - colon - 1)) : null;
        }

        /// <summary>"host:port" from sip:1000@host:port;params.</summary>
        public static string HostOf(string header)
        {
            string uri = UriOf(header) ?? "";
            int start = uri.IndexOf('@') >= 0 ? uri.IndexOf('@') + 1 : uri.IndexOf(':') + 1, semi = uri.IndexOf(';', start);
            return semi < 0 ? uri.Substring(start) : uri.Substring(start, semi - start);
        }

        /// <summary>A header parameter (;tag=, ;expires=) outside the angle brackets.</summary>
        public static string ParamOf(string header, string name)
        {
            if (header == null) return null;
            int gt = header.IndexOf('>');
            var match = Regex.Match(gt >= 0 ? header.Substring(gt) : header, ";\\s*" + name + "=([^;,\\s]+)", RegexOptions.IgnoreCase);
            return match.Success ? match.Groups[1].Value : null;
        }

        public static SIPAddress AddressOf(string header)
        {
            if (header == null) return null;
            int lt = header.IndexOf('<');
            string display = lt > 0 ? header.Substring(0, lt).Trim().Trim('"') : null;
            return new SIPAddress(string.IsNullOrEmpty(display) ? null : display, UserOf(header), HostOf(header));
        }

        /// <summary>The name=value pairs of a Digest Authorization header.</summary>
        public static Dictionary<string, string> DigestParams(string header)
        {
            var result = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (Match m in Regex.Matches(header ?? "", "(\\w+)\\s*=\\s*(?:\"([^\"]*)\"|([^\\s,]+))"))
                result[m.Groups[1].Value] = m.Groups[2].Success ? m.Groups[2].Value : m.Groups[3].Value;
            return result;
        }

        public static string Md5(string text)
        {
            using (var md5 = MD5.Create())
                return string.Concat(md5.ComputeHash(Encoding.UTF8.GetBytes(text)).Select(b => b.ToString("x2")));
        }

        /// <summary>RFC 2617 digest response check (MD5, with or without qop=auth).</summary>
        public static bool DigestMatches(Dictionary<string, string> p, string method, string password)
        {
            string response;
            return p.TryGetValue("response", out response) && string.Equals(Digest(p, method, password), response, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The RFC 2617 digest response for the parameters (username, realm, nonce, uri, and qop with nc and cnonce), or null.</summary>
        public static string Digest(Dictionary<string, string> p, string method, string password)
        {
            string user, realm, nonce, uri, qop;
            if (!p.TryGetValue("username", out user) || !p.TryGetValue("realm", out realm) || !p.TryGetValue("nonce", out nonce)
                || !p.TryGetValue("uri", out uri)) return null;
            string ha1 = Md5(user + ":" + realm + ":" + password), ha2 = Md5(method + ":" + uri);
            return p.TryGetValue("qop", out qop)
                ? Md5(ha1 + ":" + nonce + ":" + (p.ContainsKey("nc") ? p["nc"] : "") + ":" + (p.ContainsKey("cnonce") ? p["cnonce"] : "") + ":" + qop + ":" + ha2)
                : Md5(ha1 + ":" + nonce + ":" + ha2);
        }

        /// <summary>The connection address and media ports of an SDP body (kept on the call; no RTP flows).</summary>
        public static CallMediaDescription MediaOf(string sdp)
        {
            if (string.IsNullOrEmpty(sdp)) return null;
            var c = Regex.Match(sdp, "^c=IN IP\\d (\\S+)", RegexOptions.Multiline);
            var channels = Regex.Matches(sdp, "^m=(\\w+) (\\d+)", RegexOptions.Multiline).Cast<Match>()
                .Select(m => new MediaChannelDescription(m.Groups[1].Value, int.Parse(m.Groups[2].Value))).ToList();
            return new CallMediaDescription(c.Success ? c.Groups[1].Value : null, channels);
        }

        #endregion
    }
}
