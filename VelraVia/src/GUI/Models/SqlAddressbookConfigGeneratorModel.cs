using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Database;
using EltaTor.ConfigGenerator.Attributes;

namespace VelraVia.GUI.Models
{
    /// <summary>
    /// Form model of a database addressbook provider; the controller moves the connection values
    /// to and from the provider's parameters.
    /// </summary>
    class SqlAddressbookConfigGeneratorModel : IConfigModel
    {
        public SqlAddressbookConfigGeneratorModel()
        {
            DataSource = DataSourceType.MySQL;
            QueryTemplate = "SELECT * FROM addressbook";
        }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }

        [ScaffoldColumn(true)]
        public string ID { get; set; }

        [Required]
        [Display(Name = "Provider name")]
        [Group("Database addressbook provider")]
        public string Name { get; set; }

        [Display(Name = "Database type")]
        public DataSourceType DataSource { get; set; }

        [Required]
        [Display(Name = "Connection string")]
        public string ConnectionString { get; set; }

        [Required]
        [DataType(DataType.MultilineText)]
        [Display(Name = "Query", Description = "The query that returns the contacts.")]
        public string QueryTemplate { get; set; }
    }
}
