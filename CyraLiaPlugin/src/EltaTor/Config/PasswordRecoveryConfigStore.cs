//This file contains config store for web gui password recovery configs.

using System.ComponentModel.Composition;
using System.Linq;
using GarmeNia.Settings;

namespace EltaTor.Config
{
    /// <summary>
    /// Config store for password recovery configurations.
    /// </summary>
    [Export(typeof(IPasswordRecoveryConfigStore))]
    class PasswordRecoveryConfigStore : BaseCollectionConfigStore<PasswordRecoveryConfig>, IPasswordRecoveryConfigStore
    {

        #region Protected methods.

        /// <summary>
        /// Logger name to get the Logger.
        /// </summary>
        protected override string LoggerName
        {
            get { return "CyraLiaPlugin.Config.PasswordRecoveryConfigStore"; }
        }

        /// <summary>
        /// Name of the store. Used in ID refresh notification.
        /// </summary>
        protected override string ConfigName
        {
            get { return "PasswordRecoveryConfig"; }
        }

        /// <summary>
        /// The store tells entries apart by this Id.
        /// </summary>
        protected override string GetId(PasswordRecoveryConfig config)
        {
            return config.Id;
        }

        #endregion

        #region User config.
        /// <summary>
        /// Function to get a config for a specific user.
        /// </summary>
        /// <param name="name">User name.</param>
        /// <returns>Password recovery configuration of the user.</returns>
        public PasswordRecoveryConfig GetConfigByUsername(string name)
        {
            // Matches with string ==, which is ordinal and case-sensitive; yields the default
            // (null) when no entry matches and the first entry when several share a name.
            return GetAll().FirstOrDefault(item => item.UserName == name);
        }
        #endregion
    }
}
