using System;
using System.Collections.Generic;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Config
{
    /// <summary>
    /// A conference room as the clients see it: the plain-valued settings of the server's ConferenceRoomConfig, which the
    /// server maps to and from this class by property name.
    /// </summary>
    [RemoteClass]
    public class ConferenceRoomConfig : BaseConfig
    {
        public ConferenceRoomConfig() { }

        public bool Enabled { get; set; }
    }
}
