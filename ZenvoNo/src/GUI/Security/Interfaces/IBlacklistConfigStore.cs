/*
 * Contract for the blacklist entry config store that adds two lookups of the entry for an IP
 * address, given either as a string or as a SIP extension.
 */
using ZenvoNo.GUI.Security.BlacklistEntry;
using GarmeNia.Settings;
using VeltaBex.GUI.Abstract;
using Ozeki.VoIP.PBX.Extensions;

namespace ZenvoNo.GUI.Security.Interfaces
{
    interface IBlacklistConfigStore : IBaseCollectionConfigStore<BlacklistEntryConfig>
    {
        BlacklistEntryConfig GetEntryWithIPAddress(string ip_address);
        BlacklistEntryConfig GetEntryWithIPAddress(ISIPExtension extension);
    }
}
