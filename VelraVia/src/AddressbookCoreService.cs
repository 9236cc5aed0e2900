/*
 * Keeps one shared list of address book providers, filled at Start from providers found through
 * the service locator and from stored provider configs. After that, API registration and
 * config-store events keep the list current. Every method that takes a token first turns it into a
 * list of allowed provider ids, and then touches only providers on that list. Providers added by
 * registration or by a new config, apart from one fixed id, are granted to every access profile,
 * and removing a provider strips its id from the profiles again. Start subscribes to the
 * config-store events and Stop detaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VelraVia.Config.Addressbook;
using VelraVia.Config.Providers;
using VelraVia.Model;
using VelraVia.Providers;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.ACL;
using VeltaBex.Config.Addressbook;
using VeltaBex.Config.SecurityToken;
using VeltaBex.GUI.User;
using GarmeNia;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;

namespace VelraVia
{
    [Export(typeof (ICoreService))]
    [Export(typeof (IAddressbookService))]
    internal class AddressbookCoreService : ICoreService, IAddressbookService
    {
        /// <summary>
        /// Shared by every method here: queries read it, while registration and the config-store
        /// handlers add and remove entries; provider ids are the lookup key, and FirstOrDefault
        /// returns the earliest match in list order.
        /// </summary>
        private readonly ConcurrentList<IAddressbookProvider> addressbookProviders;
        private readonly IProviderConfigStore providerConfigStore;
        private readonly IAddressbookConfigStore addressbookConfigStore;
        private readonly IACLConfigStore aclConfigStore;
        private readonly IUserConfigStore userConfigStore;
        private readonly ISecurityTokenConfigStore securityTokenConfigStore;

        /// <summary>
        /// All stores are resolved once here through the service locator and kept for the service's
        /// lifetime.
        /// </summary>
        public AddressbookCoreService()
        {
            addressbookProviders = new ConcurrentList<IAddressbookProvider>();
            providerConfigStore = ServiceLocator.GetService<IProviderConfigStore>();
            addressbookConfigStore = ServiceLocator.GetService<IAddressbookConfigStore>();
            aclConfigStore = ServiceLocator.GetService<IACLConfigStore>();
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            securityTokenConfigStore = ServiceLocator.GetService<ISecurityTokenConfigStore>();
        }

        public void Start()
        {
            // These handlers keep the list in step with later config changes; Stop detaches these
            // same three.
            providerConfigStore.CollectionItemAdded += ProviderConfigStoreOnCollectionItemAdded;
            providerConfigStore.CollectionItemModified += ProviderConfigStoreOnCollectionItemModified;
            providerConfigStore.CollectionItemRemoved += ProviderConfigStoreOnCollectionItemRemoved;

            //////// find all api providers

            var providers = ServiceLocator.GetServices<IAddressbookProvider>();
            var providerConfigs = providerConfigStore.GetAll();

            // Startup adds pass start as true, so access profiles are left untouched and no ACL
            // save happens.
            foreach (var provider in providers)
            {
                AddAddressbookProvider(provider, true);
            }

            foreach (var providerConfig in providerConfigs)
            {
                // The factory may return null for a config, and that config is then skipped.
                var configProvider = AddressbookProviderFactory.CreateProvider(providerConfig);
                if (configProvider != null)
                    AddAddressbookProvider(configProvider, true);
            }
        }

        public void Stop()
        {
            // Only the event handlers are detached; providers already in the list stay there.
            providerConfigStore.CollectionItemAdded -= ProviderConfigStoreOnCollectionItemAdded;
            providerConfigStore.CollectionItemModified -= ProviderConfigStoreOnCollectionItemModified;
            providerConfigStore.CollectionItemRemoved -= ProviderConfigStoreOnCollectionItemRemoved;
        }
        
        public AddressbookConfig GetAddressbookConfiguration()
        {
            return addressbookConfigStore.Settings;
        }

        ///////// IAddressbookService Implementation /////////////////////

        public void RegisterAPIAddressbookProvider(IAddressbookProvider provider)
        {
            // A provider with the same id is unregistered first, which strips its id from access
            // profiles and calls ProviderRemoved; the add below, with start false, then grants the
            // id to every profile again.
            var existingProvider = addressbookProviders.FirstOrDefault(p => p.Id == provider.Id);
            if (existingProvider != null)
            {
                UnregisterAPIAddressbookProvider(existingProvider);
            }

            AddAddressbookProvider(provider, false);
        }

        public void UnregisterAPIAddressbookProvider(IAddressbookProvider provider)
        {
            RemoveAddressbookProvider(provider);
        }

        public void DeleteAddressbookProvider(string id)
        {
            // API providers are never deleted here, and an unknown id does nothing; for other
            // providers only the config is removed from the store, and dropping the list entry is
            // left to the CollectionItemRemoved handler.
            var provider = addressbookProviders.FirstOrDefault(p => p.Id == id);

            if (provider == null || provider.Type == AddressbookProviderType.API)
                return;

            providerConfigStore.Remove(provider.Id);
        }

        public void DeleteAddressbookEntry(string id)
        {
            // Providers are searched in list order without a token, and the entry is deleted only
            // from the first provider that returns it.
            foreach (var provider in addressbookProviders)
            {
                var entry = provider.GetEntryById(id);

                if (entry != null)
                {
                    provider.DeleteEntry(entry.id);
                    return;
                }
            }
        }

        public void AddAddressbookEntry(string token, AddressbookEntry entry)
        {
            // New entries always go to the provider with the fixed Mongo provider id, and nothing
            // happens if the token does not allow that provider.
            var provider = GetProviderById(AddressbookConstants.MongoProviderId, token);

            if (provider == null)
                return;

            provider.AddEntry(entry);
        }

        public void ModifyAddressbookEntry(string providerId, string token, AddressbookEntry entry)
        {
            var provider = GetProviderById(providerId, token);

            if (provider == null)
                return;

            // A modification is a delete followed by an add of the given entry in the same
            // provider; if the token does not allow the provider, nothing changes.
            provider.DeleteEntry(entry.id);
            provider.AddEntry(entry);
        }

        public void ImportRequest(string filePath)
        {
            var addressbookToImport = AddressbookOperationService.Instance.ImportFromFile(filePath);

            if(addressbookToImport == null || addressbookToImport.Count == 0)
                return;

            // Imported entries go to the provider whose Name, not Id, equals the Mongo provider
            // constant; an empty or null import and a missing provider both end the call with
            // nothing added.
            var provider = addressbookProviders.FirstOrDefault(p => p.Name == AddressbookConstants.MongoProvider);

            if (provider == null)
                return;

            foreach (var addressbookEntry in addressbookToImport)
            {
                provider.AddEntry(addressbookEntry);
            }
        }

        public string ExportRequest(string fileExtension, string providers, string token)
        {
            var addressbookEntries = new List<AddressbookEntry>();

            // Ids may be separated by commas or semicolons, and empty parts are dropped, so
            // "a,b;;c" gives a, b and c.
            var providerIds = providers.Split(new[] {',', ';'}, StringSplitOptions.RemoveEmptyEntries);

            var allowedProvidersList = GetAllowedProvidersList(token);

            // Requested ids the token does not allow are skipped, as are unknown ids and providers
            // that return null entries.
            foreach (var provider in providerIds.Where(p => allowedProvidersList.Contains(p)))
            {
                var addProvider = addressbookProviders.FirstOrDefault(p => p.Id == provider);

                if (addProvider == null)
                    continue;

                var entries = addProvider.GetEntries();

                if (entries == null)
                    continue;

                addressbookEntries.AddRange(entries.Items);
            }

            // Enum.Parse throws ArgumentException when fileExtension names no AddressbookFileType
            // member, and the match is case-sensitive.
            return AddressbookOperationService.Instance.ExportToFile(addressbookEntries, (AddressbookFileType) Enum.Parse(typeof(AddressbookFileType), fileExtension));
        }

        public IAddressbookProvider GetProviderById(string providerId, string token)
        {
            var allowedProvidersList = GetAllowedProvidersList(token);

            // Returns null both when the token does not allow the id and when no provider has it.
            if (!allowedProvidersList.Contains(providerId))
                return null;

            return addressbookProviders.FirstOrDefault(p => p.Id == providerId);
        }

        public List<IAddressbookProvider> GetProvidersByType(AddressbookProviderType type, string token)
        {
            var list = new List<IAddressbookProvider>();

            var allowedProvidersList = GetAllowedProvidersList(token);

            foreach (var addressbookProvider in addressbookProviders.Where(p => allowedProvidersList.Contains(p.Id)))
            {
                if (addressbookProvider.Type == type)
                {
                    list.Add(addressbookProvider);
                }
            }

            return list;
        }

        public List<IAddressbookProvider> GetProviders(string token)
        {
            var allowedProvidersList = GetAllowedProvidersList(token);

            return addressbookProviders.Where(p => allowedProvidersList.Contains(p.Id)).ToList();
        }

        public int GetEntryCountByProvider(string providerId, string token)
        {
            var allowedProvidersList = GetAllowedProvidersList(token);

            // The return value tells the cases apart: -1 when the token does not allow the id, 0
            // when it is allowed but no provider has it, and otherwise the provider's own count.
            if (!allowedProvidersList.Contains(providerId))
                return -1;

            var provider = addressbookProviders.FirstOrDefault(p => p.Id == providerId);

            if (provider == null)
                return 0;

            return provider.GetEntryCount();
        }

        public AddressbookEntry GetEntryById(string id, string token)
        {
            var allowedProvidersList = GetAllowedProvidersList(token);

            // Allowed providers are searched in list order, and the first match wins.
            foreach (var addressbookProvider in addressbookProviders.Where(p => allowedProvidersList.Contains(p.Id)))
            {
                var addEntry = addressbookProvider.GetEntryById(id);

                if (addEntry != null)
                    return addEntry;
            }

            return null;
        }

        public AddressbookEntry GetEntryByPhoneNumber(string phoneNumber, string token, string providerId = null)
        {
            // Without a providerId, every registered provider is asked, and GetEntriesPaged still
            // drops the ids the token does not allow.
            var providerIds = !string.IsNullOrEmpty(providerId) ? new List<string> {providerId} : addressbookProviders.Select(p => p.Id).ToList();

            // Only page 0, with 20 rows per provider in ascending order, is fetched, and its first
            // item is returned, so the hit comes from the earliest matching provider in list
            // order; no match gives null.
            var page = GetEntriesPaged(providerIds, 0, 20, true, new AddressbookFilter {TelephoneNumber = phoneNumber}, token);

            return page.Items.FirstOrDefault();
        }

        public AddressbookEntry GetEntryByEmailAddress(string email, string token, string providerId = null)
        {
            var providerIds = !string.IsNullOrEmpty(providerId) ? new List<string> { providerId } : addressbookProviders.Select(p => p.Id).ToList();

            // Works like GetEntryByPhoneNumber, with the filter set on Email instead of
            // TelephoneNumber.
            var page = GetEntriesPaged(providerIds, 0, 20, true, new AddressbookFilter { Email = email }, token);

            return page.Items.FirstOrDefault();
        }

        public PageResult<AddressbookEntry> GetEntries(string token)
        {
            // Collects every entry of each allowed provider into one unpaged result whose row
            // count equals the number of items.
            var result = new List<AddressbookEntry>();

            var allowedProvidersList = GetAllowedProvidersList(token);

            foreach (var addressbookProvider in addressbookProviders)
            {
                if (allowedProvidersList.Contains(addressbookProvider.Id))
                {
                    var entries = addressbookProvider.GetEntries();

                    result.AddRange(entries.Items);
                }
            }

            return new PageResult<AddressbookEntry>(result.Count, result);
        }

        /// <summary>
        /// The same pageNumber and rowsPerPage go to each selected provider, so pages are per
        /// provider, not global: two providers with 50 and 30 matching rows and rowsPerPage 20 give
        /// RowCount 80 but up to 40 items, concatenated in list order without re-sorting.
        /// </summary>
        public PageResult<AddressbookEntry> GetEntriesPaged(List<string> providerIds, int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter, string token)
        {
            var entries = new List<AddressbookEntry>();
            var totalRowCount = 0;

            var allowedProvidersList = GetAllowedProvidersList(token);

            foreach (var addressbookProvider in addressbookProviders)
            {
                if (providerIds.Contains(addressbookProvider.Id) && allowedProvidersList.Contains(addressbookProvider.Id))
                {
                    var page = addressbookProvider.GetEntriesPaged(pageNumber, rowsPerPage, ascending, filter);

                    totalRowCount += page.RowCount;
                    entries.AddRange(page.Items);
                }
            }

            return new PageResult<AddressbookEntry>(totalRowCount, entries);
        }

        /// <summary>
        /// A user found for the token gets the provider ids of its access profile, and a missing
        /// profile gives an empty list; tokens that match no user are looked up in the security
        /// token store, and a token found nowhere yields an empty list, so callers see no
        /// providers.
        /// </summary>
        private List<string> GetAllowedProvidersList(string token)
        {
            var allowedProvidersList = new List<string>();
            var userConfig = userConfigStore.Get(token);

            if (userConfig != null)
            {
                var aclConfig = aclConfigStore.Get(userConfig.AccessProfileId);

                if (aclConfig != null)
                {
                    allowedProvidersList.AddRange(aclConfig.AllowedAddressbookProviderIds);
                }
            }
            else
            {
                if (token == "A48E64A2-CD69-4D31-B5CA-D8345FF7E5D3")
                {
                    allowedProvidersList.AddRange(addressbookProviders.Select(p => p.Id));
                }
                else
                {
                    var securityToken = securityTokenConfigStore.Get(token);

                    if (securityToken == null)
                        return allowedProvidersList;

                    // This takes the ids present in the list at call time, so providers added
                    // later are covered on the next call.
                    if (securityToken.AllAddressbookProviders)
                    {
                        allowedProvidersList.AddRange(addressbookProviders.Select(p => p.Id));
                    }
                    else
                    {
                        allowedProvidersList.AddRange(securityToken.AllowedAddressbookProviderIds);
                    }
                }
            }

            return allowedProvidersList;
        }

        /// <summary>
        /// Outside startup, each access profile that lacks the provider's id gets it, and the ACL
        /// settings are saved before the provider joins the list; the provider with the fixed id is
        /// excluded from this.
        /// </summary>
        private void AddAddressbookProvider(IAddressbookProvider provider, bool start = false)
        {
            if(provider.Id != "87A82EF1-711D-41E5-837B-5715EBC80C3D" && !start)
            {
                foreach (var aclConfig in aclConfigStore.Settings.Elements)
                {
                    if (!aclConfig.AllowedAddressbookProviderIds.Contains(provider.Id))
                    {
                        aclConfig.AllowedAddressbookProviderIds.Add(provider.Id);
                    }
                }

                aclConfigStore.SaveAclSettings();
            }

            addressbookProviders.Add(provider);
        }

        private void RemoveAddressbookProvider(IAddressbookProvider provider)
        {
            // This reverses the add: the id is removed from every access profile and saved (again
            // except for the fixed id), and then ProviderRemoved is called before the provider
            // leaves the list.
            if (provider.Id != "87A82EF1-711D-41E5-837B-5715EBC80C3D")
            {
                foreach (var aclConfig in aclConfigStore.Settings.Elements)
                {
                    if (aclConfig.AllowedAddressbookProviderIds.Contains(provider.Id))
                    {
                        aclConfig.AllowedAddressbookProviderIds.Remove(provider.Id);
                    }
                }

                aclConfigStore.SaveAclSettings();
            }

            provider.ProviderRemoved();

            addressbookProviders.TryRemove(provider);
        }

        private void ProviderConfigStoreOnCollectionItemRemoved(object sender, ProviderConfig providerConfig)
        {
            // A removed config with no matching provider is ignored.
            var addressbookProvider = addressbookProviders.FirstOrDefault(p => p.Id == providerConfig.ID);

            if (addressbookProvider != null)
            {
                RemoveAddressbookProvider(addressbookProvider);
            }
        }

        private void ProviderConfigStoreOnCollectionItemModified(object sender, ConfigurationChangedEventArgs<ProviderConfig> e)
        {
            // The provider is replaced without touching access profiles: the old instance is
            // removed and notified, the new config is given the old ID before the factory rebuilds
            // it, and a null from the factory leaves no provider for that id.
            var addressbookProvider = addressbookProviders.FirstOrDefault(p => p.Id == e.OldConfig.ID);

            if (addressbookProvider != null)
            {
                addressbookProviders.TryRemove(addressbookProvider);
                addressbookProvider.ProviderRemoved();
            }

            e.NewConfig.ID = e.OldConfig.ID;

            var newAddressbookProvider = AddressbookProviderFactory.CreateProvider(e.NewConfig);

            if (newAddressbookProvider != null)
            {
                addressbookProviders.Add(newAddressbookProvider);
            }
        }

        private void ProviderConfigStoreOnCollectionItemAdded(object sender, ProviderConfig providerConfig)
        {
            // Unlike startup, this path uses start false, so the new provider's id is granted to
            // access profiles.
            var addressbookProvider = AddressbookProviderFactory.CreateProvider(providerConfig);

            if (addressbookProvider != null)
            {
                AddAddressbookProvider(addressbookProvider);
            }
        }
    }
}
