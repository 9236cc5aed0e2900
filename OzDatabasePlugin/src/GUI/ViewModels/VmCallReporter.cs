/*
 * Form model for the call reporter extension. It has the same connection fields as the other view
 * models, followed by one required insert template on a "SQL templates" page. It implements
 * IVmDatabaseConfig rather than IConfigModel, and its template description lists the parameters
 * that can be used in that statement.
 */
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
    /// ViewModel for Call reporter extension
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmCallReporter : IVmDatabaseConfig
    {
        #region Database connection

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
        /// ConnectionView has ConfigIgnoreField here, which the authenticator and logger versions
        /// lack. Its content comes from the custom Razor view.
        /// </summary>
        [ConfigIgnoreField, Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        /// <summary>
        /// Shown as a radio list that sets how the connection is configured. Both the separate
        /// fields and the connection string stay scaffolded.
        /// </summary>
        [ScaffoldColumn(true), DataType("RadioList")]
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
        /// ConnectionString is required, while Server, DatabaseName, Username and Password are not.
        /// </summary>
        [Required, ScaffoldColumn(true), DataType("TextArea")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Display Name is empty, so ShortName supplies the link text and Prompt supplies the
        /// target.
        /// </summary>
        [Html, DataType("Link"), Display(Name = "", ShortName = "How to set up database connections", Prompt = "http://docs.pbx-help.example/sql-database-connection-setup.html")]
        public string HelpLink { get; set; }

        #endregion

        /// <summary>
        /// SQL template for database insert
        /// </summary>
        [Required, DataType("TextArea"), Group("SQL statement templates"), Page("SQL templates"),
        Display(Name="SQL template", Description="This statement inserts the call event to the database when the call ended. " +
            "Available parameters: starttime, source, callerid, dialed, destination, duration, callstate, recordurl, callerdialed, callercallid, calleecallid")]
        public string SQLTemplate { get; set; }

        /// <summary>
        /// Enabled state of the SQL call reporter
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
