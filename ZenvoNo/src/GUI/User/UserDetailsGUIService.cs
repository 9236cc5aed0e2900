/*
 * Exposes the user details settings over WCF. Both operations pass straight through to the config
 * store's Settings property, which is resolved from the service locator when this service is
 * constructed.
 */
using VeltaBex.Config.User;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace ZenvoNo.GUI.User
{
    [WCFService(typeof(UserDetailsGUIService), typeof(IUserDetailsGUIService))]
    class UserDetailsGUIService : IUserDetailsGUIService
    {
        private IUserDetailsConfigStore userDetailsConfigStore;

        public UserDetailsGUIService()
        {
            this.userDetailsConfigStore = ServiceLocator.GetService<IUserDetailsConfigStore>();
        }

        #region IUserDetailsGUIService Members

        public UserDetailsConfig GetSettings()
        {
            return this.userDetailsConfigStore.Settings;
        }

        public void SaveSettings(UserDetailsConfig config)
        {
            this.userDetailsConfigStore.Settings = config;
        }

        #endregion
    }
}
