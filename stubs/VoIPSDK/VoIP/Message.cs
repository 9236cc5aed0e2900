// Stand-in for the maker's SIP/media engine (VoIPSDK): instant message types (Ozeki.VoIP.Message).
// Written from how this project's code uses them; see README "Stand-ins".
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ozeki.VoIP
{
    /// <summary>Marker for extra data carried by a message (e-mail headers, SMS envelopes, ...).</summary>
    public interface IMessageHeader { }

    /// <summary>A message between extensions; the engine hands it to the recipient's OnMessageReceived.</summary>
    public class Message
    {
        public const int DefaultHopCount = 10;
        readonly List<IMessageHeader> headers = new List<IMessageHeader>();

        public Message(IExtensionBase source, string recipient, string content)
            : this(source, source == null ? null : source.ExtensionID, recipient, content) { }
        public Message(IExtensionBase source, string sender, string recipient, string content)
            : this(source, sender, recipient, content, "text/plain") { }
        public Message(IExtensionBase source, string sender, string recipient, string content, string contentType)
            : this(Guid.NewGuid().ToString(), source, sender, recipient, content, contentType, DefaultHopCount) { }
        public Message(string id, IExtensionBase source, string sender, string recipient, string content, string contentType)
            : this(id, source, sender, recipient, content, contentType, DefaultHopCount) { }
        public Message(string id, IExtensionBase source, string sender, string recipient, string content, string contentType, int hopCount)
        {
            ID = id; Source = source; Sender = sender; Recipient = recipient; Content = content; ContentType = contentType; HopCount = hopCount;
            MessageType = "Message";
        }

        public string ID { get; protected set; }
        public string MessageType { get; set; }
        public IExtensionBase Source { get; protected set; }
        public string Sender { get; protected set; }
        public string Recipient { get; protected set; }
        public string Content { get; protected set; }
        public string ContentType { get; protected set; }
        public int HopCount { get; protected set; }
        public IEnumerable<IMessageHeader> Headers { get { return headers; } }

        public void AddHeader(IMessageHeader header) { headers.Add(header); }
        public T GetHeader<T>() where T : IMessageHeader { return headers.OfType<T>().FirstOrDefault(); }
        public int DecrementHopCount() { return --HopCount; }

        /// <summary>The extension part of the recipient ("sip:1000@host" gives "1000").</summary>
        public string GetRecipientID()
        {
            string r = Recipient ?? "";
            if (r.StartsWith("sip:", StringComparison.OrdinalIgnoreCase)) r = r.Substring(4);
            int at = r.IndexOf('@');
            return at >= 0 ? r.Substring(0, at) : r;
        }

        public virtual Message Clone()
        {
            return (Message)MemberwiseClone();
        }

        /// <summary>A copy with new sender, recipient and content; a null argument keeps the current value
        /// (the message router passes only what a dial plan rule rewrote).</summary>
        public Message CloneAndModify(string sender, string recipient, string content)
        {
            var m = Clone();
            m.Sender = sender ?? Sender; m.Recipient = recipient ?? Recipient; m.Content = content ?? Content;
            return m;
        }

        public override string ToString() { return string.Format("{0} {1} -> {2}: {3}", MessageType, Sender, Recipient, Content); }
    }
}
