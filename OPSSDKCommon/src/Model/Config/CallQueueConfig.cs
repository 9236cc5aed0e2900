using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A call queue as the clients see it: the plain-valued settings of the server's CallQueueConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class CallQueueConfig : BaseConfig
    {
        public CallQueueConfig() { }

        public List<string> Members { get; set; }
        public List<string> CustomMembers { get; set; }
        public string Description { get; set; }
        public bool EnableIntroPrompt { get; set; }
        public string IntroPromptFile { get; set; }
        public string IntroPromptText { get; set; }
        public bool AnnouncePositionAlerting { get; set; }
        public int AnnouncementInterval { get; set; }
        public string MusicOnHoldFile { get; set; }
        public int MaximumQueueWaitTime { get; set; }
        public bool CallBusyMembers { get; set; }
        public bool Enabled { get; set; }
        public string TimeoutTextToSpeech { get; set; }
        public string TimeoutBlindTransferNumber { get; set; }
    }
}
