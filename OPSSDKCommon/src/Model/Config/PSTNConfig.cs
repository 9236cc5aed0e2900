using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A PSTN (SIP trunk) outside line as the clients see it: the plain-valued settings of the server's PSTNConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class PSTNConfig : BaseConfig
    {
        public PSTNConfig() { }

        public string GatewayAddress { get; set; }
        public int GatewayPort { get; set; }
        public string Username { get; set; }
        public string AuthorizationName { get; set; }
        public string Password { get; set; }
        public int MaxSimultaneousCalls { get; set; }
        public string Description { get; set; }
        public string OtherPhoneNumbers { get; set; }
        public string LastIPAddress { get; set; }
        public bool Enabled { get; set; }
        public string DisplayName { get; set; }
        public string UserAgentName { get; set; }
    }
}
