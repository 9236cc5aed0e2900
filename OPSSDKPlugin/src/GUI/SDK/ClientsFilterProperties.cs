/*
 * Holds the clients grid's filter values; ClientsGridController applies RemoteAddress and User to
 * the client list.
 */
using EltaTor.Templates.Grid;

namespace OPSSDKPlugin.GUI.SDK
{
    public class ClientsFilterProperties : GridFilterProperties
    {
        public string RemoteAddress { get; set; }
        public string User { get; set; }
        public string LoginDate { get; set; }

    }
}
