using GarmeNia.Settings;
using VeltaBex.Config.Telephones;

namespace OzTelephonePlugin
{
    /// <summary>
    /// Store of the discovered and added phones.
    /// </summary>
    public interface ITelephoneConfigStore : IBaseCollectionConfigStore<PhoneConfig>
    {
    }
}
