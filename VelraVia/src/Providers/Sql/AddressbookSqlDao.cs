/*
 * Reads address book entries from a SQL source whose rows come from a configured query template.
 * Before the first read, the template is run unchanged to learn its column names. The positions
 * whose names match a supported entry property, ignoring case, form a column-to-property map,
 * which is kept only if ID, FirstName and LastName columns are present. Public reads then build an
 * AddressbookQueryBuilder from the mapped names, optionally add filter and paging clauses, and run
 * the count or select form of the template through one shared database handler. A single lock
 * serialises activation, deactivation and every query on that handler, and query failures are
 * logged and become empty or zero results.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using log4net;
using VeltaBex;
using VeltaBex.Addressbook;
using VeltaBex.Config.Addressbook;
using GarmeNia.Database;
using GarmeNia.Database.Handlers;

namespace VelraVia.Providers.Sql
{
    class AddressbookSqlDao
    {

        private readonly IDatabaseHandler dbHandler;

        /// <summary>
        /// Entry property names plus ID; the constructor replaces this initial empty list. Column
        /// names returned by the template are matched against it ignoring case.
        /// </summary>
        private readonly List<string> supportedColumns = new List<string>();

        /// <summary>
        /// The template from configuration: it is run unchanged to probe columns, and it is passed
        /// to the builder's GetSelectQuery and GetCountQuery for every read.
        /// </summary>
        private readonly string coreQuery;
        private readonly SqlLanguage language;
        private readonly ILog logger;

        private readonly string providerName,providerId;

        /// <summary>
        /// Maps a reader column index to the AddressbookEntry property name it fills. It stays null
        /// until a probe succeeds, so a failed probe is retried on the next read.
        /// </summary>
        private Dictionary<int, string> columnMapping;
        private readonly DataSourceType dataSource;

        /// <summary>
        /// Guards the shared handler, so connect, disconnect and all queries run one at a time.
        /// </summary>
        private readonly object sync = new object();  

        /// <summary>
        /// The handler is created here but only activated by Connect.
        /// </summary>
        public AddressbookSqlDao(IDatabaseHandlerFactory dbHandlerFactory, SqlAddressbookProviderParams addressbookProviderParams, ILog logger, string providerName, string providerId)
        {
            this.coreQuery = addressbookProviderParams.QueryTemplate;
            this.language = addressbookProviderParams.ConnectionInfo.Language;
            this.dataSource = addressbookProviderParams.ConnectionInfo.DataSource;
            this.logger = logger;
            this.providerName = providerName;
            this.providerId = providerId;

            supportedColumns = AddressbookUtil.GetAddressbookEntryProps();
            // ID is appended so the key column also finds a name in GenerateColumnMapping and gets
            // mapped.
            supportedColumns.Add("ID");

            this.dbHandler = dbHandlerFactory.CreateDatabaseHandler(addressbookProviderParams.ConnectionInfo, logger, null, null);
        }

        public void Connect()
        {
            lock (sync)
            {
                dbHandler.Activate();
            }
        }

        public void Disconnect()
        {
            lock (sync)
            {
                dbHandler.Deactivate();
            }
        }

        /// <summary>
        /// Returns every row of the template, unfiltered, with the builder's ascending flag set. An
        /// unusable template gives an empty list, not null.
        /// </summary>
        public List<AddressbookEntry> GetEntries()
        {
            if (!CheckTemplateValidity())
            {
                return new List<AddressbookEntry>();
            }
            var queryBuilder = new AddressbookQueryBuilder(language, dataSource, columnMapping.Values.ToArray(), true);
            return QueryEntries(queryBuilder);
        }

        public int GetEntryCount()
        {
            if (!CheckTemplateValidity())
            {
                return 0;
            }
            var queryBuilder = new AddressbookQueryBuilder(language, dataSource, columnMapping.Values.ToArray(), true);
            return QueryCount(queryBuilder);
        }

        /// <summary>
        /// Adds an equality condition on id. If several rows match, only the first one read is
        /// returned; if none match, the result is null.
        /// </summary>
        public AddressbookEntry GetEntryById(string id)
        {
            if (!CheckTemplateValidity())
            {
                return null;
            }
            var queryBuilder = new AddressbookQueryBuilder(language, dataSource, columnMapping.Values.ToArray(), true).AndEq("id", id);
            var result = QueryEntries(queryBuilder);
            return result.FirstOrDefault();
        }

        /// <summary>
        /// The same builder first yields the count query, so the total reflects the filter but not
        /// the page; Pagination is applied afterwards, for the row query only. A zero total, which
        /// a failed count also produces, skips the row query entirely.
        /// </summary>
        public PageResult<AddressbookEntry> GetEntriesFilteredByPage(int pageNumber, int rowsPerPage, bool ascending, AddressbookFilter filter)
        {
            if (!CheckTemplateValidity())
            {
                return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
            }
            var sb = new AddressbookQueryBuilder(language, dataSource, columnMapping.Values.ToArray(), ascending);
            ApplyFilter(sb, filter);

            var totalCount = QueryCount(sb);
            if (totalCount == 0)
            {
                return new PageResult<AddressbookEntry>(0, new List<AddressbookEntry>());
            }

            var entries = QueryEntries(sb.Pagination(pageNumber, rowsPerPage));
            return new PageResult<AddressbookEntry>(totalCount, entries);
        }

        /// <summary>
        /// Each non-empty filter field adds conditions through OrLike. Telephone, email and address
        /// values are each tried against every column of their kind, and General against all
        /// fifteen listed columns. The filter is dereferenced directly, so callers must pass a
        /// non-null filter.
        /// </summary>
        private void ApplyFilter(AddressbookQueryBuilder sb, AddressbookFilter filter)
        {
            if (!string.IsNullOrEmpty(filter.FirstName))
            {
                sb.OrLike("FirstName", filter.FirstName);
            }

            if (!string.IsNullOrEmpty(filter.LastName))
            {
                sb.OrLike("LastName", filter.LastName);
            }

            if (!string.IsNullOrEmpty(filter.Company))
            {
                sb.OrLike("Company", filter.Company);
            }

            if (!string.IsNullOrEmpty(filter.TelephoneNumber))
            {
                // Only the dedicated telephone field gets the wildcard form; General values are
                // used as given.
                var wildcardTel = WildcardTelephoneNumber(filter.TelephoneNumber);

                sb.OrLike("BusinessTel", wildcardTel);
                sb.OrLike("HomeTel", wildcardTel);
                sb.OrLike("OtherTel", wildcardTel);
                sb.OrLike("MobileTel", wildcardTel);
                sb.OrLike("Fax", wildcardTel);
            }

            if (!string.IsNullOrEmpty(filter.Email))
            {
                sb.OrLike("BusinessEmail", filter.Email);
                sb.OrLike("HomeEmail", filter.Email);
                sb.OrLike("OtherEmail", filter.Email);
            }

            if (!string.IsNullOrEmpty(filter.Address))
            {
                sb.OrLike("BusinessAddress", filter.Address);
                sb.OrLike("HomeAddress", filter.Address);
                sb.OrLike("OtherAddress", filter.Address);
            }

            if (!string.IsNullOrEmpty(filter.Extra))
            {
                sb.OrLike("Extra", filter.Extra);
            }

            if (!string.IsNullOrEmpty(filter.General))
            {
                sb.OrLike("FirstName", filter.General);
                sb.OrLike("LastName", filter.General);
                sb.OrLike("Company", filter.General);
                sb.OrLike("Extra", filter.General);
                sb.OrLike("BusinessTel", filter.General);
                sb.OrLike("HomeTel", filter.General);
                sb.OrLike("OtherTel", filter.General);
                sb.OrLike("MobileTel", filter.General);
                sb.OrLike("Fax", filter.General);
                sb.OrLike("BusinessEmail", filter.General);
                sb.OrLike("HomeEmail", filter.General);
                sb.OrLike("OtherEmail", filter.General);
                sb.OrLike("BusinessAddress", filter.General);
                sb.OrLike("HomeAddress", filter.General);
                sb.OrLike("OtherAddress", filter.General);
            }
        }

        /// <summary>
        /// Puts % between every character, so 123 becomes 1%2%3. In a SQL LIKE pattern that also
        /// matches stored numbers written as 1-2-3 or 1 23. A one-character input comes back
        /// unchanged.
        /// </summary>
        private string WildcardTelephoneNumber(string telephoneNumber)
        {
            return String.Join("%", telephoneNumber.ToCharArray());
        }

        /// <summary>
        /// Exceptions are caught after rows may already have been added, so a failure partway
        /// through returns the rows read so far.
        /// </summary>
        private List<AddressbookEntry> QueryEntries(AddressbookQueryBuilder queryBuilder)
        {
            lock (sync)
            {
                var results = new List<AddressbookEntry>();

                try
                {
                    var query = queryBuilder.GetSelectQuery(coreQuery);
                    if (query == null)
                    {
                        logger.WarnFormat("No existing mapping item can be found for search criteria when querying entries, return empty result");
                        return new List<AddressbookEntry>();
                    }

                    using (var reader = dbHandler.GetQueryReader(new ParametrizedQuery(query, queryBuilder.QueryParams)))
                    {
                        if (reader == null)
                        {
                            return new List<AddressbookEntry>();
                        }

                        var entryType = typeof(AddressbookEntry);
                        while (reader.Read())
                        {
                            // Each row becomes an entry tagged with this provider's name and id.
                            // Columns absent from the mapping are ignored, and null columns leave
                            // their property at its default.
                            var result = new AddressbookEntry();
                            result.ProviderName = providerName;
                            result.ProviderId = providerId;
                            foreach (int col in columnMapping.Keys)
                            {
                                if (reader.IsDBNull(col))
                                {
                                    continue;
                                }
                                // Each value is converted to string and set by reflection on the
                                // property named in the mapping.
                                entryType.GetProperty(columnMapping[col]).SetValue(result,
                                    Convert.ChangeType(reader.GetValue(col), typeof (string)), null);
                            }
                            results.Add(result);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.WarnFormat("Failed to query SQL entries: {0}", ex.Message);
                }

                return results;
            }
        }

        /// <summary>
        /// Reads the first column of the first row as the count. It returns 0 when the builder
        /// gives no query, the reader is null, there is no row, or any exception occurs.
        /// </summary>
        private int QueryCount(AddressbookQueryBuilder queryBuilder)
        {
            lock (sync)
            {
                int count = 0;

                try
                {
                    var query = queryBuilder.GetCountQuery(coreQuery);
                    if (query == null)
                    {
                        logger.WarnFormat("No existing mapping item can be found for search criteria when querying count, return 0 result");
                        return 0;
                    }

                    using (var reader = dbHandler.GetQueryReader(new ParametrizedQuery(query, queryBuilder.QueryParams)))
                    {
                        if (reader == null)
                        {
                            return 0;
                        }
                        if (reader.Read())
                        {
                            count = reader.GetInt32(0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    logger.WarnFormat("Failed to query SQL entries: {0}", ex.Message);
                }

                return count;
            }
        }

        #region Meta-Data collections

        /// <summary>
        /// Runs the raw template once and uses only its column names. The mapping is stored only
        /// after the mandatory check passes, so a template lacking a required column leaves
        /// columnMapping null, and each later read probes again.
        /// </summary>
        private bool ProbeColumnNames()
        {
            lock (sync)
            {
                try
                {
                    using (var reader = dbHandler.GetQueryReader(coreQuery))
                    {
                        if (reader == null)
                        {
                            return false;
                        }
                        var allColumns = GetColumnNames(reader);
                        var mapping = GenerateColumnMapping(allColumns);
                        if (!CheckMandatoryColumns(allColumns))
                        {
                            return false;
                        }

                        columnMapping = mapping;
                    }
                }
                catch (Exception ex)
                {
                    logger.WarnFormat("Failed to query column names: {0}", ex.Message);
                    return false;
                }
                return true;
            }
        }

        /// <summary>
        /// GetColumnNames has already lowercased the names, so each mandatory name is lowercased
        /// before the lookup. The first missing name is logged and ends the check.
        /// </summary>
        private bool CheckMandatoryColumns(List<string> columnNames)
        {
            var mandatoryColumns = new List<string> { "ID", "FirstName", "LastName" };

            foreach (var mandatoryColumn in mandatoryColumns)
            {
                if (!columnNames.Contains(mandatoryColumn.ToLowerInvariant()))
                {
                    logger.Warn("Missing " + mandatoryColumn + " column from query result");
                    return false;
                }
            }
            return true;
        }

        private static List<string> GetColumnNames(DbDataReader reader)
        {
            var columns = new List<string>();
            for (int i = 0; i < reader.FieldCount; i++)
            {
                columns.Add(reader.GetName(i).ToLowerInvariant());
            }
            return columns;
        }

        /// <summary>
        /// Keys are reader column positions and values keep the supportedColumns spelling; for
        /// example, a column named id at position 0 maps 0 to ID. Column names not in the supported
        /// list get no key.
        /// </summary>
        private Dictionary<int, string> GenerateColumnMapping(List<string> allColumns)
        {
            var mapping = new Dictionary<int, string>();
            for (int i = 0; i < allColumns.Count; i++)
            {
                var mappedName = supportedColumns.FirstOrDefault(c => c.ToLowerInvariant() == allColumns[i]);
                if (mappedName != null)
                {
                    mapping.Add(i, mappedName);
                }
            }
            return mapping;
        }

        #endregion

        /// <summary>
        /// Every public read passes through this check. It fails when there is no handler;
        /// otherwise it probes the columns lazily on the first read and again after any failed
        /// probe.
        /// </summary>
        private bool CheckTemplateValidity()
        {
            if (dbHandler == null)
            {
                return false;
            }
            if (columnMapping == null && !ProbeColumnNames())
            {
                return false;
            }
            return true;
        }

    }
}
