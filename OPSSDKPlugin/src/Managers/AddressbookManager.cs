/*
 * Serves addressbook queries from SDK clients by turning them into calls on the addressbook
 * service found through the service locator. When the base class reports a new client, its three
 * addressbook request events are subscribed. When a client is removed, they are unsubscribed and
 * any provider registered for that client is disposed and unregistered. Provider requests return
 * the user's providers as SDK models, and entry requests return one page of converted entries.
 * Set-provider requests register or remove at most one provider per client, kept in a concurrent
 * dictionary. A null service means no answer, and exceptions in the query handlers are only logged
 * through RespondError.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using OPSSDKCommon.Model.Addressbook;
using VeltaBex.Addressbook;
using GarmeNia.ServiceLocator;

namespace OPSSDKPlugin.Managers
{
    internal class AddressbookManager : BaseOpsSdkManager
    {
        /// <summary>
        /// Suffix of the log4net logger name; the base class turns it into
        /// OPSSDK.Manager.AddressbookManager.
        /// </summary>
        private const string LoggerName = "AddressbookManager";

        /// <summary>
        /// Resolved once in the constructor; every request handler returns without any response
        /// while it is null.
        /// </summary>
        private IAddressbookService addressbookService;
        /// <summary>
        /// Holds at most one registered provider per client; an entry leaves in
        /// RemoveAddressbookProvider when the client is removed or clears its provider.
        /// </summary>
        private ConcurrentDictionary<OPSClient, OpsAddressbookProvider> addressbookProviders;
        
        public AddressbookManager()
            : base(LoggerName)
        {
            this.addressbookService = ServiceLocator.GetService<IAddressbookService>();

            this.addressbookProviders = new ConcurrentDictionary<OPSClient, OpsAddressbookProvider>();
        }

        #region BaseOpsSdkManager Overriden Methods

        protected override void OpsClientAdded(OPSClient client)
        {
            // Subscribing once per added client routes that client's requests to this manager;
            // each handler reads the client back from the sender argument.
            client.AddressbookRequest += this.ClientOnAddressbookRequest;
            client.AddressbookProviderRequest += this.ClientOnAddressbookProviderRequest;
            client.SetAddressbookProviderRequest += this.ClientOnSetAddressbookProviderRequest;
        }

        protected override void OpsClientRemoved(OPSClient client)
        {
            client.AddressbookRequest -= this.ClientOnAddressbookRequest;
            client.AddressbookProviderRequest -= this.ClientOnAddressbookProviderRequest;
            client.SetAddressbookProviderRequest -= this.ClientOnSetAddressbookProviderRequest;

            // Runs after the handlers are detached, so a provider the client set does not stay
            // registered with the service once the client is gone.
            this.RemoveAddressbookProvider(client);
        }

        #endregion

        #region Private Methods
        
        //  ADDRESSBOOK
        private void ClientOnSetAddressbookProviderRequest(object sender, AddressbookProvider providerInfo)
        {
            // Events raised by anything other than an OPSClient are ignored without a log entry.
            OPSClient client = sender as OPSClient;
            if (client == null)
            {
                return;
            }

            if (this.addressbookService == null)
            {
                return;
            }

            if (providerInfo != null && providerInfo.Id != null)
            {
                // A provider is created and registered only when the client does not have one yet;
                // otherwise the existing provider is kept.
                if (!this.addressbookProviders.ContainsKey(client))
                {
                    // The registered provider is built from a fixed id, name and type, not from
                    // providerInfo, which here only decides between registering and removing.
                    // CreateAddressbookProvider registers it with the service before TryAdd stores
                    // it.
                    this.addressbookProviders.TryAdd(client, CreateAddressbookProvider(client, new AddressbookProvider("87A82EF1-711D-41E5-837B-5715EBC80C3D", "OPS SDK Provider", "API")));
                }
            }
            else
            {
                // A null providerInfo, or one without an Id, clears the client's provider; if none
                // was registered nothing happens.
                this.RemoveAddressbookProvider(client);
            }
        }

        /// <summary>
        /// Registers the new provider with the service before returning it, so callers only need to
        /// store the result.
        /// </summary>
        private OpsAddressbookProvider CreateAddressbookProvider(OPSClient client, AddressbookProvider providerInfo)
        {
            OpsAddressbookProvider opsAddressbookProvider = new OpsAddressbookProvider(providerInfo, client);
            this.addressbookService.RegisterAPIAddressbookProvider(opsAddressbookProvider);
            return opsAddressbookProvider;
        }

        private void RemoveAddressbookProvider(OPSClient client)
        {
            OpsAddressbookProvider opsAddressbookProvider;
            // TryRemove lets only the caller that actually removed the entry dispose and
            // unregister it, so removing twice for the same client does nothing the second time.
            if (this.addressbookProviders.TryRemove(client, out opsAddressbookProvider))
            {
                opsAddressbookProvider.Dispose();
                this.addressbookService.UnregisterAPIAddressbookProvider(opsAddressbookProvider);
            }
        }

        private void ClientOnAddressbookProviderRequest(object sender, AddressbookProviderRequest addressbookProviderRequest)
        {
            OPSClient client = sender as OPSClient;
            if (client == null)
            {
                return;
            }

            if (this.addressbookService == null)
            {
                return;
            }

            try
            {
                // Providers are fetched for the client's current user and converted to SDK models,
                // with the provider type carried as its ToString name.
                List<AddressbookProvider> providers =
                    this.addressbookService.GetProviders(client.CurrentUser.ID).Select(provider => new AddressbookProvider(provider.Id, provider.Name, provider.Type.ToString())).ToList();
                addressbookProviderRequest.Providers = providers;

                // The request object itself is sent back as the response, now filled with
                // Providers.
                client.OnAddressbookProviderResponse(addressbookProviderRequest);
            }
            catch (Exception exception)
            {
                // On failure only a log line is written; the client gets no response to this
                // query.
                this.RespondError("GetAddressbookProviders", exception.Message);
            }
        }

        private void ClientOnAddressbookRequest(object sender, AddressbookRequest addressbookRequest)
        {
            OPSClient client = sender as OPSClient;
            if (client == null)
            {
                return;
            }

            if (this.addressbookService == null)
            {
                return;
            }

            try
            {
                // Negative paging values are clamped to 0, e.g. a PageNumber of -2 becomes 0;
                // values of 0 or more pass through unchanged.
                int pageNumber = addressbookRequest.PageNumber < 0 ? 0 : addressbookRequest.PageNumber;
                int rowsPerPage = addressbookRequest.RowsPerPage < 0 ? 0 : addressbookRequest.RowsPerPage;

                // Filter is read without a null check, so a request without a filter throws in
                // GetAddressbookFilter and ends in the catch below.
                VeltaBex.Addressbook.AddressbookFilter addressbookFilter = this.GetAddressbookFilter(addressbookRequest.Filter);

                // Without a ProviderId, the first provider of the current user is used; First
                // throws when the user has none, which is logged by the catch.
                string providerId = addressbookRequest.ProviderId ?? (this.addressbookService.GetProviders(client.CurrentUser.ID).First()).Id;

                // Only the one chosen provider id is put in the list, so entries come from a
                // single provider per request.
                VeltaBex.PageResult<VeltaBex.Config.Addressbook.AddressbookEntry> pageResult = this.addressbookService.GetEntriesPaged(new List<string>() { providerId }, pageNumber, rowsPerPage, true, addressbookFilter, client.CurrentUser.ID);
                // A null page ends the request with neither a response nor a log entry.
                if (pageResult == null)
                {
                    return;
                }

                // The entries carry the service's RowCount next to the converted items of this
                // page, then the filled request is sent back.
                addressbookRequest.Entries = new AddressbookEntries(pageResult.RowCount, pageResult.Items.Select(item => this.GetAddressbookEntry(item)));
                client.OnAddressbookResponse(addressbookRequest);
            }
            catch (Exception exception)
            {
                this.RespondError("GetAddressbook", exception.Message);
            }
        }

        /// <summary>
        /// Copies the eight SDK filter fields one to one into the service's filter type, with no
        /// conversion or defaults.
        /// </summary>
        private VeltaBex.Addressbook.AddressbookFilter GetAddressbookFilter(OPSSDKCommon.Model.Addressbook.AddressbookFilter filter)
        {
            return new VeltaBex.Addressbook.AddressbookFilter()
            {
                General = filter.General,
                FirstName = filter.FirstName,
                LastName = filter.LastName,
                Company = filter.Company,
                Email = filter.Email,
                Extra = filter.Extra,
                TelephoneNumber = filter.TelephoneNumber,
                Address = filter.Address
            };
        }

        /// <summary>
        /// Copies names, company, extra, provider id and name, and the telephone, fax, email and
        /// address fields of a service entry into the SDK entry, unchanged.
        /// </summary>
        private AddressbookEntry GetAddressbookEntry(VeltaBex.Config.Addressbook.AddressbookEntry entry)
        {
            return new AddressbookEntry
                                   {
                                       FirstName = entry.FirstName,
                                       LastName = entry.LastName,
                                       Company = entry.Company,
                                       Extra = entry.Extra,
                                       ProviderId = entry.ProviderId,
                                       ProviderName = entry.ProviderName,
                                       BusinessTel = entry.BusinessTel,
                                       HomeTel = entry.HomeTel,
                                       OtherTel = entry.OtherTel,
                                       MobileTel = entry.MobileTel,
                                       Fax = entry.Fax,
                                       BusinessEmail = entry.BusinessEmail,
                                       HomeEmail = entry.HomeEmail,
                                       OtherEmail = entry.OtherEmail,
                                       BusinessAddress = entry.BusinessAddress,
                                       HomeAddress = entry.HomeAddress,
                                       OtherAddress = entry.OtherAddress,
                                   };
        }
        #endregion
    }
}
