using Ozeki.VoIP.PBX.SIPBackup;
using GarmeNia.Settings.Attributes;

namespace ZenvoNo.Config.SIPBackup
{
    /// <summary>
    /// Configuration of a SIP endpoint.
    /// </summary>
    [ConfigClass(AllField=true)]
    public class SIPEndpointBackupConfig : EndpointBackupInfo
    {
    }

    /// <summary>
    /// Extension method for converting Endpoint Backup Configs.
    /// </summary>
    internal static class SIPEndpointBackupInfoEx
    {
        //convert SIPEndpointBackupInfo to SIPEndpointBackupConfig.
        /// <summary>
        /// Convert SIPEndpointBackupInfo objects to SIPEndpointBackupConfig objects.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        internal static SIPEndpointBackupConfig ToSIPEndpointBackupInfo(this EndpointBackupInfo info)
        {
            // Only Address and Port are copied.
            var config = new SIPEndpointBackupConfig()
            {
                Address = info.Address,
                Port = info.Port
            };
            return config;
        }

        /// <summary>
        /// Converts the SIPEndpointBackupConfig objects to SIPEndpointBackupInfo objects.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        internal static EndpointBackupInfo ToEndpointBackupInfo(this SIPEndpointBackupConfig config)
        {
            // Makes a plain EndpointBackupInfo holding the same Address and Port.
            var info = new EndpointBackupInfo()
            {
                Address = config.Address,
                Port = config.Port
            };
            return info;
        }
    }

}
