/*
 * Mirrors a SIP address as a plain settings object and converts it in both directions.
 * SIPAddressConfig holds the user name, display name, address-spec type, host-and-port text and a
 * list of parameters. The ToSIPAddress and ToSIPAddressConfig extensions copy these fields into a
 * new object on the other side and convert each parameter one by one. A config built by its
 * constructor starts with an empty, non-null parameter list, which the conversion loop relies on.
 */
using Ozeki.VoIP.SIP;
using GarmeNia.Settings.Attributes;
using System.Collections.Generic;
using System;

namespace ZenvoNo.Config.SIPBackup
{
    /// <summary>
    /// Configuration object for SIP address
    /// </summary>
    [ConfigClass(AllField=true)]
    public class SIPAddressConfig : EventArgs
    {
        public Ozeki.VoIP.AddrSpecType AddrSpecType { get; set; }
        public string UserName { get; set; }
        public string DisplayName { get; set; }
        public string Address { get; set; }

        public List<SIPAddressParam> Parameters { get; set; }
        public SIPAddressConfig()
        {
            // Starts empty rather than null so that ToSIPAddress can iterate Parameters without a
            // null check.
            this.Parameters = new List<SIPAddressParam>();
        }
    }

    /// <summary>
    /// Class containing extension methods for conversion between SIPAddress and SIPAddressConfig objects.
    /// </summary>
    public static class SIPAddressConfigEx
    {
        /// <summary>
        /// Converts the SIPAddressConfig to a SIPAddress object.
        /// </summary>
        /// <param name="config">The config.</param>
        /// <returns></returns>
        public static SIPAddress ToSIPAddress(this SIPAddressConfig config)
        {
            SIPAddress address = new SIPAddress()
            {
                UserName = config.UserName,
                DisplayName = config.DisplayName,
                AddrSpecType = config.AddrSpecType,
                Parameters = new List<SIPParam>()
            };
            
            // A null or empty Address leaves the host and port unset instead of passing empty text
            // to SetHostPort.
            if (!string.IsNullOrEmpty(config.Address))
            {
                address.SetHostPort(config.Address);
            }

            foreach (SIPAddressParam contact in config.Parameters)
            {
                // Each parameter is copied by name and value into a new object, so the SIPAddress
                // does not share parameter instances with the config.
                address.Parameters.Add(contact.ToSIPAddressParam());
            }

            return address;
        }

        /// <summary>
        /// Converts the SIPAddress to a SIPAddressConfig object.
        /// </summary>
        /// <param name="address">The address.</param>
        /// <returns></returns>
        public static SIPAddressConfig ToSIPAddressConfig(this SIPAddress address)
        {
            SIPAddressConfig config = new SIPAddressConfig()
            {
                UserName = address.UserName,
                DisplayName = address.DisplayName,
                AddrSpecType = address.AddrSpecType,
                Address = address.Address
            };

            // Parameters are converted into new SIPAddressParam objects and added to the list the
            // constructor created.
            foreach (SIPParam param in address.Parameters)
            {
                config.Parameters.Add(param.ToSIPAddressParam());
            }

            return config;
        }
    }
}
