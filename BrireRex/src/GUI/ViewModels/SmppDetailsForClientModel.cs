/*
 * Holds the SMPP login and endpoint shown on the printable details page. The user name is the
 * extension ID, and one address fills both ListenedAddress and ServerAddress.
 */
using PridaRa.Config;

namespace BrireRex.GUI.ViewModels
{
    internal class SmppDetailsForClientModel
    {
        public string UserName { get; private set; }
        public string Password { get; private set; }
        public string ServerAddress { get; set; }
        public bool IsPrinterFriendlyVersion { get; set; }
        public string ListenedAddress { get; set; }
        public string ListenedPort { get; set; }

        public SmppDetailsForClientModel(ConfigSmppServerExtension config, string listenaddress, string listenport, bool isPrinterFriendlyVersion)
        {
            // config is dereferenced without a check, so passing null throws here.
            UserName = config.ID;
            Password = config.Password;
            IsPrinterFriendlyVersion = isPrinterFriendlyVersion;
            ListenedAddress = listenaddress;
            ListenedPort = listenport;
            ServerAddress = listenaddress;
        }
    }
}
