using Ozeki.VoIP.SIP;
using GarmeNia.Settings.Attributes;

namespace ZenvoNo.Config.SIPBackup
{
    /// <summary>
    /// Configuration for extra parameters of a SIP address.
    /// </summary>
    [ConfigClass(AllField=true)]
    public class SIPAddressParam : SIPParam
    {

    }

    /// <summary>
    /// Class for converting SIPContactParam to SIPParam and vica versa.
    /// </summary>
    public static class SIPContactParamEx
    {
        /// <summary>
        /// Converts the SIPAddressParam to SIPParam object.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static SIPParam ToSIPParam(this SIPAddressParam param)
        {
            // Copies only Name and Value; anything else on the parameter is dropped.
            return new SIPParam()
            {
                Name = param.Name,
                Value = param.Value
            };
        }

        /// <summary>
        /// Converts the SIPParam to SIPAddressParam object.
        /// </summary>
        /// <param name="param">The param.</param>
        /// <returns></returns>
        public static SIPAddressParam ToSIPAddressParam(this SIPParam param)
        {
            // Copies only Name and Value, making a new config object for storage.
            return new SIPAddressParam()
            {
                Name = param.Name,
                Value = param.Value
            };
        }
    }
}
