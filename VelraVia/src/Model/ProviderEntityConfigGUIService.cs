/*
 * Lets a GUI read and edit provider configurations through a WCF service contract by forwarding
 * each get, list, add, modify and remove call to an IProviderConfigStore. The store is resolved
 * from the service locator when the object is constructed, and every data method uses it.
 */
using System.Collections.Generic;
using VelraVia.Config.Providers;
using VelraVia.GUI.Service;
using VeltaBex.GUI.Abstract;
using GarmeNia.WCF;
using GarmeNia.ServiceLocator;

namespace VelraVia.Model
{
    [WCFService(typeof(ProviderEntityConfigGUIService), typeof(IProviderEntityConfigGUIService))]
    class ProviderEntityConfigGUIService : IProviderEntityConfigGUIService, IEntityConfigGUIService<ProviderConfig>
    {
        private IProviderConfigStore providerConfigStore;

        public ProviderEntityConfigGUIService()
        {
            // Resolved once here and kept for the life of the object; each data method below goes
            // through this store.
            providerConfigStore = ServiceLocator.GetService<IProviderConfigStore>();
        }

        public ProviderConfig GetSkeleton()
        {
            // A new, unsaved default ProviderConfig that the GUI can fill in before passing it to
            // Add.
            return new ProviderConfig();
        }

        public ProviderConfig Get(string id)
        {
            return providerConfigStore.Get(id);
        }

        public List<ProviderConfig> GetAllConfig()
        {
            return providerConfigStore.GetAll();
        }

        public bool Add(ProviderConfig config)
        {
            return providerConfigStore.Add(config);
        }

        public bool Modify(ProviderConfig config)
        {
            return providerConfigStore.Modify(config);
        }

        public bool Remove(string id)
        {
            return providerConfigStore.Remove(id);
        }

        public bool RemoveMultiple(string[] ids)
        {
            // Deletes one id at a time through Remove, in array order.
            foreach (var id in ids)
            {
                Remove(id);
            }

            return true;
        }

        public string GetDisplayName()
        {
            // The returned name is this literal string, the interface name, not a user-facing
            // caption.
            return "IProviderEntityConfigGUIService";
        }
    }
}
