using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex;

namespace VelneZa.Client.Clients
{
    /// <summary>
    /// Minimal IExtension that holds only an id and a type. Receiving a message or a call throws
    /// NotImplementedException, so it must never be routed either.
    /// </summary>
    class FakeExtension : IExtension
    {
        public FakeExtension(string id, string type)
        {
            ExtensionID = id;
            Type = type;
        }

        public void OnMessageReceived(Message message)
        {
            throw new System.NotImplementedException();
        }

        public void OnCalled(Ozeki.VoIP.PBX.IPBXCall call, Ozeki.VoIP.PBX.IncomingCallParams callParams)
        {
            throw new System.NotImplementedException();
        }

        public string ExtensionID { get; private set; }

        public string Type { get; private set; }
    }

    /// <summary>
    /// The extension id and line id are kept separately. GetPhoneNumbers always returns an empty
    /// list.
    /// </summary>
    class FakeOutsideLineExtension : FakeExtension, IOutsideLine
    {
        public FakeOutsideLineExtension(string extensionId, string id, string type)
            : base(extensionId, type)
        {
            LineId = id;
        }

        public string LineId { get; private set; }

        public System.Collections.Generic.IEnumerable<string> GetPhoneNumbers()
        {
            return new System.Collections.Generic.List<string>();
        }
    }

}
