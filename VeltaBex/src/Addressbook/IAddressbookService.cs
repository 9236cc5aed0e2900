/*
 * Declares the server-side addressbook service, with the same operations as the GUI contract, but
 * it returns provider objects themselves. API providers are added and taken away at run time
 * through RegisterAPIAddressbookProvider and UnregisterAPIAddressbookProvider. Lookups by phone
 * number or email may be narrowed to one provider through providerId. GetEntriesPaged pages across
 * the providers named in providerIds.
 */
using System.Collections.Generic;
using VeltaBex.Config.Addressbook;

namespace VeltaBex.Addressbook
{
    /// <summary>
    /// The phone system's addressbook service interface.
    /// Is used to look for contact entries by what provider.
    /// </summary>
    public interface IAddressbookService
    {
        AddressbookConfig GetAddressbookConfiguration();

        void RegisterAPIAddressbookProvider(IAddressbookProvider provider);

        void UnregisterAPIAddressbookProvider(IAddressbookProvider provider);

        void DeleteAddressbookProvider(string id);

        void DeleteAddressbookEntry(string id);

        /// <summary>
        /// Token comes first here, unlike the GUI contract's AddAddressbookEntry, which takes the
        /// entry first.
        /// </summary>
        void AddAddressbookEntry(string token, AddressbookEntry entry);

        void ModifyAddressbookEntry(string providerId, string token, AddressbookEntry entry);

        void ImportRequest(string filePath);

        string ExportRequest(string fileExtension, string providers, string token);

        IAddressbookProvider GetProviderById(string providerId, string token);

        List<IAddressbookProvider> GetProvidersByType(AddressbookProviderType type, string token);
        List<IAddressbookProvider> GetProviders(string token);
        int GetEntryCountByProvider(string providerId, string token);
        AddressbookEntry GetEntryById(string id, string token);
        AddressbookEntry GetEntryByPhoneNumber(string phoneNumber, string token, string providerId = null);
        AddressbookEntry GetEntryByEmailAddress(string email, string token, string providerId = null);
        PageResult<AddressbookEntry> GetEntries(string token);
        PageResult<AddressbookEntry> GetEntriesPaged(List<string> providerIds, int pageNumber, int rowsPerPage, bool ascending,
                                            AddressbookFilter filter, string token);
    }
}
