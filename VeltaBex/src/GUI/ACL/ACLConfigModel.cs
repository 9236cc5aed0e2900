using System.Collections.Generic;
using EltaTor;
using EltaTor.Templates.Grid;
using VeltaBex.Addressbook;
using VeltaBex.Config.ACL;

namespace VeltaBex.GUI.ACL
{
    /// <summary>
    /// An access profile as the ACL editor and grid show it: the profile's own fields, plus the
    /// other profiles (name to ID), the users with their profiles and the address book providers
    /// this profile allows.
    /// </summary>
    public class ACLConfigModel : ACLConfig, IGridControlItem
    {
        public ACLConfigModel(ACLConfig config)
            : base(config.ID, config.ProfileName, config.AllowAccessToGUI, config.AllowCallControl, config.ConfigureThroughAPI, config.CallControlProfile)
        {
            AllowedAddressbookProviderIds = config.AllowedAddressbookProviderIds;
            AccessControlProfiles = new Dictionary<string, string>();
            AccessControlProfileUsers = new List<ACLUserInfo>();
            AddressbookProviders = new Dictionary<AddressbookProviderInfo, bool>();
        }

        /// <summary>
        /// A grid row; only the first link (the Configure column) is shown.
        /// </summary>
        public ACLConfigModel(ACLConfig config, ActionLink configLink, params ActionLink[] otherLinks)
            : this(config)
        {
            ConfigLink = configLink;
        }

        public ActionLink ConfigLink { get; set; }
        public bool IsInUse { get; set; }
        public bool IsInstall { get; set; }
        public Dictionary<string, string> AccessControlProfiles { get; set; }
        public List<ACLUserInfo> AccessControlProfileUsers { get; set; }
        public Dictionary<AddressbookProviderInfo, bool> AddressbookProviders { get; set; }
    }
}
