// Stand-in for the maker's SIP/media engine (VoIPSDK): SIP address, message and mapping types (Ozeki.VoIP.SIP*).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using Ozeki.Network;

namespace Ozeki.VoIP.SIP
{
    public class SIPParam
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class SIPAddress
    {
        public SIPAddress() { Parameters = new List<SIPParam>(); AddrSpecType = AddrSpecType.Sip; }
        public SIPAddress(string displayName, string userName, string address) : this() { DisplayName = displayName; UserName = userName; Address = address; }
        public string DisplayName { get; set; }
        public string UserName { get; set; }
        /// <summary>host[:port]</summary>
        public string Address { get; set; }
        public AddrSpecType AddrSpecType { get; set; }
        public List<SIPParam> Parameters { get; set; }
        public void SetHostPort(string hostPort) { Address = hostPort; }
        public override string ToString()
        {
            string uri = (AddrSpecType == AddrSpecType.Sips ? "sips:" : "sip:") + (string.IsNullOrEmpty(UserName) ? "" : UserName + "@") + Address;
            return string.IsNullOrEmpty(DisplayName) ? "<" + uri + ">" : "\"" + DisplayName + "\" <" + uri + ">";
        }
    }

    /// <summary>A SIP message as seen by the engine's logging hooks.</summary>
    public class SIPMessageInfo
    {
        public SIPMessageInfo(string text) { this.text = text; }
        readonly string text;
        public override string ToString() { return text; }
    }

    public class SIPInstantMessageResult { }

    /// <summary>Kinds of waiting messages in a message summary (RFC 3842).</summary>
    public enum MessageContextClass { None, Voice, Fax, Pager, Multimedia, Text }

    /// <summary>A SUBSCRIBE the PBX may accept (event package, who subscribes, for which account).</summary>
    public class SubscriptionInfo
    {
        public SubscriptionInfo(string eventPackage, SIPAddress subscriber, SIPAddress target) { Event = eventPackage; Subscriber = subscriber; Target = target; }
        public string Event { get; private set; }
        public SIPAddress Subscriber { get; private set; }
        public SIPAddress Target { get; private set; }
    }

    /// <summary>A message-waiting summary: per kind, the new and old message counts.</summary>
    public class MessageSummary
    {
        readonly Dictionary<MessageContextClass, int[]> counts = new Dictionary<MessageContextClass, int[]>();
        public MessageSummary(string messageAccount) { MessageAccount = messageAccount; }
        public string MessageAccount { get; private set; }
        public bool MessagesWaiting { get { foreach (var c in counts.Values) if (c[0] > 0) return true; return false; } }
        public void Add(MessageContextClass contextClass, bool isNew)
        {
            int[] c;
            if (!counts.TryGetValue(contextClass, out c)) counts[contextClass] = c = new int[2];
            c[isNew ? 0 : 1]++;
        }
        public int GetNewCount(MessageContextClass contextClass) { int[] c; return counts.TryGetValue(contextClass, out c) ? c[0] : 0; }
        public int GetOldCount(MessageContextClass contextClass) { int[] c; return counts.TryGetValue(contextClass, out c) ? c[1] : 0; }
        public override string ToString()
        {
            var text = "Messages-Waiting: " + (MessagesWaiting ? "yes" : "no") + "\r\n" + (MessageAccount == null ? "" : "Message-Account: " + MessageAccount + "\r\n");
            foreach (var c in counts) text += c.Key + "-Message: " + c.Value[0] + "/" + c.Value[1] + "\r\n";
            return text;
        }
    }

    public class MessageModifierInfo
    {
        public MessageModifierInfo(string message, Endpoint remoteEndpoint) { Message = message; RemoteEndpoint = remoteEndpoint; }
        public string Message { get; set; }
        public Endpoint RemoteEndpoint { get; set; }
    }

    public class PreparedExtensionHeader
    {
        public PreparedExtensionHeader(string name, string value) { Name = name; Value = value; }
        public string Name { get; private set; }
        public string Value { get; private set; }
    }

    /// <summary>Lets the application rewrite or add to SIP messages going in and out.</summary>
    public interface ISIPMessageManipulator
    {
        string ModifyIncomingMessage(MessageModifierInfo info);
        string ModifyOutgoingMessage(MessageModifierInfo info);
        IEnumerable<PreparedExtensionHeader> PrepareAdditionalHeaders(MessageModifierInfo info);
    }

    public enum SIPMappingField
    {
        RequestUriUser, RequestUriHost, ContactUser, ContactHost, ToDisplayName, ToUser, ToHost, FromDisplayName, FromUser, FromHost,
        RemotePartyIDCalledPartyDisplayName, RemotePartyIDCalledPartyUser, RemotePartyIDCalledPartyHost,
        RemotePartyIDCallingPartyDisplayName, RemotePartyIDCallingPartyUser, RemotePartyIDCallingPartyHost,
        PAssertedIdentityDisplayName, PAssertedIdentityUser, PAssertedIdentityHost, UserAgent
    }

    public enum CallProperty { CallerID, CallerDisplayName, CallerHostPort, CalledNumber, CalledDisplayName, CalledHostPort, CustomValue }

    public class SIPHeaderMapping
    {
        public SIPHeaderMapping(SIPMappingField field, CallProperty property) { Field = field; Property = property; }
        public SIPMappingField Field { get; private set; }
        public CallProperty Property { get; private set; }
        public string CustomValue { get; set; }
    }

    public class InboundCallHeaderMapping
    {
        readonly Dictionary<CallProperty, SIPHeaderMapping> mappings = new Dictionary<CallProperty, SIPHeaderMapping>();
        public void AddOrUpdateMapping(SIPHeaderMapping mapping) { mappings[mapping.Property] = mapping; }
        public IEnumerable<SIPHeaderMapping> Mappings { get { return mappings.Values; } }
    }

    public class InviteArgs
    {
        public InviteArgs(SIPAddress callerID, SIPAddress dialed) { CallerID = callerID; Dialed = dialed; }
        public SIPAddress CallerID { get; private set; }
        public SIPAddress Dialed { get; private set; }
    }

    public class CallHeaderMappingResult
    {
        public CallHeaderMappingResult(string value) { Value = value; }
        public string Value { get; private set; }
    }

    public interface IOutboundCallHeaderMapping
    {
        CallHeaderMappingResult GetValue(SIPMappingField field, InviteArgs args);
    }
}

namespace Ozeki.VoIP.SIP.Authentication
{
    public class RequestAuthenticationInfo
    {
        public RequestAuthenticationInfo(string requestMethod) { RequestMethod = requestMethod; }
        public string RequestMethod { get; private set; }
    }

    public class AuthenticationResult
    {
        public AuthenticationResult(bool accepted) : this(accepted, null) { }
        public AuthenticationResult(bool accepted, string reasonPhrase) { AuthenticationAccepted = accepted; ReasonPhrase = reasonPhrase; }
        public bool AuthenticationAccepted { get; private set; }
        public string ReasonPhrase { get; private set; }
    }
}

