/*
 * Stores ACL configurations as a collection and can save the ACL settings.
 */
using GarmeNia.Settings;

namespace VeltaBex.Config.ACL
{
    public interface IACLConfigStore : IBaseCollectionConfigStore<ACLConfig>
    {
        void SaveAclSettings();
    }
}
