using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A voice mail extension as the clients see it: the plain-valued settings of the server's VoiceMailConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class VoiceMailConfig : BaseConfig
    {
        public VoiceMailConfig() { }

        public string MessageRootPath { get; set; }
        public bool CreateRules { get; set; }
        public string RecordGartator { get; set; }
        public string PlayGartator { get; set; }
        public string TTSGreetingText { get; set; }
        public string GreetingMessageSoundFile { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
    }
}
