/*
 * Persists blacklist rules as a collection config named "BlacklistIPs", keyed by each rule's ID,
 * and finds the rule that blocks a given address. The extension overload reads the remote endpoint
 * address of a SIP extension's transport and passes it to the string overload.
 */
using System;
using System.ComponentModel.Composition;
using System.Linq;
using Ozeki.VoIP.PBX.Extensions;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using GarmeNia.Settings;

namespace ZenvoNo.GUI.Security.Blacklist
{
    [Export(typeof(IBlacklistConfigStore))]
    class BlacklistConfigStore : BaseCollectionConfigStore<BlacklistEntryConfig>, IBlacklistConfigStore
    {
        protected override string LoggerName
        {
            get { return "ZenvoNo.GUI.Security"; }
        }
        protected override string ConfigName
        {
            get { return "BlacklistIPs"; }
        }
        protected override string GetId(BlacklistEntryConfig config)
        {
            return config.ID;
        }

        public BlacklistEntryConfig GetEntryWithIPAddress(string ip_address)
        {
            // A null or empty address matches nothing; otherwise the first rule in store order
            // whose Contains accepts the address is returned.
            if (String.IsNullOrEmpty(ip_address)) return null;
            var _entries = GetAll();
            return _entries.FirstOrDefault(blacklist_entry_config => blacklist_entry_config.Contains(ip_address));
        }

        public BlacklistEntryConfig GetEntryWithIPAddress(ISIPExtension extension)
        {
            // No extension or no remote endpoint yields null without any lookup.
            if (extension == null || extension.InstanceInfo.Transport.RemoteEndPoint == null)
                return null;
            return GetEntryWithIPAddress(extension.InstanceInfo.Transport.RemoteEndPoint.Address.ToString());
        }
    }
}
