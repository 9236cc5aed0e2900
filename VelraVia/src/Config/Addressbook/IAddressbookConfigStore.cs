using VeltaBex.Config.Addressbook;
using GarmeNia.Settings;

namespace VelraVia.Config.Addressbook
{
    /// <summary>
    /// The addressbook settings ("AddressbookConfig"), kept by AddressbookConfigStore.
    /// </summary>
    public interface IAddressbookConfigStore : IConfigStore<AddressbookConfig>
    {
    }
}
