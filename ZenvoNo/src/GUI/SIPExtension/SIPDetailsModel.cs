using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;

namespace ZenvoNo.GUI.SIPExtension
{
    /// <summary>
    /// This is the model class that is sent to the view to generate
    /// the pop-up window. The user can see a summary of the data
    /// that needs to be configured in his/her phone in the pop-up
    /// window.
    /// </summary>
    public class SIPDetailsModel
    {
        public string PhoneNumber { get; private set; }
        public string DisplayName { get; private set; }
        public string UserName { get; private set; }
        public string AuthName { get; private set; }
        public string Password { get; private set; }

        public string ServerAddress { get; set; }
        public PBXConfig PbxPreferences { get; private set; }
        public SIPExtensionInfo ExtensionInfo { get; private set; }
        public bool IsPrinterFriendlyVersion { get; set; }

        /// <summary>
        /// Used when only the account credentials are known; the server address, PBX settings and
        /// extension info stay null, so the view must not rely on them.
        /// </summary>
        public SIPDetailsModel(string phoneNumber, string displayName, string username, string authName, string password)
            : this (null, null, null, phoneNumber, displayName, username, authName, password)
        {
        }

        /// <summary>
        /// The server address can be replaced after construction; all other values are fixed here.
        /// </summary>
        public SIPDetailsModel(PBXConfig pbxConfig, SIPExtensionInfo extensionInfo, string serverAddress, string phoneNumber, string displayName, string username, string authName, string password)
        {
            ExtensionInfo = extensionInfo;
            ServerAddress = serverAddress;
            PbxPreferences = pbxConfig;

            PhoneNumber = phoneNumber;
            UserName = username;
            DisplayName = displayName;
            AuthName = authName;
            Password = password;
        }
    }
}
