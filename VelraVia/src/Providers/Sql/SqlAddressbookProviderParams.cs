/*
 * Holds the settings needed to reach the SQL address book: connection details and the query
 * template. FromProviderConfig scans the provider's key-value parameters for the data source,
 * connection string and query template. It returns null unless all three are present and the data
 * source value parses as a DataSourceType.
 */
using System;
using VelraVia.Config.Providers;
using GarmeNia.Database;
using GarmeNia.ServiceLocator;

namespace VelraVia.Providers.Sql
{
    class SqlAddressbookProviderParams
    {

        /// <summary>
        /// Keys are compared exactly, so configuration must use these lowercase spellings.
        /// </summary>
        public const string ConnectionParamDataSource = "datasource";
        public const string ConnectionParamConnectionString = "connectionstring";
        public const string ConnectionParamQueryTemplate = "querytemplate";

        public DbConnectionInfo ConnectionInfo { get; private set; }

        public string QueryTemplate { get; private set; }

        public SqlLanguage SqlLanguage { get; private set; }

        public SqlAddressbookProviderParams(DbConnectionInfo connectionInfo, string queryTemplate)
        {
            ConnectionInfo = connectionInfo;
            QueryTemplate = queryTemplate;
        }

        public static SqlAddressbookProviderParams FromProviderConfig(ProviderConfig config)
        {
            var dataSource = default(DataSourceType);
            bool dataSourceFound = false;
            string connectionString = null;
            string queryTemplate = null;

            foreach (var param in config.Parameters)
            {
                // When a key repeats, the later value overwrites the earlier one.
                if (param.Key == ConnectionParamDataSource)
                {
                    // Parsing ignores case. An unparsable value returns null at once, even if
                    // other parameters are valid.
                    if (!Enum.TryParse(param.Value, true, out dataSource))
                    {
                        return null;
                    }
                    dataSourceFound = true;
                }
                else if (param.Key == ConnectionParamConnectionString)
                {
                    connectionString = param.Value;
                }
                else if (param.Key == ConnectionParamQueryTemplate)
                {
                    queryTemplate = param.Value;
                }
            }
            // Only missing keys fail here; an empty connection string or template still passes.
            if (!dataSourceFound || connectionString==null || queryTemplate==null)
            {
                return null;
            }

            return new SqlAddressbookProviderParams(new DbConnectionInfo(dataSource, connectionString), queryTemplate);
        }

    }
}
