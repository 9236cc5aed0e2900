/*
 * Settings-storable record of one SIP extension's registration backup: identity and contact
 * addresses, authentication name, expiry, local and remote endpoints, transport protocol, user
 * agent, and the last register date kept as text. SIPExtensionBackupConfigEx converts it to and
 * from SIPExtensionBackupInfo.
 */
using Ozeki.Network;
using Ozeki.VoIP.PBX.SIPBackup;
using GarmeNia.Settings.Attributes;
using System;

namespace ZenvoNo.Config.SIPBackup
{
    [ConfigClass(AllField = true)]
    public class SIPBackupConfig : EventArgs
    {
        public string ExtensionID { get; set; }

        public int Expires { get; set; }
        public string AuthName { get; set; }
        
        public string Type { get; set; }

        public SIPAddressConfig Identity { get; set; }
        public SIPAddressConfig Contact { get; set; }

        public SIPEndpointBackupConfig LocalEndPoint { get; set; }
        public SIPEndpointBackupConfig RemoteEndPoint { get; set; }
        public TransportType Protocol { get; set; }

        public string LastRegisterDate { get; set; }
        public string UserAgent { get; set; }
    }
}
