/*
 * Declares what each addressbook provider offers: adding, fetching, counting, paging and deleting
 * its own entries, plus ProviderRemoved as a notice that it is being taken away. Type, Id and Name
 * are plain properties, not contract operations.
 */
using System.ServiceModel;
using VeltaBex.Config.Addressbook;

namespace VeltaBex.Addressbook
{
    [ServiceContract]
    public interface IAddressbookProvider
    {
        [OperationContract]
        void DeleteEntry(string id);
        [OperationContract]
        void ProviderRemoved();
        AddressbookProviderType Type { get; }
        [OperationContract]
        void AddEntry(AddressbookEntry entry);
        [OperationContract]
        AddressbookEntry GetEntryById(string id);
        [OperationContract]
        int GetEntryCount();
        [OperationContract]
        PageResult<AddressbookEntry> GetEntries();
        [OperationContract]
        PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter);
        string Id { get; }
        string Name { get; }
    }
}
