using System;
using System.Linq;
using OPSSDKCommon.Model;
using VeltaBex;
using VeltaBex.AccessControl;
using VeltaBex.GUI.User;
using GarmeNia;
using GarmeNia.ServiceLocator;

namespace OPSSDKPlugin.Managers
{
    // Class that handles authentication and authorization
    internal class AuthManager : BaseOpsSdkManager
    {
        // Contains the logger's name. Used to be send to logging functions
        private const string LoggerName = "AuthManager";

        // Represents the OPS SDK version
        public const string ApiVersion = "1.8.0";

        // Used to lookup user configs from OM's store (username, password, allowances)
        private IUserConfigStore _userConfigStore;

        // Used to check if the user is eligible to use the API or not
        private IAccessControlManager _accessControlManager;

        public AuthManager()
            : base(LoggerName)
        {
            _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            _accessControlManager = ServiceLocator.GetService<IAccessControlManager>();
        }

        // Handles login requests from clients
        private void ClientLogin(object sender, LoginInfo e)
        {
            OPSClient client = (OPSClient)sender;
            ILogEx.LogWithCode(Logger, Log.LogCodes.DebugLoginRequest, client.GetNetworkClient().RemoteEndPoint);
            if (e.Version != ApiVersion)
            {
                ILogEx.LogWithCode(Logger, Log.LogCodes.WarnVersionMistmatch, e.Version, ApiVersion);
                // The connection stays open, as after a refused password: closing it here would
                // drop these answers before they are sent. The client closes it.
                client.OnAPIMismatch(ApiVersion);
                client.OnLoginResponse(false);
                return;
            }

            UserConfig user = _userConfigStore.Get(e.Username);
            if (user == null || user.Password != e.Password)
            {
                client.OnLoginResponse(false);
                ILogEx.LogWithCode(Logger, Log.LogCodes.WarnInvalidPassword, e.Username);
                return;
            }

            bool loginRight = _accessControlManager.IsEligible(e.Username, "{4035CDD4-E4B3-41E0-9CDC-13315B1D6AC7}", null);
            if (!loginRight)
            {
                loginRight = _accessControlManager.IsEligible(e.Username, "{F3144DC1-AF8A-405F-9852-84A01597829C}", null);

                if (!loginRight)
                {
                    client.OnLoginResponse(false);
                    ILogEx.LogWithCode(Logger, Log.LogCodes.WarnInvalidPassword, e.Username);
                    return;
                }
            }

            client.CurrentUser = user;
            ILogEx.LogWithCode(Logger, Log.LogCodes.InfoLoggedIn, e.Username);
            client.OnLoginResponse(true);
        }

        // called if a new client is connected
        protected override void OpsClientAdded(OPSClient client)
        {
            client.LoginRequested += ClientLogin;
        }

        // called if a client is disconnected
        protected override void OpsClientRemoved(OPSClient client)
        {
            client.LoginRequested -= ClientLogin;
        }
    }
}
