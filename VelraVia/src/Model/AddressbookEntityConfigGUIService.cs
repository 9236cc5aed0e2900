/*
 * Exposes the addressbook configuration through a WCF-attributed service. The constructor resolves
 * the config store once from the service locator; GetSettings and SaveSettings then read and
 * replace that store's Settings property directly, with no copying or checks here.
 */
using VeltaBex.GUI.Abstract;
using VeltaBex.Config.Addressbook;
using VelraVia.Config.Addressbook;
using VelraVia.GUI.Service;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace VelraVia.Model
{
    [WCFService(typeof(AddressbookEntityConfigGUIService), typeof(IAddressbookEntityConfigGUIService))]
    internal class AddressbookEntityConfigGUIService : IAddressbookEntityConfigGUIService, IGUIService<AddressbookConfig>
    {
        private IAddressbookConfigStore addressbookConfigStore;

        public AddressbookEntityConfigGUIService()
        {
            // The store is looked up once, here, and every later call on this instance reuses it.
            addressbookConfigStore = ServiceLocator.GetService<IAddressbookConfigStore>();
        }

        public AddressbookConfig GetSettings()
        {
            return addressbookConfigStore.Settings;
        }

        public void SaveSettings(AddressbookConfig config)
        {
            addressbookConfigStore.Settings = config;
        }
    }
}
