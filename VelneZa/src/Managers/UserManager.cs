/*
 * Pushes user account data from the user configuration store to connected RTMP clients. The
 * constructor hooks the client container and the config store, then attaches a request handler to
 * each client already registered; later clients get it through RtmpClientAdded and lose it through
 * RtmpClientRemoved. A client's request for user infos is answered with one UserInfoReceived call
 * per stored user, and additions, changes and removals in the store are pushed to clients as they
 * happen. Every path sends only to clients whose SecurityToken has AllowInformationQueries set,
 * and exceptions during sending are caught and discarded.
 */
using System;
using VelneZa.Client;
using VelneZa.Client.Clients;
using VelneZa.Info.User;
using VeltaBex;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace VelneZa.Managers
{
    internal class UserManager
    {
        private IRtmpClientContainer _rtmpClientContainer;
        private IUserConfigStore _userConfigStore;

        public UserManager()
        {
            _rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            _rtmpClientContainer.RtmpClientAdded += RtmpClientContainerOnRtmpClientAdded;
            _rtmpClientContainer.RtmpClientRemoved += RtmpClientContainerOnRtmpClientRemoved;

            _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            _userConfigStore.CollectionItemAdded += UserConfigStoreOnCollectionItemAdded;
            _userConfigStore.CollectionItemRemoved += UserConfigStoreOnCollectionItemRemoved;
            _userConfigStore.CollectionItemModified += UserConfigStoreOnCollectionItemModified;

            var rtmpClients = _rtmpClientContainer.GetRtmpClients();
            foreach (var rtmpClient in rtmpClients)
            {
                rtmpClient.GetUserInfosRequestReceived += RtmpClientOnGetUserInfosRequestReceived;
            }
        }

        /// <summary>
        /// Senders that are not an RTMPClient are ignored. Because the try wraps the whole loop, an
        /// exception on one user ends the reply, and the remaining users are not sent.
        /// </summary>
        private void RtmpClientOnGetUserInfosRequestReceived(object sender, EventArgs eventArgs)
        {

            var rtmpClient = sender as RTMPClient;
            if (rtmpClient == null)
                return;
            if (!rtmpClient.SecurityToken.AllowInformationQueries)
                return;

            try
            {
                var userConfigs = _userConfigStore.GetAll();
                foreach (var config in userConfigs)
                {
                    var userInfo = new UserInfo(config);
                    rtmpClient.UserInfoReceived(userInfo.Username, userInfo);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// A changed user is sent as a new UserInfo built from NewConfig, the same message that is
        /// used for an added user.
        /// </summary>
        private void UserConfigStoreOnCollectionItemModified(object sender, ConfigurationChangedEventArgs<UserConfig> configurationChangedEventArgs)
        {
            var userInfo = new UserInfo(configurationChangedEventArgs.NewConfig);
            BroadcastNewUserInfo(userInfo);
        }

        private void UserConfigStoreOnCollectionItemRemoved(object sender, UserConfig userConfig)
        {
            // A removal sends only the username, not a UserInfo.
            var userName = userConfig.Username;
            try
            {
                foreach (var rtmpClient in _rtmpClientContainer.GetRtmpClients())
                {
                    if (rtmpClient.SecurityToken.AllowInformationQueries)
                        rtmpClient.UserRemoved(userName);
                }
            }
            catch
            {
            }
        }

        private void UserConfigStoreOnCollectionItemAdded(object sender, UserConfig userConfig)
        {
            var userInfo = new UserInfo(userConfig);
            BroadcastNewUserInfo(userInfo);
        }



        private void RtmpClientContainerOnRtmpClientRemoved(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.GetUserInfosRequestReceived -= RtmpClientOnGetUserInfosRequestReceived;
        }

        private void RtmpClientContainerOnRtmpClientAdded(object sender, Ozeki.VoIP.VoIPEventArgs<RTMPClient> voIPEventArgs)
        {
            voIPEventArgs.Item.GetUserInfosRequestReceived += RtmpClientOnGetUserInfosRequestReceived;
        }

        /// <summary>
        /// Sends to each permitted client in turn; an exception from any client ends the loop, so
        /// the clients after it miss this update.
        /// </summary>
        private void BroadcastNewUserInfo(UserInfo userInfo)
        {
            try
            {
                foreach (var rtmpClient in _rtmpClientContainer.GetRtmpClients())
                {
                    if (rtmpClient.SecurityToken.AllowInformationQueries)
                        rtmpClient.UserInfoReceived(userInfo.Username, userInfo);
                }
            }
            catch
            {
            }
        }
    }
}
