using System;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;


namespace VeltaBex.Config.User
{
    /// <summary>
    /// Abstract extension for small extensions that have a corresponding user
    /// </summary>
    /// <typeparam name="T">The configuration type extension</typeparam>
    public abstract class AbstractUserExtensionConfigStore<T> : BaseCollectionConfigStore<T> where T : EventArgs, IBaseUserExtensionConfig, new()
    {
        /// <summary>
        /// Resolved lazily from the service locator on first use and cached after that.
        /// </summary>
        private IUserConfigStore _userConfigStore;

        /// <summary>
        /// Gets the user config store.
        /// </summary>
        /// <value>
        /// The user config store.
        /// </value>
        protected IUserConfigStore UserConfigStore
        {
            get
            {
                // Not locked, so two threads may both resolve the service. The last assignment
                // wins.
                if (_userConfigStore == null)
                    _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
                return _userConfigStore;
            }
        }

        /// <summary>
        /// Gets the config by specified id.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public override T Get(string id)
        {
            return base.Get(id);
        }

        /// <summary>
        /// Adds a specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public override bool Add(T config)
        {
            // Holding Sync keeps the user's device list and the base store in step for concurrent
            // add and remove calls on this store.
            lock (Sync)
            {
                //get the user might be null if extension is a public one
                var user = UserConfigStore.Get(config.UserID);
                if (user != null)
                {
                    //add this device to the user config as well
                    if (!user.Devices.Contains(config.ID))
                    {
                        user.Devices.Add(config.ID);
                        UserConfigStore.Modify(user);
                    }
                }
               
                // The user record is updated before the extension is stored, so a failing base.Add
                // leaves the device listed on the user.
                return base.Add(config);
            }
            
        }

        /// <summary>
        /// Modifies the specified configuration.
        /// </summary>
        /// <param name="config">The configuration.</param>
        /// <returns></returns>
        public override bool Modify(T config)
        {
            // Modify takes no lock, unlike Add and Remove. The old config is read first so a
            // change of owner can be detected.
            var old = Get(config.ID);
            // An unknown user ID makes a new user on the spot. The config then takes that user's
            // Username, which may differ from the ID that was given.
            if (!string.IsNullOrEmpty(config.UserID) && UserConfigStore.Get(config.UserID) == null)
            {
                var newUser = UserConfigStore.CreateUser(config.UserID, null);
                config.UserID = newUser.Username;
            }
             
            // On a change of owner the device moves from the old user's list to the new one before
            // the extension is saved.
            if (old != null && old.UserID != config.UserID)
            {
                UserConfigStore.RemoveDevice(old.UserID, config.ID);
                UserConfigStore.AddDevice(config.UserID, config.ID);
                
            }
            return base.Modify(config);
        }

        /// <summary>
        /// Removes a configuration by the specified identifier.
        /// </summary>
        /// <param name="id">The identifier.</param>
        /// <returns></returns>
        public override bool Remove(string id)
        {
            lock (Sync)
            {
                // Returns false for an unknown ID, without touching any user.
                var config = Get(id);
                //deleting a device from a user, shouldnt delete the user
                if (config == null)
                    return false;
                // Removing an extension only drops it from its user's device list; the user is
                // kept.
                if (!string.IsNullOrEmpty(config.UserID))
                {
                    //get the user might be null if extension is a public one
                    var user = UserConfigStore.Get(config.UserID);
                    if (user != null)
                    {
                        //remove device from user
                        user.Devices.Remove(config.ID);
                        UserConfigStore.Modify(user);
                    }
                   
                }
                return base.Remove(id);
            }
        }
    }
}
