using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A ring group as the clients see it: the plain-valued settings of the server's RingingGroupConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class RingGroupConfig : BaseConfig
    {
        public RingGroupConfig() { }

        public List<string> Members { get; set; }
        public List<string> CustomMembers { get; set; }
        public int RingTime { get; set; }
        public string Description { get; set; }
        public bool Enabled { get; set; }
        public bool CallBusyMembers { get; set; }
    }
}
