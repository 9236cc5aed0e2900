/*
 * Form model for the database authenticator extension. Its attributes drive the generated form:
 * the first page holds the connection settings, and the second holds the authentication and
 * user-query SQL templates. Page and Group are set only on the first property of each section, and
 * the properties that follow carry none.
 */
using System.ComponentModel.DataAnnotations;
using OzDatabasePlugin.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Database;
using EltaTor.ConfigGenerator.Attributes;

namespace OzDatabasePlugin.GUI.ViewModels
{
    /// <summary>
    /// Loads the same helper script as the other connection view models in this folder, all of
    /// which use the same connection view and connection fields.
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmAuthenticator : IConfigModel
    {
        #region Database connection

        /// <summary>
        /// Name of the database connection
        /// </summary>
        [Required, Group("Settings"), HtmlAttribute(Readonly = "readonly"), Page("Database connection"), Display(Name = "Connection name")]
        public string ID { get; set; }

        /// <summary>
        /// Hidden from the form. This is the only view model shown here that carries a
        /// DatabaseTask.
        /// </summary>
        [ScaffoldColumn(false)]
        public DatabaseTask Task { get; set; }

        /// <summary>
        /// Enabled state of the SQL authenticator
        /// </summary>
        [ScaffoldColumn(false)]
        public bool Enabled { get; set; }

        /// <summary>
        /// Data source type
        /// </summary>
        [Display(Name = "Data source"), DataType("ComboBox")]
        public DataSourceType DataSource { get; set; }

        /// <summary>
        /// This property is shown through a custom Razor view instead of a plain editor.
        /// </summary>
        [Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        /// <summary>
        /// Shown as a radio list. The alternative connection fields, Server through
        /// ConnectionString, stay scaffolded.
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
        /// This is the only required connection field here, since Server, DatabaseName, Username
        /// and Password carry no Required attribute.
        /// </summary>
        [Required, ScaffoldColumn(true), DataType("TextArea")]
        public string ConnectionString { get; set; }

        /// <summary>
        /// Display Name is left empty, so the link text comes from ShortName and the link target
        /// comes from Prompt.
        /// </summary>
        [DataType("Link"), Html(), Display(Name = "", ShortName = "How to set up database connections", Prompt = "http://docs.pbx-help.example/sql-database-connection-setup.html")]
        public string HelpLink { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the SQL template for authentication.
        /// </summary>
        [Group("SQL statement templates", "Specify the SQL templates to be used for SQL authentication."), DataType("TextArea"),
        Display(Name = "Authentication SQL template"), Page("SQL templates"), Required]
        public string AuthSQLTemplate { get; set; }

        /// <summary>
        /// Gets or sets the SQL template for finding users.
        /// </summary>
        [DataType("TextArea"), Required, Display(Name = "Users query SQL template")]
        public string UsersSQLTemplate { get; set; }

        /// <summary>
        /// Gets or sets the header of the config.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
