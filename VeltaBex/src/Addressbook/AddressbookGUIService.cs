/*
 * A WCF-exposed facade that forwards address book requests from the GUI to the IAddressbookService
 * resolved from the service locator when the facade is constructed. Every method first checks that
 * the service is present. Without it, queries return neutral results (null, zero, an empty page,
 * or a config with both integrations off) and commands do nothing, so callers get no exception.
 * Provider objects are converted to AddressbookProviderInfo, so only id, name and type leave the
 * service. Tokens pass through unchanged, although several calls reorder parameters when
 * forwarding.
 */
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.Addressbook;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace VeltaBex.Addressbook
{
    [WCFService(typeof(AddressbookGUIService), typeof(IAddressbookGUIService))]
    internal class AddressbookGUIService : IAddressbookGUIService
    {
        /// <summary>
        /// May be null; every method checks it before use.
        /// </summary>
        private readonly IAddressbookService addressbookService;

        public AddressbookGUIService()
        {
            this.addressbookService = ServiceLocator.GetService<IAddressbookService>();
        }

        public AddressbookConfig GetAddressbookConfiguration()
        {
            if (this.addressbookService == null)
            {
                // Without a service, both integrations are reported as disabled.
                return new AddressbookConfig { IntegrateWithCallHistory = false, IntegrateWithDialPlan = false };
            }

            return this.addressbookService.GetAddressbookConfiguration();
        }

        public void AddAddressbookEntry(AddressbookEntry entry, string token)
        {
            if (this.addressbookService != null)
            {
                // The service takes the token before the entry, the reverse of this method's
                // order.
                this.addressbookService.AddAddressbookEntry(token, entry);
            }
        }

        public void ModifyAddressbookEntry(string providerId, AddressbookEntry entry, string token)
        {
            if (this.addressbookService != null)
            {
                // Forwarded in the order provider id, token, entry.
                this.addressbookService.ModifyAddressbookEntry(providerId, token, entry);
            }
        }

        /// <summary>
        /// Provider and entry deletion take no token.
        /// </summary>
        public void DeleteAddressbookProvider(string id)
        {
            if (this.addressbookService != null)
            {
                this.addressbookService.DeleteAddressbookProvider(id);
            }
        }

        public void DeleteAddressbookEntry(string id)
        {
            if (this.addressbookService != null)
            {
                this.addressbookService.DeleteAddressbookEntry(id);
            }
        }

        public void ImportRequest(string filePath)
        {
            if (this.addressbookService != null)
            {
                this.addressbookService.ImportRequest(filePath);
            }
        }
        
        public string ExportRequest(string fileExtension, string providers, string token)
        {
            if (this.addressbookService != null)
            {
                return this.addressbookService.ExportRequest(fileExtension, providers, token);
            }

            // Null here means no service, not an empty export.
            return null;
        }

        public AddressbookProviderInfo GetProviderById(string providerId, string token)
        {
            if (this.addressbookService != null)
            {
                IAddressbookProvider provider = this.addressbookService.GetProviderById(providerId, token);
                // The provider returned by the service must be non-null; its Id, Name and Type are
                // copied into a new info object.
                return new AddressbookProviderInfo(provider.Id, provider.Name, provider.Type);
            }

            return null;
        }

        public List<AddressbookProviderInfo> GetProvidersByType(AddressbookProviderType type, string token)
        {
            if (this.addressbookService != null)
            {
                List<IAddressbookProvider> providers = this.addressbookService.GetProvidersByType(type, token);
                // Projects each provider to an info object, keeping the service's order.
                List<AddressbookProviderInfo> result = providers.Select(p => new AddressbookProviderInfo(p.Id, p.Name, p.Type)).ToList();
                return result;
            }

            return null;
        }

        public List<AddressbookProviderInfo> GetProviders(string token)
        {
            if( addressbookService != null )
            {
                List<IAddressbookProvider> providers = this.addressbookService.GetProviders(token);
                return providers.Select(p => new AddressbookProviderInfo(p.Id, p.Name, p.Type)).ToList();
            }
            // Null without a service, which callers must tell apart from an empty provider list.
            return null;
        }

        public int GetEntryCountByProvider( string providerId, string token )
        {
            if (this.addressbookService != null)
            {
                return addressbookService.GetEntryCountByProvider(providerId, token);
            }

            // Without a service the count is zero, indistinguishable from a provider with no
            // entries.
            return 0;
        }

        public AddressbookEntry GetEntryById(string id, string token)
        {
            if (this.addressbookService != null)
            {
                return addressbookService.GetEntryById(id, token);
            }

            return null;
        }

        /// <summary>
        /// A null providerId is passed through as given.
        /// </summary>
        public AddressbookEntry GetEntryByPhoneNumber(string phoneNumber, string token, string providerId = null)
        {
            if (this.addressbookService != null)
            {
                return addressbookService.GetEntryByPhoneNumber(phoneNumber, token, providerId);
            }

            return null;
        }

        public AddressbookEntry GetEntryByEmailAddress(string email, string token, string providerId = null)
        {
            if (this.addressbookService != null)
            {
                return this.addressbookService.GetEntryByEmailAddress(email, token, providerId);
            }

            return null;
        }

        public PageResult<AddressbookEntry> GetEntries(string token)
        {
            if (this.addressbookService != null)
            {
                return addressbookService.GetEntries(token);
            }
            
            // Without a service, an empty page with a total count of zero is returned.
            return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
        }

        public PageResult<AddressbookEntry> GetEntriesPaged(List<string> providerIds, int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter, string token)
        {
            if (this.addressbookService != null)
            {
                // Page number, page size, sort order and filter are passed to the service
                // unchanged.
                return addressbookService.GetEntriesPaged(providerIds, pageNumber, rowsPerPage, ascending, filter, token);
            }
            
            return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
        }
    }
}
