using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A echo / sound test extension as the clients see it: the plain-valued settings of the server's EchoSoundConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class EchoSoundConfig : BaseConfig
    {
        public EchoSoundConfig() { }

        public string GreetingMessage { get; set; }
        public string ByeMessage { get; set; }
        public int Duration { get; set; }
        public bool Enabled { get; set; }
    }
}
