/*
 * Converts registration backups between the runtime SIPExtensionBackupInfo and the storable
 * SIPBackupConfig. Addresses go through the SIPAddress converters and endpoints through the
 * endpoint converters. On the config, transport details are flattened into LocalEndPoint,
 * RemoteEndPoint and Protocol. On the way back they are rebuilt into a new TransportBackupInfo.
 * The last register date travels as a string, written with ToString and read back with
 * DateTime.TryParse.
 */
using Ozeki.VoIP.PBX.SIPBackup;
using System;

namespace ZenvoNo.Config.SIPBackup
{
    /// <summary>
    /// Class for extension method extendning SIPExntesionBackupInfo objects.
    /// </summary>
    internal static class SIPExtensionBackupConfigEx
    {
        /// <summary>
        /// Convert SIPExtensionBackupInfo objects to SIPExtensionBackupConfig objects.
        /// </summary>
        /// <param name="info">The info.</param>
        /// <returns></returns>
        internal static SIPBackupConfig ToSIPExtensionBackupConfig(this SIPExtensionBackupInfo info)
        {
            // A null LastRegisterDate is stored as a null string, and a present value is written
            // with DateTime.ToString in the current culture.
            var config = new SIPBackupConfig()
            {
                ExtensionID = info.ExtensionID,
                
                Identity = info.Identity.ToSIPAddressConfig(),
                Contact = info.Contact.ToSIPAddressConfig(),

                AuthName = info.AuthName,

                Expires = info.Expires,

                LastRegisterDate = info.LastRegisterDate.HasValue ? info.LastRegisterDate.Value.ToString() : null,

                LocalEndPoint = info.Transport.LocalEndPoint.ToSIPEndpointBackupInfo(),
                RemoteEndPoint = info.Transport.RemoteEndPoint.ToSIPEndpointBackupInfo(),

                Protocol = info.Transport.Protocol,
                
                Type = info.Type,
                UserAgent = info.UserAgent
            };
            return config;
        }

        /// <summary>
        /// Convert SIPBackupConfig objects to SIPExtensionBackupInfo objects.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        internal static SIPExtensionBackupInfo ToSIPExtensionBackupInfo(this SIPBackupConfig config)
        {
            DateTime lastRegisterDate;
            // The TryParse result is ignored. A null or unparseable string leaves lastRegisterDate
            // at DateTime.MinValue, and that value is then stored as the info's date.
            DateTime.TryParse(config.LastRegisterDate, out lastRegisterDate);

            var info = new SIPExtensionBackupInfo()
            {
                ExtensionID = config.ExtensionID,
                Identity = config.Identity != null ? config.Identity.ToSIPAddress() : null,
                Contact = config.Contact != null ? config.Contact.ToSIPAddress() : null,
                AuthName = config.AuthName,
                LastRegisterDate = lastRegisterDate,
                Expires = config.Expires,
                Type = config.Type,
                UserAgent = config.UserAgent
            };

            // A transport object is always created, so endpoints missing from the config stay
            // unset on it while Protocol is still copied.
            info.Transport = new TransportBackupInfo();

            if (config.LocalEndPoint != null)
            {
                info.Transport.LocalEndPoint = config.LocalEndPoint.ToSIPEndpointBackupInfo();
            }

            if (config.RemoteEndPoint != null)
            {
                info.Transport.RemoteEndPoint = config.RemoteEndPoint.ToSIPEndpointBackupInfo();
            }

            info.Transport.Protocol = config.Protocol;

            return info;
        }
    }
}
