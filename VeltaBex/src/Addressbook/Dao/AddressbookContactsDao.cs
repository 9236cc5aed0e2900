/*
 * Data access for address book entries on the generic Dao base. It offers lookup by id, filtered
 * and paged listing, and a total count, all built on GetAll, and it ensures a FirstName index
 * whenever it is constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VeltaBex.Config.Addressbook;
using GarmeNia.DAO;

namespace VeltaBex.Addressbook.Dao
{
    public class AddressbookContactsDao : Dao<AddressbookEntry>
    {
        public AddressbookContactsDao()
        {
            // Runs on every construction; EnsureIndex leaves an index that already exists in
            // place.
            this.InvokeOnDb(() => EnsureIndexes());
        }

        public AddressbookEntry GetEntryById(string id)
        {
            // Returns the first entry with a matching id, or null.
            return this.GetAll().FirstOrDefault(entry => entry.id == id);
        }

        /// <summary>
        /// Orders all entries by FirstName, keeps those that pass the filter, and returns one page
        /// counted from zero. For example, pageNumber 2 with 10 rows skips 20 entries and returns
        /// up to 10. totalRecords is the filtered count before paging. Any exception yields an
        /// empty list and a total of zero.
        /// </summary>
        public List<AddressbookEntry> GetEntriesPaged(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter, out int totalRecords)
        {
            try
            {
                var allEntries = ascending
                    ? this.GetAll().OrderBy(entry => entry.FirstName).Where(entry => filter.PassedByFilter(entry))
                    : this.GetAll().OrderByDescending(entry => entry.FirstName).Where(entry => filter.PassedByFilter(entry));

                totalRecords = allEntries.Count();
                return allEntries.Skip(pageNumber * rowsPerPage).Take(rowsPerPage).ToList();
            }
            catch (Exception)
            {
            }

            totalRecords = 0;
            return new List<AddressbookEntry>();
        }

        public int GetEntryCount()
        {
            return GetAll().Count();
        }

        private void EnsureIndexes()
        {
            var collection = this.GetCollection();
            collection.EnsureIndex(new MongoDB.Driver.Builders.IndexKeysBuilder().Descending("FirstName"), MongoDB.Driver.Builders.IndexOptions.SetUnique(false));
        }
    }
}
