/*
 * Builds a database handler from connection info and a log, with optional backup and error-SQL
 * file paths.
 */
using log4net;
using System.ComponentModel.Composition;

namespace GarmeNia.Database.Handlers
{
    public interface IDatabaseHandlerFactory{
        IDatabaseHandler CreateDatabaseHandler(DbConnectionInfo connectionInfo, ILog logger, string backupFilePath = null, string errorSqlFilePath = null);
    }

}
