using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A SIP extension as the clients see it: the plain-valued settings of the server's SIPExtensionInfo, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class SIPAccountConfig : BaseConfig
    {
        public SIPAccountConfig() { }

        public string AuthorizationName { get; set; }
        public string Password { get; set; }
        public string LastIPAddress { get; set; }
        public string UserAgentName { get; set; }
        public bool Enabled { get; set; }
        public string UserID { get; set; }
    }
}
