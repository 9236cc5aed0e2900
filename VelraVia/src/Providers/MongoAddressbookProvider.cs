/*
 * Exposes entries stored through AddressbookContactsDao as the local address book provider,
 * exported through MEF as an IAddressbookProvider. Each method delegates to the DAO and, apart
 * from GetEntryById, logs any exception and falls back to doing nothing, to zero or to an empty
 * page. AddressbookProviderFactory builds the SQL, HTTP and LDAP providers from a ProviderConfig.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using VelraVia.Config.Providers;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Addressbook.Dao;
using VeltaBex.Config.Addressbook;

namespace VelraVia.Providers
{
    [Export(typeof(IAddressbookProvider))]
    class MongoAddressbookProvider : AbstractAddressbookProvider
    {
        private AddressbookContactsDao addressbookDao;

        public override AddressbookProviderType Type
        {
            get { return AddressbookProviderType.Local; }
        }

        public override string Name
        {
            get
            {
                return AddressbookConstants.MongoProvider;
            }
        }

        /// <summary>
        /// Name, type and id are fixed, so this provider needs no configuration and can be built
        /// through the parameterless constructor.
        /// </summary>
        public MongoAddressbookProvider() : base(new ProviderConfig(AddressbookConstants.MongoProvider, AddressbookProviderType.Local, AddressbookConstants.MongoProviderId))
        {
            addressbookDao = new AddressbookContactsDao();
        }

        public override void DeleteEntry(string id)
        {
            try
            {
                // Looks the entry up first so an unknown id never reaches the DAO's delete; lookup
                // and delete errors are both logged and swallowed.
                AddressbookEntry entry = GetEntryById(id);
                if (entry != null)
                {
                    addressbookDao.Delete(entry);
                }
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error occured while deleting entry {0} from contacts: {1}", id, e.Message);
            }
        }

        public override void AddEntry(AddressbookEntry entry)
        {
            if (entry == null)
            {
                return;
            }
            // Stamps the entry with this provider's name and id before saving, overwriting
            // whatever the caller set.
            entry.ProviderName = Name;
            entry.ProviderId = Id;
            try
            {
                addressbookDao.Save(entry);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error occured while adding a entry to contacts: {0}", e.Message);
            }
        }

        public override AddressbookEntry GetEntryById(string id)
        {
            // Not wrapped in try/catch like the other methods, so DAO exceptions reach the caller.
            return addressbookDao.GetEntryById(id);
        }

        public override int GetEntryCount()
        {
            try
            {
                return addressbookDao.GetEntryCount();
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error occured while gettint entry count of provider: {0}", e.Message);
            }
            return 0;
        }

        public override PageResult<AddressbookEntry> GetEntries()
        {
            try
            {
                IEnumerable<AddressbookEntry> entries = addressbookDao.GetAll();
                // Materialises the DAO result once when it is not already a list, so the count and
                // the returned entries come from the same enumeration.
                IList<AddressbookEntry> collection = entries as IList<AddressbookEntry> ?? entries.ToList();
                return new PageResult<AddressbookEntry>(collection.Count(), collection.ToList());
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error occured while retrieving entries from provider: {0}", e.Message);
            }

            return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
        }

        public override PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            try
            {
                int total;
                // Paging, sorting and filtering are all left to the DAO.
                var results = addressbookDao.GetEntriesPaged(pageNumber, rowsPerPage, ascending, filter, out total);
                // The total passed is the overall total the DAO reports through out.
                return new PageResult<AddressbookEntry>(total, results);
            }
            catch (Exception e)
            {
                Logger.ErrorFormat("Error occured while retrieving paged entries from provider: {0}", e.Message);
            }
            return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
        }
    }

    class AddressbookProviderFactory
    {
        public static IAddressbookProvider CreateProvider(ProviderConfig config)
        {
            IAddressbookProvider provider = null;
            // Only SQL, HTTP and LDAP types are handled; any other type, including Local, gives
            // null.
            switch (config.Type)
            {
                case AddressbookProviderType.SQL:
                    {
                        return new Sql.SqlAddressbookProvider(config);
                    }
                case AddressbookProviderType.HTTP:
                    {
                        return new HTTP.HttpAddressbookProvider(config);
                    }
                case AddressbookProviderType.LDAP:
                    {
                        return new Ldap.LdapAddressbookProvider(config);
                    }
            }

            return provider;
        }
    }
}
