/*
 * Keeps user accounts as a collection keyed by Username under "UserSettings", declaring version
 * 3_1_0 together with a User300_310Converter for the base store. It adds rules on top of the base
 * store: the "admin" user cannot be removed by id or by predicate, and Modify runs under the
 * shared Sync lock. Helpers create users with generated usernames and passwords, attach or detach
 * device IDs and save the change through Modify, and look users up by device ID or email.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using ZenvoNo.Config.Converter;
using VeltaBex;
using VeltaBex.Helpers;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex.GUI.User;

namespace ZenvoNo.Config
{
    [Export(typeof(IUserConfigStore))]
    class UserConfigStore : BaseCollectionConfigStore<UserConfig>, IUserConfigStore
    {

        private const string Name = "UserSettings";

        private INumberingService _numberingService;

        protected override string ConfigName
        {
            get { return Name; }
        }

        protected override List<IConfigConverter> GetConfigConverters()
        {
            return new List<IConfigConverter>
            {
                new User300_310Converter()
            };
        }

        protected override string CurrentConfigVersion
        {
            get { return "3_1_0"; }
        }

        protected override string LoggerName
        {
            get
            {
                return "ZenvoNo.Config.UserConfigStore";
            }
        }

        /// <summary>
        /// Resolved from the service locator on first access and cached in _numberingService after
        /// that.
        /// </summary>
        protected INumberingService NumberingService
        {
            get
            {
                if (_numberingService == null)
                {
                    _numberingService = ServiceLocator.GetService<INumberingService>();
                }
                return _numberingService;
            }
        }

        public override bool Modify(UserConfig user)
        {
            // Taking Sync serializes Modify with NextAvailableId and other holders of this lock;
            // C# locks are reentrant, so the same thread can take Sync again.
            lock (Sync)
            {
                return base.Modify(user);
            }
        }

        /// <summary>
        /// Usernames are the collection keys, so Get and Remove take a Username as the id.
        /// </summary>
        protected override string GetId(UserConfig config)
        {
            return config.Username;
        }

        public override bool Remove(string id)
        {
            // Removing "admin" reports success without removing anything, so the admin account
            // remains.
            if (id == "admin")
            {
                return true;
            }
            return base.Remove(id);
        }

        protected override int RemoveWhere(Predicate<UserConfig> match, bool saveSettings)
        {
            // Wraps the caller's predicate so that "admin" never matches; a predicate that is
            // always true removes every user except admin.
            return base.RemoveWhere(item => item.Username != "admin" && match(item), saveSettings);
        }

        /// <summary>
        /// Gets the next available (not used by a user) ID with given prefix
        /// </summary>
        /// <param name="prefix">Prefix of the desired ID</param>
        /// <param name="id">ID to start checking from (included)</param>
        /// <returns>The next user ID</returns>
        public string NextAvailableId(String prefix = null, int id = 0)
        {
            if (prefix == null)
            {
                prefix = "";
            }

            lock (Sync)
            {
                // Tries id through id + 9999 and returns the first prefix+number that no user has,
                // or null if all 10000 are taken. Example: with prefix "user" and id 1000, where
                // user1000 and user1001 exist, the result is "user1002".
                for (int nextId = id; nextId < id + 10000; nextId++)
                {
                    if (!GetAll().Where(u => u.Username == prefix + nextId)
                            .Any())
                    {
                        return (prefix + nextId);
                    }
                }
            }

            return null;
        }

        public UserConfig CreateUser(String extensionId, String userName = null)
        {
            // Without a given name, the first free "user" number from 1000 upward is used;
            // NextAvailableId returns null when that range is full.
            String uName = userName ?? NextAvailableId("user", 1000);
            
            String password = RandomStringGenerator.Generate(8);
            
            UserConfig user = new UserConfig(uName, password, uName, null, null, "008")
            {
                Enabled = true
            };

            // This method does not add the user to the store; the caller must save the returned
            // object.
            user.Devices.Add(extensionId);
            return user;
        }

        public bool AddDevice(string username, string device)
        {
            UserConfig user = Get(username);
            if (user != null)
            {
                // A device already present returns false and saves nothing; an unknown username
                // also returns false.
                if (user.Devices.Contains(device))
                    return false;
                user.Devices.Add(device);
                Modify(user);
                return true;
            }
            return false;
        }

        public bool RemoveDevice(string username, string device)
        {
            UserConfig user = Get(username);
            if (user != null)
            {
                if (!user.Devices.Contains(device))
                    return false;
                user.Devices.Remove(device);
                Modify(user);
                return true;
            }
            return false;
        }

        public UserConfig GetUserByDeviceId(string deviceId)
        {
            if (String.IsNullOrWhiteSpace(deviceId))
                return null;
            List<UserConfig> users = GetAll();
            // Returns the first user in GetAll order that owns the device; a blank ID returns null
            // without scanning.
            return users.FirstOrDefault(userConfig => userConfig.Devices.Contains(deviceId));
        }

        public UserConfig GetUserByEmail(string emailAddress)
        {
            if (String.IsNullOrWhiteSpace(emailAddress))
                return null;
            List<UserConfig> users = GetAll();
            // The email match ignores case under the invariant culture, and users without an email
            // are skipped.
            return users.FirstOrDefault(userConfig => userConfig.ContactDetails.Email != null &&
                                                      userConfig.ContactDetails.Email.Equals(emailAddress,
                                                      StringComparison.InvariantCultureIgnoreCase));
        }
    }
}
