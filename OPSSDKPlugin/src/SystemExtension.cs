/*
 * A fixed PBX extension with id "SYSTEM" and type "APIExtension". Its message and call callbacks
 * are empty, so any message or call routed to it has no effect.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;

namespace OPSSDKPlugin
{
    class SystemExtension: IExtension
    {
        #region Fields
        #endregion
        #region Constructors
        public SystemExtension()
        {
            ExtensionID = "SYSTEM";
            Type = "APIExtension";
        }
        #endregion

        #region Properties
        public string ExtensionID { get; private set; }
        public string Type { get; private set; }
        public void OnMessageReceived(Message message)
        {
        }
        #endregion
        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
        }

    }
}
