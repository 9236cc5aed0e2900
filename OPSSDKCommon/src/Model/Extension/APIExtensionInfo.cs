using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Extension
{
    /// <summary>
    /// The API extension a client binds to, and whether it succeeded.
    /// </summary>
    [RemoteClass]
    public class APIExtensionInfo : EventArgs
    {
        private APIExtensionInfo() { }

        public APIExtensionInfo(string extensionId)
        {
            ExtensionId = extensionId;
        }

        public string ExtensionId { get; set; }
        public bool Result { get; set; }
    }
}
