using System.ComponentModel.DataAnnotations;
using OzDatabasePlugin.Config;
using VeltaBex.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Database;
using GarmeNia.Settings.Attributes;
using EltaTor.ConfigGenerator.Attributes;

namespace OzDatabasePlugin.GUI.ViewModels
{
    /// <summary>
    /// ViewModel for Message reporter extension
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmMessageReporter : IVmDatabaseConfig
    {
        /// <summary>
        /// Name of the database connection
        /// </summary>
        [Required, Group("Settings"), Html(Readonly = "readonly"), Page("Database connection"), Display(Name = "Connection name")]
        public string ID { get; set; }


        /// <summary>
        /// Data source type
        /// </summary>
        [Display(Name = "Data source"), DataType("ComboBox")]
        public DataSourceType DataSource { get; set; }


        /// <summary>
        /// ConfigIgnoreField keeps this view-only holder of the custom connection editor out of the
        /// stored settings.
        /// </summary>
        [ConfigIgnoreField, Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        /// <summary>
        /// ConfigMode chooses between entering Server, DatabaseName, Username and Password
        /// separately or typing a full ConnectionString; the helper script included on the class
        /// drives the custom view.
        /// </summary>
        [ScaffoldColumn(true), DataType("RadioList")]
        public ConnectionConfigMode ConfigMode { get; set; }

        /// <summary>
        /// Server and DatabaseName carry no Required here, so they may be left empty when the
        /// connection string is typed directly.
        /// </summary>
        [ScaffoldColumn(true)]
        public string Server { get; set; }

        [ScaffoldColumn(true)]
        public string DatabaseName { get; set; }

        [ScaffoldColumn(true)]
        public string Username { get; set; }

        [ScaffoldColumn(true)]
        public string Password { get; set; }

        /// <summary>
        /// ConnectionString is Required in every config mode, so it must be filled even when the
        /// separate fields are used.
        /// </summary>
        [Required, ScaffoldColumn(true), DataType("TextArea")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// HelpLink holds no data: the Link data type renders Prompt as the target and ShortName as
        /// the link text, with an empty label.
        /// </summary>
        [DataType("Link"), Html(), Display(Name = "", ShortName = "How to set up database connections", Prompt = "http://docs.pbx-help.example/sql-database-connection-setup.html")]
        public string HelpLink { get; set; }


        /// <summary>
        /// SQL template for database insert operation
        /// </summary>
        [Required, DataType("TextArea"), Group("SQL statement templates"), Page("SQL templates"), Display(Name="SQL insert template")]
        public string SQLMessageInsertTemplate { get; set; }

        /// <summary>
        /// SQL template for database update operation
        /// </summary>
        [Required, DataType("TextArea"), Display(Name = "SQL update template")]
        public string SQLMessageUpdateTemplate { get; set; }

        /// <summary>
        /// Enabled state of the SQL message reporter extension
        /// </summary>
        [ScaffoldColumn(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets the header of the config.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
