/*
 * Manages access profiles as entity configs and keeps users' AccessProfileId values consistent
 * with them. The inherited ConfigStore holds the profiles, and a user config store from the
 * service locator holds the users. Each changed UserConfig is saved on its own through Modify.
 * Deleting a profile removes it first and then moves its users to a replacement.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaBex;
using ZenvoNo.GUI.User;
using VeltaBex.Config;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.ACL;
using VeltaBex.GUI.Abstract;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using GarmeNia;

namespace ZenvoNo.GUI.ACL
{
    [GarmeNia.WCF.WCFService(typeof(ACLService), typeof(IACLService))]
    class ACLService : EntityConfigGUIService<ACLConfig, IACLConfigStore>, IACLService
    {
        /// <summary>
        /// Resolved once in the constructor and shared by every method; all user reads and writes
        /// go through it.
        /// </summary>
        private IUserConfigStore _userConfigStore;

        public ACLService() : base()
        {
            _userConfigStore = GarmeNia.ServiceLocator.ServiceLocator.GetService<IUserConfigStore>();
        }

        public void MassModifyUserConfigs(string newAclProfileId, string[] userProfileIds)
        {
            foreach(string s in userProfileIds)
            {
                // An ID with no stored user returns null here and is skipped.
                UserConfig config = _userConfigStore.Get(s);
                if (config != null)
                {
                    config.AccessProfileId = newAclProfileId;
                    _userConfigStore.Modify(config);
                }
            }
        }

        public void DeleteConfigById(string id, string replacementId = null)
        {
            // These two IDs are never deleted; the call returns without changing anything.
            if(id == "007" || id == "008")
            {
                return;
            }
            ConfigStore.Remove(id);
            
            // With no replacement given, users fall back to "008", one of the two IDs kept above.
            string changeIdTo = string.IsNullOrEmpty(replacementId) ? "008" : replacementId;
            // Users with a null or empty AccessProfileId are skipped, and the match is an exact,
            // case-sensitive string comparison.
            foreach(UserConfig config in _userConfigStore.GetAll().Where((u) => !string.IsNullOrEmpty(u.AccessProfileId) && u.AccessProfileId.Equals(id)))
            {
                config.AccessProfileId = changeIdTo;
                _userConfigStore.Modify(config);
            }
            
        }

        public bool IsConfigUsed(string id)
        {
            List<UserConfig> configs = _userConfigStore.GetAll();
            return configs.Any((user) => user.AccessProfileId != null && user.AccessProfileId.Equals(id));
        }

        public List<ACLUserInfo> GetUsersWithAccessProfiles()
        {
            List<UserConfig> configs = _userConfigStore.GetAll();
            List<ACLUserInfo> infos = new List<ACLUserInfo>();
            foreach(UserConfig config in configs)
            {
                if(config.AccessProfileId != null)
                {
                    // A user whose profile ID no longer resolves is left out of the list.
                    var profile = ConfigStore.Get(config.AccessProfileId);
                    if(profile != null)
                        infos.Add(new ACLUserInfo(config.Username,config.ContactDetails.FullName,profile.ID,profile.ProfileName));
                }
            }
            // OrderBy is stable, so users sharing a profile name keep the order the store returned
            // them in.
            infos = infos.OrderBy((user) => user.ProfileName).ToList();
            return infos;
        }

        public override string GetDisplayName()
        {
            return "ACL";
        }
    }

    
}
