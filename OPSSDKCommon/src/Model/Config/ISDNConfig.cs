using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A ISDN outside line as the clients see it: the plain-valued settings of the server's ISDNProviderInfo, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class ISDNConfig : BaseConfig
    {
        public ISDNConfig() { }

        public int MaxCalls { get; set; }
        public bool OutboundEchoCancellation { get; set; }
        public bool Enabled { get; set; }
    }
}
