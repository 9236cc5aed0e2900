/*
 * Configuration section holding the WCF service endpoint address, which defaults to a local
 * net.tcp port.
 */
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;

namespace GarmeNia.Config
{
    public class WCFConfig : Configuration
    {
        public WCFConfig()
            : base()
        {
            ServiceEndPoint = "net.tcp://localhost:32103";
        }

        public string ServiceEndPoint { get; set; }
    }
}
