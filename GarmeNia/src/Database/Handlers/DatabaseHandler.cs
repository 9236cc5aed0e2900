using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using log4net;

namespace GarmeNia.Database.Handlers
{
    [Export(typeof(IDatabaseHandlerFactory))]
    public class DatabaseHandlerFactory : IDatabaseHandlerFactory
    {
        public IDatabaseHandler CreateDatabaseHandler(DbConnectionInfo connectionInfo, ILog logger, string backupFilePath = null, string errorSqlFilePath = null)
        {
            return new DatabaseHandler(connectionInfo, logger, backupFilePath, errorSqlFilePath);
        }
    }

    /// <summary>
    /// One connection through the ADO.NET provider of the data source type. Queued statements run
    /// on ExecutePendingNonQueries; a statement that cannot run because the database is not
    /// reachable is appended to the backup file, one that fails to the error file.
    /// </summary>
    public class DatabaseHandler : IDatabaseHandler
    {
        private static readonly Dictionary<DataSourceType, string> providers = new Dictionary<DataSourceType, string>
        {
            { DataSourceType.MSSQL, "System.Data.SqlClient" },
            { DataSourceType.MySQL, "MySql.Data.MySqlClient" },
            { DataSourceType.Odbc, "System.Data.Odbc" },
            { DataSourceType.OleDb, "System.Data.OleDb" },
        };

        private readonly DbConnectionInfo connectionInfo;
        private readonly ILog logger;
        private readonly string backupFilePath;
        private readonly string errorSqlFilePath;
        private readonly ConcurrentQueue<ParametrizedQuery> pending = new ConcurrentQueue<ParametrizedQuery>();
        private readonly object sync = new object();
        private DbConnection connection;
        private bool active;

        public DatabaseHandler(DbConnectionInfo connectionInfo, ILog logger, string backupFilePath, string errorSqlFilePath)
        {
            this.connectionInfo = connectionInfo;
            this.logger = logger;
            this.backupFilePath = backupFilePath;
            this.errorSqlFilePath = errorSqlFilePath;
        }

        public bool Connected
        {
            get { return connection != null && connection.State == ConnectionState.Open; }
        }

        public void Activate()
        {
            lock (sync)
            {
                active = true;
                Connect();
            }
        }

        public void Deactivate()
        {
            lock (sync)
            {
                active = false;
                if (connection != null)
                    connection.Dispose();
                connection = null;
            }
        }

        private bool Connect()
        {
            if (Connected)
                return true;
            try
            {
                if (connection != null)
                    connection.Dispose();
                connection = DbProviderFactories.GetFactory(providers[connectionInfo.DataSource]).CreateConnection();
                connection.ConnectionString = connectionInfo.ConnectionString;
                connection.Open();
                return true;
            }
            catch (Exception ex)
            {
                logger.Error("Cannot connect to the database: " + ex.Message);
                return false;
            }
        }

        private DbCommand CreateCommand(ParametrizedQuery query)
        {
            var command = connection.CreateCommand();
            command.CommandText = query.QueryTemplate;
            foreach (var queryParam in query.QueryParams)
            {
                // Named (@Name) for MSSQL and MySQL; ODBC and OLE DB take them in order for '?'.
                var parameter = command.CreateParameter();
                parameter.ParameterName = "@" + queryParam.Name;
                parameter.Value = queryParam.Value ?? DBNull.Value;
                command.Parameters.Add(parameter);
            }
            return command;
        }

        public void AddNonQuery(ParametrizedQuery query)
        {
            if (active)
                pending.Enqueue(query);
        }

        public void AddNonQuery(string sqlQuery)
        {
            AddNonQuery(new ParametrizedQuery(sqlQuery, null));
        }

        public void ExecutePendingNonQueries()
        {
            lock (sync)
            {
                ParametrizedQuery query;
                while (pending.TryDequeue(out query))
                {
                    if (!Connect())
                    {
                        WriteSql(backupFilePath, query);
                        continue;
                    }
                    try
                    {
                        using (var command = CreateCommand(query))
                        {
                            command.ExecuteNonQuery();
                        }
                    }
                    catch (Exception ex)
                    {
                        logger.Error("SQL statement failed: " + ex.Message);
                        WriteSql(errorSqlFilePath, query);
                    }
                }
            }
        }

        public DbDataReader GetQueryReader(ParametrizedQuery query)
        {
            lock (sync)
            {
                if (!Connect())
                    throw new InvalidOperationException("Not connected to the database.");
                using (var command = CreateCommand(query))
                {
                    return command.ExecuteReader();
                }
            }
        }

        public DbDataReader GetQueryReader(string sqlQuery)
        {
            return GetQueryReader(new ParametrizedQuery(sqlQuery, null));
        }

        private static void WriteSql(string path, ParametrizedQuery query)
        {
            if (path == null)
                return;
            var values = string.Join(", ", query.QueryParams.Select(p => p.Name + " = " + p.Value));
            File.AppendAllText(path, query.QueryTemplate + (values.Length > 0 ? " -- " + values : string.Empty) + Environment.NewLine);
        }

        public void Dispose()
        {
            Deactivate();
        }
    }
}
