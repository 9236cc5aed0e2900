/*
 * Serializable choice between simple and advanced connection setup, plus a view-model contract
 * that adds a data source type and connection string to the extension config.
 */
using System.Runtime.Serialization;
using VeltaBex.Config;
using GarmeNia.Database;

namespace OzDatabasePlugin.GUI.ViewModels
{
    [DataContract]
    public enum ConnectionConfigMode
    {
        [EnumMember]    Simple,
        [EnumMember]    Advanced
    }

    interface IVmDatabaseConfig : IBaseExtensionConfig, VeltaBex.GUI.ConfigGenerator.IConfigModel
    {
        DataSourceType DataSource { get; set; }
        string ConnectionString { get; set; }
    }
}
