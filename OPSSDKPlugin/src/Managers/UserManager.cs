/*
 * Keeps OPS clients in step with the user configuration store. It answers each client's request
 * for the full user list, and it broadcasts every user addition, change and removal to all
 * clients. The constructor subscribes to the store's events, while OpsClientAdded and
 * OpsClientRemoved attach and detach the per-client request handler. GetUserInfo converts stored
 * configs into the UserInfo objects sent on every path except removal. Handler exceptions are
 * caught and reported as errors instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Model.User;
using VeltaBex;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;


namespace OPSSDKPlugin.Managers
{
    class UserManager : BaseOpsSdkManager
    {
        private const string LoggerName = "UserManager";
        /// <summary>
        /// Resolved once in the constructor and shared by the request handler and the three store
        /// event handlers.
        /// </summary>
        private IUserConfigStore _userConfigStore;


        public UserManager() : base(LoggerName)
        {
            // An IUserConfigStore must already be registered, because the next lines subscribe to
            // its events straight away.
            _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            _userConfigStore.CollectionItemAdded += UserConfigStoreOnCollectionItemAdded;
            _userConfigStore.CollectionItemModified += UserConfigStoreOnCollectionItemModified;
            _userConfigStore.CollectionItemRemoved += UserConfigStoreOnCollectionItemRemoved;
        }

        protected override void OpsClientAdded(OPSClient client)
        {
            client.GetUserInfosRequest += ClientOnGetUserInfosRequest;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            // Detaching the same method that OpsClientAdded attached stops a removed client from
            // triggering user list responses.
            client.GetUserInfosRequest -= ClientOnGetUserInfosRequest;
        }

        private void ClientOnGetUserInfosRequest(object sender, EventArgs eventArgs)
        {
            var client = sender as OPSClient;
            // A sender that is not an OPSClient is ignored, so no response is sent.
            if (client == null) return;
            try
            {
                var userConfigs = _userConfigStore.GetAll();

                // The query is lazy, so GetUserInfo runs for each config only when the query is
                // enumerated, not at this line.
                var infos = from userConfig in userConfigs
                            select GetUserInfo(userConfig);

                client.OnUserInfosResponse(new UserInfos(infos));
            }
            catch (Exception ex)
            {
                // A failure reaches RespondError as its message only; the exception is not
                // rethrown.
                RespondError("User infos request", ex.Message);
            }
        }

        private void UserConfigStoreOnCollectionItemRemoved(object sender, UserConfig userConfig)
        {
            try
            {
                // A removal sends only the username, so the removed config is never converted.
                Broadcast(client => client.OnUserRemoved(userConfig.Username));
            }
            catch (Exception ex)
            {
                BroadcastError("User removed", ex.Message);
            }
        }

        private void UserConfigStoreOnCollectionItemModified(object sender, GarmeNia.Settings.ConfigurationChangedEventArgs<UserConfig> configurationChangedEventArgs)
        {
            try
            {
                // Building the info from NewConfig means clients receive the user's state after
                // the change.
                var userInfo = GetUserInfo(configurationChangedEventArgs.NewConfig);
                Broadcast(client => client.OnUserModified(userInfo));
            }
            catch (Exception ex)
            {
                BroadcastError("User modified", ex.Message);
            }
        }

        private void UserConfigStoreOnCollectionItemAdded(object sender, UserConfig userConfig)
        {
            try
            {
                var userInfo = GetUserInfo(userConfig);
                Broadcast(client => client.OnUserAdded(userInfo));
            }
            catch (Exception ex)
            {
                BroadcastError("User added", ex.Message);
            }
        }

        private UserInfo GetUserInfo(UserConfig config)
        {
            var info = new UserInfo(config.Username, config.PhoneNumber, config.VoiceMail, config.Enabled);
            info.Devices.AddRange(config.Devices);

            // Contact Details
            info.ContactDetails.FirstName = config.ContactDetails.FirstName;
            // Each contact detail field is copied one at a time, from FirstName through
            // OtherAddress. A field added to the contact details type must also be copied here, or
            // clients never receive it.
            info.ContactDetails.LastName = config.ContactDetails.LastName;
            info.ContactDetails.Company = config.ContactDetails.Company;
            info.ContactDetails.Extra = config.ContactDetails.Extra;
            info.ContactDetails.ProviderId = config.ContactDetails.ProviderId;
            info.ContactDetails.ProviderName = config.ContactDetails.ProviderName;
            info.ContactDetails.BusinessTel = config.ContactDetails.BusinessTel;
            info.ContactDetails.HomeTel = config.ContactDetails.HomeTel;
            info.ContactDetails.OtherTel = config.ContactDetails.OtherTel;
            info.ContactDetails.MobileTel = config.ContactDetails.MobileTel;
            info.ContactDetails.Fax = config.ContactDetails.Fax;
            info.ContactDetails.BusinessEmail = config.ContactDetails.BusinessEmail;
            info.ContactDetails.HomeEmail = config.ContactDetails.HomeEmail;
            info.ContactDetails.OtherEmail = config.ContactDetails.OtherEmail;
            info.ContactDetails.BusinessAddress = config.ContactDetails.BusinessAddress;
            info.ContactDetails.HomeAddress = config.ContactDetails.HomeAddress;
            info.ContactDetails.OtherAddress = config.ContactDetails.OtherAddress;
            return info;
        }
    }
}
