using System.ComponentModel.DataAnnotations;
using OzDatabasePlugin.Config;
using VeltaBex.Config;
using VeltaBex.GUI.ConfigGenerator;
using GarmeNia.Database;
using EltaTor.ConfigGenerator.Attributes;

namespace OzDatabasePlugin.GUI.ViewModels
{
    /// <summary>
    /// Settings form for database-driven call scripts, split across connection, outgoing call and
    /// incoming call pages.
    /// </summary>
    [Html(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmGartator : IVmDatabaseConfig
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
        /// Unlike the reporter forms, this holder has no ConfigIgnoreField attribute.
        /// </summary>
        [Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        [ScaffoldColumn(true), DataType("RadioList")]
        public ConnectionConfigMode ConfigMode { get; set; }

        /// <summary>
        /// Server and DatabaseName are Required here, unlike the other add-on forms, so both must
        /// be filled even alongside a typed connection string.
        /// </summary>
        [ScaffoldColumn(true), Required]
        public string Server { get; set; }

        [ScaffoldColumn(true), Required]
        public string DatabaseName { get; set; }

        [ScaffoldColumn(true)]
        public string Username { get; set; }

        /// <summary>
        /// Only this form marks the password with the Password data type; the others render it with
        /// the default editor.
        /// </summary>
        [ScaffoldColumn(true), DataType(DataType.Password)]
        public string Password { get; set; }

        [Required, ScaffoldColumn(true), DataType("TextArea")]
        public string ConnectionString { get; set; }

        [DataType("Link"), Html(), Display(Name = "", ShortName = "How to set up database connections", Prompt = "http://docs.pbx-help.example/sql-database-connection-setup.html")]
        public string HelpLink { get; set; }

        /// <summary>
        /// Enabled state of the GartaTor database extension
        /// </summary>
        [ScaffoldColumn(false)]
        public bool Enabled { get; set; }

        #endregion

        #region Polling

        /// <summary>
        /// Get or sets the interval of polling.
        /// </summary>
        [Display(Name = "Check ozmlout table every", Description = "seconds"),
        Page("Outgoing calls"), Group("Polling parameters")]
        public int PollingInterval { get; set; }

        /// <summary>
        /// Gets or sets the maximum count of simultaneous calls.
        /// </summary>
        [Range(1, 100000), Display(Name = "Max simultaneous calls", Description = "Max simultaneous calls to run at the same time.")]
        public int MaxSimultaneousCalls { get; set; }

        #endregion

        #region Outgoing calls

        /// <summary>
        /// SQL template for call query (pending calls)
        /// </summary>
        [Required, Group("SQL statement templates", "Specify the SQL templates to be used for outgoing calls."), DataType("TextArea"),
        Display(Name="Query template for outgoing call requests", Description="This query has to return the ID of the call request, number to dial, and the script ID to execute in this order. Optional fields can also be used here, but they need to be aliased with these field names: callerid, callerdisplayname, ringtime")]
        public string OutgoingCallQuery { get; set; }

        /// <summary>
        /// Gets or sets the oz scripts templates.
        /// </summary>
        /// <value>
        /// The oz scripts templates.
        /// </value>
        [DataType("TextArea"), Required, Display(Name = "Query template GartaTor scripts", Description = "GartaTor scripts will be queried with this query when outgoing call is connected.")]
        public string OutgoingCallScriptQuery { get; set; }


        /// <summary>
        /// Update status SQL template for outbound calls
        /// </summary>
        [Required, DataType("TextArea"), Display(Name = "Update template for outgoing calls status", Description = "This query will update the outgoing call status when call is finished.")]
        public string OutgoingCallUpdateQuery { get; set; }

        #endregion

        #region Incoming calls

        /// <summary>
        /// Gets or sets the GartaTor scripts templates.
        /// </summary>
        /// <value>
        /// The GartaTor scripts templates.
        /// </value>
        [Page("Incoming calls"), Group("SQL statement templates", "Specify the SQL templates to be used for incoming calls."), DataType("TextArea"), Required, Display(Name = "Query GartaTor on incoming calls", Description = "The first line of the result will be used to serve the call. You can customize this query with conditions related to your call, for example you may use: \"SELECT scriptid,gartator FROM ozmlscripts WHERE source='$source' and callerId='$callerid' and dialednumber='$dialednumber'\". Please note, that if you modify the query, your database table layout might also need extra columns.")]
        public string IncomingCallScriptQuery { get; set; }

        /// <summary>
        /// Update status SQL template for inbound calls
        /// </summary>
        [Required, DataType("TextArea"), Display(Name = "Update template for incoming calls status", Description = "This query will update the status of the call when incoming calls has finished.")]
        public string IncomingCallUpdateQuery { get; set; }

        #endregion

        /// <summary>
        /// Gets or sets the header of the config.
        /// </summary>
        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
    }
}
