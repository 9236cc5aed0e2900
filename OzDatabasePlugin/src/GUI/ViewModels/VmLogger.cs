/*
 * Form model for the database logger extension. It has the shared connection settings on a
 * "Database connection" page, followed by one required log template on a "SQL templates" page.
 * Unlike the call reporter, it implements IConfigModel.
 */
using System.ComponentModel.DataAnnotations;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Database;
using EltaTor.ConfigGenerator.Attributes;

namespace OzDatabasePlugin.GUI.ViewModels
{
    /// <summary>
    /// Loads the same connection helper script as the other view models in this folder.
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmLogger : IConfigModel
    {
        #region Database connection

        /// <summary>
        /// Name of the database connection
        /// </summary>
        [Required, Group("Settings"), HtmlAttribute(Readonly = "readonly"), Page("Database connection"), Display(Name = "Connection name")]
        public string ID { get; set; }

        /// <summary>
        /// Enabled state of the SQL logger
        /// </summary>
        [ScaffoldColumn(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Data source type
        /// </summary>
        [Display(Name = "Data source"), DataType("ComboBox")]
        public DataSourceType DataSource { get; set; }

        /// <summary>
        /// This property has no ConfigIgnoreField, unlike the call and message reporter versions,
        /// and it is shown through the custom connection view.
        /// </summary>
        [Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        /// <summary>
        /// Shown as a radio list, with the separate fields and the connection string left
        /// scaffolded.
        /// </summary>
        [DataType("RadioList"), ScaffoldColumn(true)]
        public ConnectionConfigMode ConfigMode { get; set; }

        [ScaffoldColumn(true)]
        public string Server { get; set; }

        [ScaffoldColumn(true)]
        public string DatabaseName { get; set; }

        [ScaffoldColumn(true)]
        public string Username { get; set; }

        [ScaffoldColumn(true)]
        public string Password { get; set; }

        /// <summary>
        /// ConnectionString is the only connection field marked Required.
        /// </summary>
        [Required, ScaffoldColumn(true), DataType("TextArea")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Display Name is empty, so ShortName gives the link text and Prompt gives the target.
        /// </summary>
        [DataType("Link"), Html(), Display(Name = "", ShortName = "How to set up database connections", Prompt = "http://docs.pbx-help.example/sql-database-connection-setup.html")]
        public string HelpLink { get; set; }

        #endregion

        /// <summary>
        /// SQL template for database log
        /// </summary>
        [Required, Group("SQL statement templates", "Specify the SQL templates to be used for SQL logger."), DataType("TextArea"), Page("SQL templates"), Display(Name = "Log SQL template")]
        public string LogSQLTemplate { get; set; }

        /// <summary>
        /// Gets or sets the header of the config.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
