// Stand-in for the maker's SIP/media engine (VoIPSDK): the least SIP (RFC 3261, UDP only) that lets SIP phones
// reach the PBX hooks at the ports SetListenPort opens: REGISTER with an MD5 digest challenge (RFC 2617) checked
// through OnAuthenticationRequired/OnAuthenticationRequest (the extension's CheckPassword), expiry and unregister;
// INVITE/ACK/BYE/CANCEL from registered phones, or from another peer the PBX lets in through the same hooks, routed
// through the in-memory call manager, and out to registered phones the call manager rings; hold and resume by
// re-INVITE; REFER as a blind transfer, or with Replaces as an attended one; MESSAGE in through OnMessageReceived and
// out to a registered phone; DTMF by INFO (dtmf-relay).
// SIP client (provider) lines: REGISTER at the account's server (answering its digest challenge), again before it
// expires; calls to the line go out as INVITE to that server, its INVITEs come in as calls from the line. SIP trunks:
// a call to the trunk goes to its gateway as INVITE sip:<dialled number>@<gateway>.
// No RTP: the SDP is passed from one leg to the other. TCP/TLS endpoints are only recorded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using Ozeki.Network;
using TransportType = Ozeki.Network.TransportType;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.SIP;
using Ozeki.VoIP.SIP.Authentication;

namespace Ozeki.VoIP.Engine
{
    internal class SIPLayer
    {
        class Listener { public UdpClient Udp; public IPEndPoint Local; public string Host; }

        /// <summary>One call leg seen as a SIP dialog: the caller's leg (we are UAS) or a callee's leg (we are UAC).</summary>
        class Dialog
        {
            public ServerCall Leg; public bool Uas; public Listener Via; public IPEndPoint Remote; public Line Line;
            public SIPMessageText Invite; public string CallId, LocalTag, RemoteTag, Target, Sdp, LocalSdp;
            public int CSeq = 1; public bool Final, Answered, ByeReceived; public DateTime Ended = DateTime.MaxValue;
        }

        /// <summary>A SIP client account at a provider's server (a provider line).</summary>
        class Line
        {
            public PBX.Extensions.ISIPClientExtension Client; public SIPClientExtension Inner; public Listener Via; public IPEndPoint Server;
            public SIPMessageText Register; public string CallId, Tag; public int CSeq; public bool Pending; public DateTime Refresh = DateTime.MaxValue;
        }

        readonly PBXBase pbx;
        readonly CallManager manager;
        readonly Registrar registrar;
        readonly Configurator config;
        readonly ExtensionFactory factory;
        readonly object sync = new object();
        readonly List<Listener> listeners = new List<Listener>();
        readonly Dictionary<string, DateTime> nonces = new Dictionary<string, DateTime>();
        readonly Dictionary<string, KeyValuePair<DateTime, string>> sentResponses = new Dictionary<string, KeyValuePair<DateTime, string>>();
        readonly Dictionary<string, Dialog> dialogs = new Dictionary<string, Dialog>();
        readonly List<Line> lines = new List<Line>();
        readonly Random random = new Random();
        readonly Timer timer;
        bool closed;

        public SIPLayer(PBXBase pbx, CallManager manager, Registrar registrar, Configurator config, ExtensionFactory factory)
        {
            this.pbx = pbx; this.manager = manager; this.registrar = registrar; this.config = config; this.factory = factory;
            manager.SIPCallRequested += OnCallRequested;
            factory.ClientAdded += OnClientAdded;
            factory.ClientRemoved += OnClientRemoved;
            timer = new Timer(_ => Tick(), null, 1000, 1000);
        }

        /// <summary>Opens a UDP socket on the address and port and starts receiving.</summary>
        public void Listen(string address, int port, TransportType transport)
        {
            if (transport != TransportType.Udp) return;
            IPAddress ip;
            if (!IPAddress.TryParse(address, out ip)) throw new Common.Exceptions.VoIPException("Invalid listen address: " + address);
            var l = new Listener { Local = new IPEndPoint(ip, port), Host = (IPAddress.Any.Equals(ip) ? IPAddress.Loopback : ip) + ":" + port };
            try { l.Udp = new UdpClient(l.Local); }
            catch (SocketException ex) { throw new Common.Exceptions.VoIPException("Cannot listen on " + l.Local + ": " + ex.Message); }
            lock (sync) listeners.Add(l);
            new Thread(() => Receive(l)) { IsBackground = true, Name = "SIP " + l.Local }.Start();
        }

        public void Close()
        {
            lock (sync)
            {
                closed = true;
                timer.Dispose();
                foreach (var l in listeners) l.Udp.Close();
                listeners.Clear();
            }
            manager.SIPCallRequested -= OnCallRequested;
            factory.ClientAdded -= OnClientAdded;
            factory.ClientRemoved -= OnClientRemoved;
        }

        /// <summary>Messages to this extension go out as SIP MESSAGE requests.</summary>
        public void Attach(SIPExtension extension)
        {
            extension.MessageToSend -= OnMessageToSend;
            extension.MessageToSend += OnMessageToSend;
        }

        void Receive(Listener l)
        {
            while (!closed)
            {
                try
                {
                    var from = new IPEndPoint(IPAddress.Any, 0);
                    var data = l.Udp.Receive(ref from);
                    Handle(l, from, Encoding.UTF8.GetString(data));
                }
                catch (Exception ex)
                {
                    if (closed || ex is ObjectDisposedException) return;
                    if (!(ex is SocketException)) Common.Logger.Logger.Log(0, Common.Logger.LogLevel.Error, "VoIPSDK.SIP", ex.ToString());
                }
            }
        }

        static Endpoint EndpointOf(IPEndPoint ep) { return new Endpoint(ep.Address.ToString(), TransportType.Udp, ep.Port); }

        static string Key(SIPMessageText m) { return m["Call-ID"] + "|" + m["CSeq"] + "|" + SIPMessageText.ParamOf(m["Via"], "branch"); }

        void Handle(Listener l, IPEndPoint from, string text)
        {
            var manipulator = pbx.MessageManipulator;
            var modified = manipulator == null ? null : manipulator.ModifyIncomingMessage(new MessageModifierInfo(text, EndpointOf(from)));
            var m = SIPMessageText.Parse(modified ?? text);
            if (m == null) return;
            lock (sync)
            {
                pbx.ProcessSIPMessage(new SIPMessageInfo(modified ?? text), SIPMessageText.UserOf(m[m.IsRequest ? "From" : "To"]), EndpointOf(from), true);
                if (!m.IsRequest) { OnResponse(m); return; }
                KeyValuePair<DateTime, string> sent;
                if (m.Method != "ACK" && sentResponses.TryGetValue(Key(m), out sent)) { SendText(l, from, sent.Value, null); return; }
                switch (m.Method)
                {
                    case "REGISTER": OnRegister(l, from, m); break;
                    case "INVITE": OnInvite(l, from, m); break;
                    case "ACK": break;
                    case "BYE": OnBye(l, from, m); break;
                    case "CANCEL": OnCancel(l, from, m); break;
                    case "REFER": OnRefer(l, from, m); break;
                    case "MESSAGE": OnMessage(l, from, m); break;
                    case "INFO": OnInfo(l, from, m); break;
                    case "OPTIONS": Reply(l, from, m, 200, null); break;
                    default: Reply(l, from, m, 501, null); break;
                }
            }
        }

        #region Sending

        void Send(Listener l, IPEndPoint to, SIPMessageText m, string user)
        {
            var manipulator = pbx.MessageManipulator;
            if (manipulator != null)
            {
                var extra = manipulator.PrepareAdditionalHeaders(new MessageModifierInfo(m.ToString(), EndpointOf(to)));
                if (extra != null) foreach (var h in extra) m.Add(h.Name, h.Value);
            }
            string text = m.ToString();
            if (!m.IsRequest && m.Code >= 100) sentResponses[Key(m)] = new KeyValuePair<DateTime, string>(DateTime.Now, text);
            var modified = manipulator == null ? null : manipulator.ModifyOutgoingMessage(new MessageModifierInfo(text, EndpointOf(to)));
            SendText(l, to, modified ?? text, user ?? SIPMessageText.UserOf(m[m.IsRequest ? "To" : "From"]));
        }

        void SendText(Listener l, IPEndPoint to, string text, string user)
        {
            var data = Encoding.UTF8.GetBytes(text);
            try { l.Udp.Send(data, data.Length, to); }
            catch (Exception ex) { Common.Logger.Logger.Log(0, Common.Logger.LogLevel.Error, "VoIPSDK.SIP", "Send to " + to + ": " + ex.Message); return; }
            if (user != null) pbx.ProcessSIPMessage(new SIPMessageInfo(text), user, EndpointOf(to), false);
        }

        /// <summary>A response to a request: Via, From, To (with our tag), Call-ID and CSeq copied.</summary>
        void Reply(Listener l, IPEndPoint to, SIPMessageText request, int code, string toTag, params string[] headers)
        {
            var r = SIPMessageText.Response(code);
            foreach (var via in request.All("Via")) r.Add("Via", via);
            string toHeader = request["To"];
            if (code > 100 && SIPMessageText.ParamOf(toHeader, "tag") == null) toHeader += ";tag=" + (toTag ?? NewId());
            r.Add("From", request["From"]).Add("To", toHeader).Add("Call-ID", request["Call-ID"]).Add("CSeq", request["CSeq"]);
            if (!string.IsNullOrEmpty(config.Server_UserAgentName)) r.Add("Server", config.Server_UserAgentName);
            for (int i = 0; i + 1 < headers.Length; i += 2) r.Add(headers[i], headers[i + 1]);
            if (headers.Length % 2 == 1) { r.Add("Content-Type", "application/sdp"); r.Body = headers[headers.Length - 1]; }
            Send(l, to, r, null);
        }

        /// <summary>A new request from us (in or out of a dialog).</summary>
        SIPMessageText Request(Listener l, string method, string uri, string from, string to, string callId, int cseq, string branch = null)
        {
            var r = SIPMessageText.Request(method, uri)
                .Add("Via", "SIP/2.0/UDP " + l.Host + ";branch=" + (branch ?? "z9hG4bK" + NewId()) + ";rport")
                .Add("Max-Forwards", "70").Add("From", from).Add("To", to).Add("Call-ID", callId).Add("CSeq", cseq + " " + method);
            if (!string.IsNullOrEmpty(config.Server_UserAgentName)) r.Add("User-Agent", config.Server_UserAgentName);
            return r;
        }

        string NewId() { lock (random) return random.Next().ToString("x8") + random.Next().ToString("x8"); }

        /// <summary>An SDP of our own where the other leg has none (nothing listens there: no RTP in this engine).</summary>
        string OwnSdp(Listener l)
        {
            string host = l.Host.Split(':')[0];
            return "v=0\r\no=- 0 0 IN IP4 " + host + "\r\ns=" + config.SDP_SessionName + "\r\nc=IN IP4 " + host + "\r\nt=0 0\r\nm=audio "
                + pbx.MinRTPPort + " RTP/AVP 0 8 101\r\na=rtpmap:101 telephone-event/8000\r\na=sendrecv\r\n";
        }

        Listener ListenerFor(IPEndPoint local)
        {
            return listeners.FirstOrDefault(l => l.Local.Equals(local)) ?? listeners.FirstOrDefault();
        }

        #endregion

        #region Registration

        /// <summary>The registered binding the request comes from (extension ID and source address).</summary>
        SIPExtension Binding(string extensionID, IPEndPoint from)
        {
            return registrar.All.FirstOrDefault(e => e.ExtensionID == extensionID && from.Equals(e.InstanceInfo.Transport.RemoteEndPoint));
        }

        void Challenge(Listener l, IPEndPoint from, SIPMessageText request, bool stale)
        {
            string nonce = NewId() + NewId();
            nonces[nonce] = DateTime.Now;
            Reply(l, from, request, 401, null, "WWW-Authenticate", "Digest realm=\"" + config.Authentication_Realm + "\", nonce=\"" + nonce
                + "\", algorithm=MD5, qop=\"auth\"" + (stale ? ", stale=true" : ""));
        }

        bool FreshNonce(string nonce)
        {
            DateTime issued;
            return nonce != null && nonces.TryGetValue(nonce, out issued) && (DateTime.Now - issued).TotalSeconds <= Math.Max(config.Authentication_NonceExpirationTime, 5);
        }

        void OnRegister(Listener l, IPEndPoint from, SIPMessageText request)
        {
            string id = SIPMessageText.UserOf(request["To"]), contact = request["Contact"];
            if (string.IsNullOrEmpty(id)) { Reply(l, from, request, 400, null); return; }
            int expires;
            if (contact != null && contact.Trim() == "*") expires = 0;
            else if (!int.TryParse(SIPMessageText.ParamOf(contact, "expires") ?? request["Expires"], out expires)) expires = config.Registration_DefaultExpireTime;

            var extension = Peer(l, from, request, request["To"]);
            var result = Authenticate(l, from, request, extension, authInfo => pbx.ProcessRegister(extension, SIPMessageText.AddressOf(request["From"]), expires, authInfo));
            if (result == null) return;
            switch (result.Status)
            {
                case RegisterStatus.OK:
                    if (expires == 0) Reply(l, from, request, 200, null);
                    else Reply(l, from, request, 200, null, "Contact", "<" + SIPMessageText.UriOf(contact) + ">;expires=" + expires, "Expires", expires.ToString());
                    break;
                case RegisterStatus.NotFound: Reply(l, from, request, 404, null); break;
                case RegisterStatus.Forbidden: Reply(l, from, request, 403, null); break;
                default: Reply(l, from, request, 500, null); break;
            }
        }

        /// <summary>The SIP extension of the peer a request comes from (its registered binding, or a new one), with the address of
        /// record (AOR), transport, contact and user agent the request tells.</summary>
        SIPExtension Peer(Listener l, IPEndPoint from, SIPMessageText request, string aor)
        {
            string contact = request["Contact"];
            var extension = Binding(SIPMessageText.UserOf(aor), from) ?? new SIPExtension(SIPMessageText.UserOf(aor), null, "SIP");
            Attach(extension);
            var info = extension.InstanceInfo;
            info.Transport.RemoteEndPoint = from;
            info.Transport.LocalEndPoint = l.Local;
            info.Transport.Protocol = TransportType.Udp;
            info.Identity = SIPMessageText.AddressOf(aor);
            if (contact != null && contact.Trim() != "*") info.Contact = SIPMessageText.AddressOf(contact);
            info.UserAgent = request["User-Agent"];
            return extension;
        }

        /// <summary>The PBX decides on the request (AuthenticationRequired, then AuthenticationRequest in <paramref name="process"/>, whose
        /// answer comes back): null when the request got a challenge instead, as the PBX requires credentials it lacks or its nonce is stale.</summary>
        T Authenticate<T>(Listener l, IPEndPoint from, SIPMessageText request, SIPExtension extension, Func<RequestAuthenticationInfo, T> process) where T : class
        {
            var authInfo = new RequestAuthenticationInfo(request.Method);
            string authorization = request["Authorization"];
            if (authorization == null && pbx.ProcessAuthenticationRequired(extension, authInfo)) { Challenge(l, from, request, false); return null; }
            if (authorization != null)
            {
                var digest = SIPMessageText.DigestParams(authorization);
                string nonce, realm;
                digest.TryGetValue("nonce", out nonce);
                if (!FreshNonce(nonce)) { Challenge(l, from, request, true); return null; }
                digest.TryGetValue("username", out var user);
                extension.AuthName = user;
                bool realmOk = digest.TryGetValue("realm", out realm) && realm == config.Authentication_Realm;
                extension.DigestCheck = (name, password, i) => realmOk && SIPMessageText.DigestMatches(digest, request.Method, password);
            }
            try { return process(authInfo); }
            finally { extension.DigestCheck = null; }
        }

        /// <summary>Each second: registrations whose time ran out, and old responses, nonces and dialogs are dropped.</summary>
        void Tick()
        {
            try
            {
                lock (sync)
                {
                    if (closed) return;
                    var now = DateTime.Now;
                    foreach (var e in registrar.All.Where(e => e.InstanceInfo.RegInfo.IsRegistered && e.LastRegisterDate.HasValue
                        && e.LastRegisterDate.Value.AddSeconds(e.InstanceInfo.RegInfo.Expires) < now).ToList())
                    {
                        pbx.ProcessRegisterTimeout(e);
                        registrar.Remove(e);
                    }
                    foreach (var k in sentResponses.Where(r => (now - r.Value.Key).TotalSeconds > 32).Select(r => r.Key).ToList()) sentResponses.Remove(k);
                    foreach (var k in nonces.Where(n => (now - n.Value).TotalSeconds > 600).Select(n => n.Key).ToList()) nonces.Remove(k);
                    foreach (var k in dialogs.Where(d => (now - d.Value.Ended).TotalSeconds > 32).Select(d => d.Key).ToList()) dialogs.Remove(k);
                    foreach (var line in lines.Where(x => x.Refresh <= now).ToList())
                    {
                        if (!line.Pending) { SendRegister(line, line.Client.Config.ExpirationTime); continue; }
                        line.Pending = false;
                        line.Refresh = now.AddSeconds(60);
                        SetLineState(line, RegState.Error, RegError.Timeout, "Request Timeout");
                    }
                }
            }
            catch (Exception ex) { Common.Logger.Logger.Log(0, Common.Logger.LogLevel.Error, "VoIPSDK.SIP", ex.ToString()); }
        }

        #endregion

        #region Provider lines

        /// <summary>A SIP client account joins: it registers at its server (or outbound proxy, "host[:port]") when the account asks for
        /// registration, and is ready at once when it does not.</summary>
        void OnClientAdded(object sender, VoIPEventArgs<PBX.Extensions.ISIPClientExtension> e)
        {
            lock (sync)
            {
                var client = e.Item;
                var account = client.SIPAccount;
                var line = new Line { Client = client, Inner = ExtensionFactory.Unwrap(client), CallId = NewId() + "@" + Dns.GetHostName(), Tag = NewId() };
                try
                {
                    var server = (string.IsNullOrEmpty(account.OutboundProxy) ? account.DomainServerHost : account.OutboundProxy).Split(':');
                    line.Server = new IPEndPoint(Dns.GetHostAddresses(server[0]).First(a => a.AddressFamily == AddressFamily.InterNetwork), server.Length > 1 ? int.Parse(server[1]) : 5060);
                }
                catch (Exception ex) { SetLineState(line, RegState.Error, RegError.NotFound, ex.Message); return; }
                line.Via = listeners.Where(x => x.Local.Port == client.Config.LocalPort)
                    .OrderBy(x => IPAddress.IsLoopback(x.Local.Address) != IPAddress.IsLoopback(line.Server.Address)).FirstOrDefault() ?? listeners.FirstOrDefault();
                var transport = line.Inner.InstanceInfo.Transport;
                transport.RemoteEndPoint = line.Server;
                transport.LocalEndPoint = line.Via == null ? null : line.Via.Local;
                transport.Protocol = TransportType.Udp;
                lines.Add(line);
                if (!account.RegistrationRequired) SetLineState(line, RegState.RegistrationSucceeded);
                else if (line.Via == null) SetLineState(line, RegState.Error, RegError.ServiceUnavailable, "No SIP listener");
                else SendRegister(line, client.Config.ExpirationTime);
            }
        }

        /// <summary>The account leaves: a registered one unregisters (Expires: 0).</summary>
        void OnClientRemoved(object sender, VoIPEventArgs<PBX.Extensions.ISIPClientExtension> e)
        {
            lock (sync)
            {
                var line = lines.FirstOrDefault(x => x.Client == e.Item);
                if (line == null) return;
                lines.Remove(line);
                if (line.Client.SIPAccount.RegistrationRequired && line.Inner.RegState == RegState.RegistrationSucceeded && !closed) SendRegister(line, 0);
            }
        }

        void SendRegister(Line line, int expires)
        {
            var account = line.Client.SIPAccount;
            string aor = "<sip:" + account.UserName + "@" + account.DomainServerHost + ">";
            line.Register = Request(line.Via, "REGISTER", "sip:" + account.DomainServerHost, aor + ";tag=" + line.Tag, aor, line.CallId, ++line.CSeq)
                .Add("Contact", "<sip:" + account.UserName + "@" + line.Via.Host + ">").Add("Expires", expires.ToString());
            line.Pending = true;
            line.Refresh = DateTime.Now.AddSeconds(32);
            if (line.Client.RegState != RegState.RegistrationSucceeded && expires > 0) SetLineState(line, RegState.RegistrationRequested);
            Send(line.Via, line.Server, line.Register, null);
        }

        /// <summary>The server's answer to a REGISTER: a challenge is answered with the account's credentials (once), 2xx registers
        /// the line until half its granted time has passed, an error is reported and tried again after a minute.</summary>
        void OnRegisterResponse(SIPMessageText response)
        {
            var line = lines.FirstOrDefault(x => x.CallId == response["Call-ID"]);
            if (line == null || !line.Pending || response.Code < 200 || response["CSeq"] != line.Register["CSeq"]) return;
            if (Challenged(line.Register, response))
            {
                line.Register = WithCredentials(line, line.Register, response, ++line.CSeq);
                Send(line.Via, line.Server, line.Register, null);
                return;
            }
            line.Pending = false;
            int expires;
            if (response.Code >= 300)
            {
                line.Refresh = DateTime.Now.AddSeconds(60);
                int code = response.Code;
                SetLineState(line, RegState.Error, code == 401 || code == 403 || code == 407 ? RegError.Forbidden : code == 404 ? RegError.NotFound
                    : code == 408 ? RegError.Timeout : code == 486 || code == 600 ? RegError.Busy : code == 503 ? RegError.ServiceUnavailable : RegError.None, response.Code + " " + response.Reason);
                return;
            }
            if (!int.TryParse(SIPMessageText.ParamOf(response["Contact"], "expires") ?? response["Expires"] ?? line.Register["Expires"], out expires)) expires = line.Client.Config.ExpirationTime;
            line.Refresh = DateTime.Now.AddSeconds(Math.Max(expires / 2, 1));
            line.Inner.RegistrationInfo.UserAgentName = response["Server"];
            SetLineState(line, RegState.RegistrationSucceeded);
        }

        void SetLineState(Line line, RegState state, RegError error = RegError.None, string reason = null)
        {
            if (state != line.Inner.RegState || state == RegState.Error) line.Inner.SetRegState(state, error, reason);
        }

        /// <summary>A 401/407 to a request that carried no credentials yet.</summary>
        static bool Challenged(SIPMessageText request, SIPMessageText response)
        {
            return (response.Code == 401 || response.Code == 407) && request["Authorization"] == null && request["Proxy-Authorization"] == null;
        }

        /// <summary>The request again (next CSeq, new branch) with the account's digest credentials for the challenge (RFC 2617).</summary>
        SIPMessageText WithCredentials(Line line, SIPMessageText request, SIPMessageText challenge, int cseq)
        {
            var account = line.Client.SIPAccount;
            var r = Request(line.Via, request.Method, request.Uri, request["From"], request["To"], request["Call-ID"], cseq);
            foreach (var h in request.Headers.Where(h => !r.Headers.Any(x => string.Equals(x.Key, h.Key, StringComparison.OrdinalIgnoreCase)))) r.Add(h.Key, h.Value);
            r.Body = request.Body;
            var challengeParams = SIPMessageText.DigestParams(challenge[challenge.Code == 407 ? "Proxy-Authenticate" : "WWW-Authenticate"]);
            var credentials = new Dictionary<string, string> { { "username", string.IsNullOrEmpty(account.AuthName) ? account.UserName : account.AuthName }, { "uri", request.Uri } };
            foreach (var name in new[] { "realm", "nonce", "opaque" }) if (challengeParams.ContainsKey(name)) credentials[name] = challengeParams[name];
            if (challengeParams.ContainsKey("qop")) { credentials["qop"] = "auth"; credentials["nc"] = "00000001"; credentials["cnonce"] = NewId(); }
            credentials["response"] = SIPMessageText.Digest(credentials, request.Method, account.Password);
            r.Add(challenge.Code == 407 ? "Proxy-Authorization" : "Authorization", "Digest " + string.Join(", ", credentials.Select(x => x.Key + (x.Key == "qop" || x.Key == "nc" ? "=" + x.Value : "=\"" + x.Value + "\""))) + ", algorithm=MD5");
            return r;
        }

        #endregion

        #region Calls

        /// <summary>A new INVITE from a registered phone, a client line's server or a peer the PBX lets in: a calling leg handed to
        /// OnCallRequestReceived.</summary>
        void OnInvite(Listener l, IPEndPoint from, SIPMessageText request)
        {
            Dialog d;
            if (SIPMessageText.ParamOf(request["To"], "tag") != null)
            {
                // re-INVITE: an offer that stops sending (sendonly, inactive, no address) holds the other party, any other resumes;
                // the earlier answer is repeated.
                if (!dialogs.TryGetValue(request["Call-ID"] ?? "", out d) || !d.Answered) { Reply(l, from, request, 481, null); return; }
                if (!string.IsNullOrEmpty(request.Body))
                {
                    if (Regex.IsMatch(request.Body, "a=sendonly|a=inactive|c=IN IP4 0\\.0\\.0\\.0")) d.Leg.Hold(); else d.Leg.Unhold();
                }
                Reply(l, from, request, 200, d.LocalTag, "Contact", "<sip:" + l.Host + ">", d.LocalSdp ?? OwnSdp(l));
                return;
            }
            var caller = (IExtensionBase)Binding(SIPMessageText.UserOf(request["From"]), from) ?? lines.Where(x => from.Equals(x.Server)).Select(x => x.Client).FirstOrDefault();
            if (caller == null)
            {
                // Neither a registered phone nor a client line (a SIP trunk's gateway, say): the PBX decides on the peer, as for a REGISTER.
                var peer = Peer(l, from, request, request["From"]);
                var auth = Authenticate(l, from, request, peer, authInfo => pbx.ProcessAuthentication(peer, authInfo));
                if (auth == null) return;
                if (!auth.AuthenticationAccepted)
                {
                    Common.Logger.Logger.Log(0, Common.Logger.LogLevel.Warning, "VoIPSDK.SIP", "INVITE from " + from + " refused by the PBX: the authentication of "
                        + SIPMessageText.UserOf(request["From"]) + " was not accepted");
                    Reply(l, from, request, 403, null);
                    return;
                }
                caller = peer;
            }
            Reply(l, from, request, 100, null);
            var leg = manager.CreateCall(caller, new DialParameters(new DialInfo(SIPMessageText.UserOf(request.Uri) ?? "", SIPMessageText.AddressOf(request["From"]))));
            leg.CallID = request["Call-ID"];
            leg.MediaDescription = SIPMessageText.MediaOf(request.Body);
            d = new Dialog { Leg = leg, Uas = true, Via = l, Remote = from, Invite = request, CallId = request["Call-ID"], LocalTag = NewId(),
                RemoteTag = SIPMessageText.ParamOf(request["From"], "tag"), Target = SIPMessageText.UriOf(request["Contact"] ?? request["From"]), Sdp = request.Body };
            dialogs[d.CallId] = d;
            leg.CallStateChanged += (s, e) => { lock (sync) OnLegState(d, e); };
            pbx.ProcessCallRequest(leg);
        }

        /// <summary>The call manager rings a SIP extension: an INVITE goes to where it registered from.</summary>
        void OnCallRequested(object sender, VoIPEventArgs<IPBXCall> e)
        {
            lock (sync)
            {
                var leg = (ServerCall)e.Item;
                var extension = leg.Owner as PBX.Extensions.ISIPExtension;
                var transport = extension == null ? null : extension.InstanceInfo.Transport;
                var line = lines.FirstOrDefault(x => x.Client == leg.Owner || x.Inner == leg.Owner);
                var l = line != null ? line.Via : transport == null || transport.RemoteEndPoint == null ? null : ListenerFor(transport.LocalEndPoint);
                if (l == null) { leg.Reject(); return; }
                var contact = extension.InstanceInfo.Contact;
                var dial = leg.DialInfo;
                // A provider line: the call goes to its server, from the account. A SIP trunk: the dialled number goes to its gateway.
                bool trunk = line == null && contact != null && extension is PBX.Extensions.SIP.ISIPTrunkExtension;
                string host = line != null ? line.Client.SIPAccount.DomainServerHost : trunk ? contact.Address : l.Host, user = line != null ? line.Client.SIPAccount.UserName : dial.CallerID;
                var d = new Dialog { Leg = leg, Via = l, Remote = line != null ? line.Server : transport.RemoteEndPoint, CallId = leg.CallID, LocalTag = NewId(), Line = line,
                    Target = line != null || trunk ? "sip:" + dial.Dialed + "@" + host : contact != null ? "sip:" + contact.UserName + "@" + contact.Address : "sip:" + extension.ExtensionID + "@" + transport.RemoteEndPoint };
                var other = leg.Session == null ? null : leg.Session.Caller;
                Dialog otherDialog = other == null ? null : dialogs.Values.FirstOrDefault(x => x.Leg == other);
                d.LocalSdp = otherDialog != null && !string.IsNullOrEmpty(otherDialog.Sdp) ? otherDialog.Sdp : OwnSdp(l);
                var invite = Request(l, "INVITE", d.Target, FromHeader(dial.CallerDisplay, user, host) + ";tag=" + d.LocalTag, "<sip:" + dial.Dialed + "@" + host + ">", d.CallId, d.CSeq)
                    .Add("Contact", "<sip:" + user + "@" + l.Host + ">").Add("Content-Type", "application/sdp");
                invite.Body = d.LocalSdp;
                d.Invite = invite;
                dialogs[d.CallId] = d;
                leg.CallStateChanged += (s, args) => { lock (sync) OnLegState(d, args); };
                var wrapper = line == null ? null : line.Client as PBX.Extensions.SIP.SIPClientWrapper;
                if (wrapper != null) wrapper.OnCalled(leg, other);
                Send(l, d.Remote, invite, extension.ExtensionID);
            }
        }

        static string FromHeader(string display, string user, string host)
        {
            return (string.IsNullOrEmpty(display) ? "" : "\"" + display + "\" ") + "<sip:" + user + "@" + host + ">";
        }

        /// <summary>A leg changed state in the engine: the phone on that leg is told (180/200/error, BYE or CANCEL).</summary>
        void OnLegState(Dialog d, CallStateChangedArgs e)
        {
            if (d.Uas && !d.Final && e.State == CallState.Ringing) Reply(d.Via, d.Remote, d.Invite, 180, d.LocalTag);
            else if (d.Uas && !d.Final && e.State.IsInCall())
            {
                d.Final = d.Answered = true;
                var other = d.Leg.Session == null ? null : dialogs.Values.FirstOrDefault(x => x.Leg == d.Leg.Session.Other(d.Leg));
                d.LocalSdp = other != null && !string.IsNullOrEmpty(other.Sdp) ? other.Sdp : OwnSdp(d.Via);
                Reply(d.Via, d.Remote, d.Invite, 200, d.LocalTag, "Contact", "<sip:" + d.Via.Host + ">", d.LocalSdp);
            }
            else if (e.State.IsCallEnded() && d.Ended == DateTime.MaxValue)
            {
                d.Ended = DateTime.Now;
                if (d.Uas && !d.Final) { d.Final = true; Reply(d.Via, d.Remote, d.Invite, ErrorCode(e), d.LocalTag); }
                else if (!d.Uas && !d.Final) Send(d.Via, d.Remote, Request(d.Via, "CANCEL", d.Target, d.Invite["From"], d.Invite["To"], d.CallId, d.CSeq,
                    SIPMessageText.ParamOf(d.Invite["Via"], "branch")), null);
                else if (d.Answered && !d.ByeReceived) SendInDialog(d, "BYE");
            }
        }

        /// <summary>The SIP status for a calling leg that ended unanswered: the code the engine gave, or one that fits the state.</summary>
        static int ErrorCode(CallStateChangedArgs e)
        {
            int code;
            if (e.Error != null && int.TryParse(e.Error.Split(' ')[0], out code) && code >= 400 && code < 700) return code;
            return e.State == CallState.Busy ? 486 : e.State == CallState.Rejected ? 603 : e.State == CallState.CallCanceled ? 487 : 480;
        }

        void SendInDialog(Dialog d, string method)
        {
            string local = d.Uas ? d.Invite["To"] + ";tag=" + d.LocalTag : d.Invite["From"];
            string remote = d.Uas ? d.Invite["From"] : d.Invite["To"] + (d.RemoteTag == null ? "" : ";tag=" + d.RemoteTag);
            int cseq = method == "ACK" ? d.CSeq : d.Uas ? d.CSeq++ : ++d.CSeq;
            Send(d.Via, d.Remote, Request(d.Via, method, d.Target, local, remote, d.CallId, cseq), null);
        }

        /// <summary>A response to a request we sent; only INVITE responses matter (ACK, answer or refusal of the ringing leg).</summary>
        void OnResponse(SIPMessageText response)
        {
            Dialog d;
            if ((response["CSeq"] ?? "").EndsWith("REGISTER")) { OnRegisterResponse(response); return; }
            if (!dialogs.TryGetValue(response["Call-ID"] ?? "", out d) || d.Uas || !(response["CSeq"] ?? "").EndsWith("INVITE") || response.Code < 200) return;
            d.RemoteTag = SIPMessageText.ParamOf(response["To"], "tag");
            if (response.Code < 300)
            {
                d.Target = SIPMessageText.UriOf(response["Contact"]) ?? d.Target;
                SendInDialog(d, "ACK");
                if (d.Final) return;
                d.Final = d.Answered = true;
                if (d.Ended != DateTime.MaxValue) { SendInDialog(d, "BYE"); return; }
                d.Sdp = response.Body;
                d.Leg.MediaDescription = SIPMessageText.MediaOf(response.Body);
                d.Leg.Answer();
                return;
            }
            var ack = Request(d.Via, "ACK", d.Target, d.Invite["From"], response["To"], d.CallId, d.CSeq, SIPMessageText.ParamOf(d.Invite["Via"], "branch"));
            Send(d.Via, d.Remote, ack, null);
            if (d.Final) return;
            // The provider asks for the account's credentials: the INVITE goes again with them (once).
            if (d.Line != null && Challenged(d.Invite, response) && d.Ended == DateTime.MaxValue)
            {
                d.Invite = WithCredentials(d.Line, d.Invite, response, ++d.CSeq);
                Send(d.Via, d.Remote, d.Invite, null);
                return;
            }
            d.Final = true;
            d.Leg.Reject();
        }

        void OnBye(Listener l, IPEndPoint from, SIPMessageText request)
        {
            Dialog d;
            if (!dialogs.TryGetValue(request["Call-ID"] ?? "", out d)) { Reply(l, from, request, 481, null); return; }
            Reply(l, from, request, 200, null);
            d.ByeReceived = true;
            d.Leg.HangUp();
        }

        void OnCancel(Listener l, IPEndPoint from, SIPMessageText request)
        {
            Dialog d;
            if (!dialogs.TryGetValue(request["Call-ID"] ?? "", out d) || !d.Uas) { Reply(l, from, request, 481, null); return; }
            Reply(l, from, request, 200, d.LocalTag);
            if (!d.Final) d.Leg.HangUp();
        }

        /// <summary>INFO in a call: a key pressed on the phone (application/dtmf-relay, Signal= and Duration=) reaches the other party
        /// as DTMF, as a tone that starts and then is complete.</summary>
        void OnInfo(Listener l, IPEndPoint from, SIPMessageText request)
        {
            Dialog d;
            if (!dialogs.TryGetValue(request["Call-ID"] ?? "", out d)) { Reply(l, from, request, 481, null); return; }
            var signal = Regex.Match(request.Body, "^\\s*Signal\\s*=\\s*([0-9*#A-D])\\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase);
            if (!(request["Content-Type"] ?? "").StartsWith("application/dtmf-relay", StringComparison.OrdinalIgnoreCase) || !signal.Success)
            {
                Reply(l, from, request, 415, null);
                return;
            }
            Reply(l, from, request, 200, null);
            int duration;
            int.TryParse(Regex.Match(request.Body, "^\\s*Duration\\s*=\\s*(\\d+)", RegexOptions.Multiline | RegexOptions.IgnoreCase).Groups[1].Value, out duration);
            var other = d.Leg.Session == null ? null : d.Leg.Session.Other(d.Leg);
            if (other == null) return;
            int key = (int)DtmfNamedEventConverter.FromString(signal.Groups[1].Value);
            other.RaiseDtmf(true, new DtmfInfo(key, 0, DtmfSignallingMode.SIPInfo));
            other.RaiseDtmf(false, new DtmfInfo(key, duration, DtmfSignallingMode.SIPInfo));
        }

        /// <summary>REFER in an answered call: the other party goes on to the Refer-To number (blind transfer), or, when Refer-To
        /// names the phone's other call (Replaces), is joined with that call's other party (attended transfer).</summary>
        void OnRefer(Listener l, IPEndPoint from, SIPMessageText request)
        {
            Dialog d, other = null;
            string referTo = request["Refer-To"], target = SIPMessageText.UserOf(referTo);
            if (!dialogs.TryGetValue(request["Call-ID"] ?? "", out d) || !d.Answered) { Reply(l, from, request, 481, null); return; }
            var replaces = Regex.Match(referTo ?? "", "Replaces=([^&>]+)", RegexOptions.IgnoreCase);
            if (string.IsNullOrEmpty(target) || (replaces.Success && !dialogs.TryGetValue(System.Uri.UnescapeDataString(replaces.Groups[1].Value).Split(';')[0], out other)))
            {
                Reply(l, from, request, replaces.Success ? 481 : 400, null);
                return;
            }
            Reply(l, from, request, 202, d.LocalTag);
            if (other != null) d.Leg.AttendedTransfer(other.Leg); else d.Leg.BlindTransfer(target);
        }

        #endregion

        #region Messages

        /// <summary>A MESSAGE from a registered phone goes to OnMessageReceived.</summary>
        void OnMessage(Listener l, IPEndPoint from, SIPMessageText request)
        {
            string sender = SIPMessageText.UserOf(request["From"]);
            var source = Binding(sender, from);
            if (source == null) { Reply(l, from, request, 403, null); return; }
            pbx.ProcessMessage(new Message(source, sender, SIPMessageText.UriOf(request.Uri), request.Body, request["Content-Type"] ?? "text/plain"));
            Reply(l, from, request, 200, null);
        }

        /// <summary>A message for a registered phone goes out as a MESSAGE request.</summary>
        void OnMessageToSend(object sender, VoIPEventArgs<Message> e)
        {
            lock (sync)
            {
                var extension = (SIPExtension)sender;
                var transport = extension.InstanceInfo.Transport;
                var l = transport.RemoteEndPoint == null ? null : ListenerFor(transport.LocalEndPoint);
                if (l == null || !extension.InstanceInfo.RegInfo.IsRegistered) return;
                var contact = extension.InstanceInfo.Contact;
                string target = contact != null ? "sip:" + contact.UserName + "@" + contact.Address : "sip:" + extension.ExtensionID + "@" + transport.RemoteEndPoint;
                string from = e.Item.Sender;
                if (from != null && from.StartsWith("sip:")) from = SIPMessageText.UserOf(from);
                var m = Request(l, "MESSAGE", target, FromHeader(null, from, l.Host) + ";tag=" + NewId(), "<sip:" + extension.ExtensionID + "@" + l.Host + ">", NewId() + "@" + l.Host.Split(':')[0], 1)
                    .Add("Content-Type", e.Item.ContentType ?? "text/plain");
                m.Body = e.Item.Content ?? "";
                Send(l, transport.RemoteEndPoint, m, extension.ExtensionID);
            }
        }

        /// <summary>An event's state for an account goes to each phone registered for it as a NOTIFY (no SUBSCRIBE needed).</summary>
        internal void Notify(string account, string eventPackage, string contentType, string content)
        {
            lock (sync)
            {
                foreach (var extension in registrar.All.Where(e => e.ExtensionID == account && e.InstanceInfo.RegInfo.IsRegistered))
                {
                    var transport = extension.InstanceInfo.Transport;
                    var l = transport.RemoteEndPoint == null ? null : ListenerFor(transport.LocalEndPoint);
                    if (l == null) continue;
                    var contact = extension.InstanceInfo.Contact;
                    string target = contact != null ? "sip:" + contact.UserName + "@" + contact.Address : "sip:" + account + "@" + transport.RemoteEndPoint;
                    var m = Request(l, "NOTIFY", target, "<sip:" + account + "@" + l.Host + ">;tag=" + NewId(), "<sip:" + account + "@" + l.Host + ">", NewId() + "@" + l.Host.Split(':')[0], 1)
                        .Add("Event", eventPackage).Add("Subscription-State", "active").Add("Content-Type", contentType);
                    m.Body = content ?? "";
                    Send(l, transport.RemoteEndPoint, m, account);
                }
            }
        }

        #endregion
    }
}
