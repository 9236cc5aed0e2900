using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Remote;

namespace OPSSDKCommon.Model.Extension
{
    /// <summary>
    /// An extension of the PBX as the clients see it.
    /// </summary>
    [RemoteClass]
    public class ExtensionInfo : EventArgs
    {
        private ExtensionInfo() { }

        public ExtensionInfo(string id, string type, string name, Enum extensionType, string status, string statusText, string description, string clientInfo)
        {
            Id = id;
            Type = type;
            Name = name;
            ExtensionType = extensionType.ToString();
            Status = status;
            StatusText = statusText;
            Description = description;
            ClientInfo = clientInfo;
        }

        public string Id { get; set; }
        public string Type { get; set; }
        public string Name { get; set; }
        public string ExtensionType { get; set; }
        public string Status { get; set; }
        public string StatusText { get; set; }
        public string Description { get; set; }
        public string ClientInfo { get; set; }
    }
}
