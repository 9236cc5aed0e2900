/*
 * Holds the menu identifier string for the SQL API menu.
 */
using GarmeNia.ServiceLocator;
using EltaTor;

namespace OzDatabasePlugin.GUI
{
    public class DatabaseMenuID
    {
        public const string SQLAPI = "{5F2486D6-E48D-417D-B3C0-BD3D12DE4120}";
    }
}
