/*
 * Holds the long and short descriptions of the GSM modem and SMPP connection types as compile-time
 * constants, so they can also be used inside attributes.
 */
using BrireRex.Drivers.Configs.Types;

namespace BrireRex.GUI
{
    static class Descriptions
    {
        public const string GSMModemLongDescription = @"This option allows you to use a mobile phone or wireless modem connected to the PC with a phone-to-PC data cable to send and receive SMS messages. The mobile phone or modem contains a SIM card, which you can buy from any GSM service provider.";
        public const string GSMModemShortDescription = "Connect a mobile phone to your PBX with a phone-to-PC data cable to send/receive SMS messages.";

        /// <summary>
        /// The long SMPP text embeds HTML anchor markup; in a verbatim string each doubled quote
        /// yields one quote character, which keeps the markup's attribute values quoted.
        /// </summary>
        public const string SMPPLongDescription = @"Use this SMPP connection to connect Ozeki Phone System XE to a cloud SMS service provider. You may also setup your Android Mobile to provide SMS service with the <b><a href=""http://smsgateway.example/index.php?owpn=7"" style=""font-size: small !important"" target=""_blank"">Ozeki Android SMPP SMS Gateway App</a></b>.";
        public const string SMPPShortDescription = "Setup an SMPP link to an Internet based SMS service provider and send/receive SMS over the Internet.";
    }
}
