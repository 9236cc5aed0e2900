using GarmeNia.Settings;

namespace OzDatabasePlugin.Config
{
    /// <summary>
    /// The database links of the SQL API ("DatabaseSettings"), kept by DatabaseConfigStore.
    /// </summary>
    interface IDatabaseConfigStore : IBaseCollectionConfigStore<DatabaseConfig>
    {
    }
}
