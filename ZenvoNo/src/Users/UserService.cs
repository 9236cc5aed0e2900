/*
 * Keeps one ring group extension for each configured user that has a phone number, registers it in
 * the PBX extension container, and reports those numbers as reserved IDs. Start builds groups for
 * the users already stored, then subscribes to the user config store's add, remove and modify
 * events. Stop unsubscribes and closes every group. The _isStarted flag makes a repeated Start or
 * Stop do nothing. The event handlers find groups by username, and a modification rebuilds the
 * group only when the phone number changed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using ZenvoNo.RingGroup;
using VeltaBex;
using VeltaBex.Config.RingGroup;
using VeltaBex.GUI.User;
using VeltaBex.Log;

using Ozeki.VoIP.PBX.Services;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;


namespace ZenvoNo.Users
{
    [Export(typeof(ICoreService))]
    [Export(typeof(IReservationDataProvider))]
    public class UserService : ICoreService, IReservationDataProvider
    {
        /* This part cares about reserving some phone numbers and others actions with this reserved number. */
        private ILog _logger;
        #region User,Ringgroup

        private IUserConfigStore _userConfigStore;
        /// <summary>
        /// Holds each created group so that Stop, the remove and modify handlers and GetReservedIDs
        /// can find it; a user with a blank number has no entry here.
        /// </summary>
        private ConcurrentList<UserRingGroup> _usersRingGroup;

        public UserService()
        {
            _logger = LogManager.GetLogger("OzUserPlugin");
            LogMessageSource.RegisterCodes();
            _logger.LogWithCode(PBXLogCodes.CC_CONSTRUCTOR,"User management");

       
            _userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            _usersRingGroup = new ConcurrentList<UserRingGroup>();
            _logger.LogWithCode(PBXLogCodes.CC_CONSTRUCTOR_END, "User management");
        }


        public void Start()
        {
            /* Initializing the User plugin to start. */
            if (_isStarted) return;

            _logger.LogWithCode(PBXLogCodes.CC_STARTING, "User management");

            // Groups for existing users are built before the handlers are attached, so the
            // handlers only respond to later config changes.
            Initialize();

            _userConfigStore.CollectionItemAdded += UserConfigStore_UserConfigAdded;
            _userConfigStore.CollectionItemRemoved += userConfigStore_UserConfigRemoved;
            _userConfigStore.CollectionItemModified += userConfigStore_UserConfigModified;

            _logger.LogWithCode(PBXLogCodes.CC_STARTED, "User management");
           
            _isStarted = true;
        }

        public void Stop()
        {
            /* Stopping the User plugin. */
            if (!_isStarted) return;

            _logger.LogWithCode(PBXLogCodes.CC_STOPPING, "User management");

            _userConfigStore.CollectionItemAdded -= UserConfigStore_UserConfigAdded;
            _userConfigStore.CollectionItemRemoved -= userConfigStore_UserConfigRemoved;
            _userConfigStore.CollectionItemModified -= userConfigStore_UserConfigModified;

            // This runs after unsubscribing, so config events no longer change the list while it
            // is being closed and cleared.
            RemoveRingGroups();
            _logger.LogWithCode(PBXLogCodes.CC_STOPPED, "User management");
            _isStarted = false;
        }


        private void Initialize()
        {
            /* Initializing the Users */
            foreach (var userConfig in _userConfigStore.GetAll())
            {
                AddRingGroup(userConfig);
            }
        }

        private void AddRingGroup(UserConfig user)
        {
            /* Add a user as a Ring Group extension that calls each device on the device list of the user at the same time. */
            try
            {
                // Users whose number is null, empty or whitespace get no ring group and are
                // skipped without logging.
                if( string.IsNullOrWhiteSpace(user.PhoneNumber)) return;
                // The UserRingGroup constructor already adds the extension to the container, and
                // the group is listed only after that. If construction throws, the group stays out
                // of the list and the catch below logs the message.
                UserRingGroup userRingGroup = new UserRingGroup(user.Username, user.PhoneNumber, user.Devices);
                _logger.LogWithCode(PBXLogCodes.USERRINGGROUP_INSERTED, user.Username, user.PhoneNumber);
                _usersRingGroup.Add(userRingGroup);
            }
            catch (Exception ex)
            {
                _logger.Error(ex.Message);
            }
        }


        private void RemoveRingGroups()
        {
            /* Remove the RingGroups from the extensions. */
            foreach (UserRingGroup userRingGroup in _usersRingGroup)
            {
                userRingGroup.Close();
                _logger.LogWithCode(PBXLogCodes.USERRINGGROUP_DELETED, userRingGroup.Username, userRingGroup.PhoneNumber);
            }
            _usersRingGroup.Clear();
        }


        private void RemoveDeleteRingGroup(UserConfig user)
        {
            /* Remove a RingGroup from the extensions. */
            IEnumerable<UserRingGroup> user_temp = _usersRingGroup.Where(x => x.Username == user.Username);
            foreach (UserRingGroup userRingGroup in user_temp)
            { 
                userRingGroup.Close();
                _usersRingGroup.TryRemove(userRingGroup);
                _logger.LogWithCode(PBXLogCodes.USERRINGGROUP_DELETED, userRingGroup.Username, userRingGroup.PhoneNumber);
            }
          
           
        }

        /* This section contains the events happening with the User - inserting, modifying, deleting. */

        private void userConfigStore_UserConfigRemoved(object sender, UserConfig user)
        {
      
            IEnumerable<UserRingGroup> user_temp = _usersRingGroup.Where(u => u.Username == user.Username);
            foreach (UserRingGroup userRingGroup in user_temp)
            { 
                // Each group is closed and removed inside its own try, so a failure is logged and
                // the remaining groups are still handled.
                try
                {
                    userRingGroup.Close();
                    _logger.LogWithCode(PBXLogCodes.USERRINGGROUP_DELETED, user.Username, user.PhoneNumber);
                    _usersRingGroup.TryRemove(userRingGroup);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex.Message);
                }
            }

        }

        void userConfigStore_UserConfigModified(object sender, ConfigurationChangedEventArgs<UserConfig> e)
        {
            // A change that leaves the phone number the same, such as a new device list, keeps the
            // existing group unchanged.
            if (e.OldConfig.PhoneNumber != e.NewConfig.PhoneNumber)
            {
                // The old config supplies the username used for removal, and the new group is then
                // built from the new config.
                RemoveDeleteRingGroup(e.OldConfig);
                AddRingGroup(e.NewConfig);
            }
        }

        private void UserConfigStore_UserConfigAdded(object sender, UserConfig e)
        {
            AddRingGroup(e);
        }
        #endregion




        public List<string> GetReservedIDs()
        {
            /* Provides the reserved numbers for someone to a specific purpose. */
            List<string> phoneNumbers= new List<string>();
            // Builds a new list of the listed groups' numbers; with no groups the list is empty.
            foreach (var userRingGroup in _usersRingGroup)
            {
                if (userRingGroup.PhoneNumber != null)
                {
                    phoneNumbers.Add(userRingGroup.PhoneNumber);
                }
            }
            return phoneNumbers;
        }



        #region Service
        /// <summary>
        /// Set at the end of Start and cleared at the end of Stop.
        /// </summary>
        private bool _isStarted;
        #endregion
    }
}
