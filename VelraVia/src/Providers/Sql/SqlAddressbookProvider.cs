/*
 * Exposes a SQL-backed address book as a provider. Construction reads the SQL parameters from the
 * provider configuration, builds an AddressbookSqlDao with the provider's name and id, and
 * connects it at once. Reads are passed on to that object, and removing the provider disconnects
 * it. When the parameters or the database handler factory are missing, the constructor logs an
 * error and creates no data access object.
 */
using System.Collections.Generic;
using log4net;
using VelraVia.Config.Providers;
using VelraVia.Providers;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;
using GarmeNia.ServiceLocator;

namespace VelraVia.Providers.Sql
{
    public class SqlAddressbookProvider : AbstractAddressbookProvider
    {
        private AddressbookSqlDao addressbookDb;

        /// <summary>
        /// Takes the handler factory from the service locator; if it is null, the main constructor
        /// logs an error and stops.
        /// </summary>
        public SqlAddressbookProvider(ProviderConfig config) : this(config, ServiceLocator.GetService<IDatabaseHandlerFactory>()) { }

        public SqlAddressbookProvider(ProviderConfig config, IDatabaseHandlerFactory dbHandlerFactory) : base(config)
        {
            SqlAddressbookProviderParams connParams = SqlAddressbookProviderParams.FromProviderConfig(config);
            if (connParams==null)
            {
                Logger.Error("Failed to find database connection parameters");
                return;
            }
            // An unknown SQL language only produces a warning, and construction continues.
            if (connParams.ConnectionInfo.Language==SqlLanguage.Unknown)
            {
                Logger.WarnFormat("Unknown SQL language detected, some features will be disabled");
            }

            if (dbHandlerFactory==null)
            {
                Logger.Error("Failed to start SQL address book provider, database common plugin missing");
                return;
            }

            // Name and Id come from the base provider and are stamped onto every entry that is
            // read.
            addressbookDb = new AddressbookSqlDao(dbHandlerFactory, connParams, Logger, Name, Id);
            addressbookDb.Connect();
        }

        public override AddressbookProviderType Type
        {
            get { return AddressbookProviderType.SQL; }
        }

        public override void DeleteEntry(string id)
        {
            
        }

        public override void AddEntry(AddressbookEntry entry)
        {
            
        }

        public override AddressbookEntry GetEntryById(string id)
        {
            // After an early return from construction addressbookDb is null; reads then yield
            // nothing.
            if (addressbookDb==null) return null;
            return addressbookDb.GetEntryById(id);
        }

        public override int GetEntryCount()
        {
            if (addressbookDb==null) return 0;
            return addressbookDb.GetEntryCount();
        }

        public override PageResult<AddressbookEntry> GetEntries()
        {
            if (addressbookDb==null) return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
            var result = addressbookDb.GetEntries();
            // All rows are fetched at once, so the reported total is simply the size of the list.
            return new PageResult<AddressbookEntry>(result.Count, result);
        }

        public override PageResult<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            if (addressbookDb==null) return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
            return addressbookDb.GetEntriesFilteredByPage(pageNumber, rowsPerPage, ascending, filter);
        }

        public override void ProviderRemoved()
        {
            // Disconnect runs only when construction got far enough to create the data access
            // object.
            if (addressbookDb!=null) addressbookDb.Disconnect();
        }

    }
}
