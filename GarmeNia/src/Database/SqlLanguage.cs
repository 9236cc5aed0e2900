/*
 * Names the SQL dialects, with Unknown for anything neither MySQL nor MSSQL.
 */
namespace GarmeNia.Database
{
    public enum SqlLanguage
    {
        MySql,
        MsSql,
        Unknown
    }
}
