/*
 * Holds mock connection settings whose defaults run after the base constructor, so phone number
 * "222222" replaces the base default.
 */
using System.Runtime.Serialization;

namespace PridaRa.Config
{
    [DataContract]
    public class ConfigMockSlowDriver : ConfigDriverBase
    {
        public ConfigMockSlowDriver()
        {
            // Returned by the base class GetDriverType.
            typestring = "MockConnection";
            SetDefault();
        }

        [DataMember]
        public int WaitingTime { get; set; }

        private void SetDefault()
        {
            WaitingTime = 50;
            PhoneNumber = "222222";
            PreferedCharset = SupportedCharaterSets.Gsm7bit;
        }

        public override string ToString()
        {
            return "MockConnection";
        }
    }
}
