/*
 * Turns a ClientInfo into a clients-grid row. The remote address becomes the row ID, and the login
 * time becomes 24-hour text with seconds.
 */
using EltaTor.Templates.Grid;

namespace OPSSDKPlugin.GUI.SDK
{
    class ClientRowDisplay : IGridControlItem
    {
        public string RemoteAddress;
        public string User;
        public string LoginDate;

        /// <summary>
        /// Leaves every field and ID null.
        /// </summary>
        public ClientRowDisplay()
        {
            
        }

        public ClientRowDisplay(ClientInfo clientInfo)
        {
            ID = clientInfo.RemoteAddress;
            RemoteAddress = clientInfo.RemoteAddress;
            User = clientInfo.User;
            LoginDate = clientInfo.LoginDate.ToString("yyyy-MM-dd HH:mm:ss");
        }

        public string ID { get; private set; }
    }
}
