/*
 * Declares the service contract through which a GUI works on the addressbook: reading its
 * configuration, adding, modifying and deleting entries and providers, importing and exporting,
 * and looking entries up by id, phone number, email or in pages. Most operations take a token, but
 * GetAddressbookConfiguration, the two deletes and ImportRequest do not. Providers come back as
 * AddressbookProviderInfo rather than as provider objects.
 */
using System.Collections.Generic;
using System.ServiceModel;
using VeltaBex.Config.Addressbook;

namespace VeltaBex.Addressbook
{
    [ServiceContract]
    public interface IAddressbookGUIService
    {
        [OperationContract]
        AddressbookConfig GetAddressbookConfiguration();
        
        /// <summary>
        /// Entry comes before token here, while IAddressbookService.AddAddressbookEntry takes token
        /// first, so a forwarding implementation must swap them.
        /// </summary>
        [OperationContract]
        void AddAddressbookEntry(AddressbookEntry entry, string token);

        [OperationContract]
        void ModifyAddressbookEntry(string providerId, AddressbookEntry entry, string token);

        [OperationContract]
        void DeleteAddressbookProvider(string id);

        [OperationContract]
        void DeleteAddressbookEntry(string id);

        [OperationContract]
        void ImportRequest(string filePath);

        [OperationContract]
        string ExportRequest(string fileExtension, string providers, string token);

        [OperationContract]
        AddressbookProviderInfo GetProviderById(string providerId, string token);
        [OperationContract]
        List<AddressbookProviderInfo> GetProvidersByType(AddressbookProviderType type, string token);
        [OperationContract]
        List<AddressbookProviderInfo> GetProviders(string token);
        [OperationContract]
        int GetEntryCountByProvider(string providerId, string token);
        [OperationContract]
        AddressbookEntry GetEntryById(string id, string token);
        [OperationContract]
        AddressbookEntry GetEntryByPhoneNumber(string phoneNumber, string token, string providerId = null);
        [OperationContract]
        AddressbookEntry GetEntryByEmailAddress(string email, string token, string providerId = null);
        [OperationContract]
        PageResult<AddressbookEntry> GetEntries(string token);
        /// <summary>
        /// Takes a list of provider ids, so one page may span several providers.
        /// </summary>
        [OperationContract]
        PageResult<AddressbookEntry> GetEntriesPaged(List<string> providerIds, int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter, string token);
    }
}
