/*
 * Holds the settings for one database connection that sends and receives SMS through SQL
 * statements, as a plain property bag implementing IVmDatabaseConfig. It has no logic of its own.
 * The data-annotation and page/group attributes on each property describe how the value is
 * labelled, laid out and validated. The alias for DataTypeAttribute makes every [DataType] here
 * resolve to the System.ComponentModel.DataAnnotations attribute, whatever the other imported
 * namespaces declare.
 */
using OzDatabasePlugin.Config;
using GarmeNia.Config;
using GarmeNia.Database;
using EltaTor.ConfigGenerator.Attributes;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using VeltaBex.GUI.ConfigGenerator;
using DataTypeAttribute = System.ComponentModel.DataAnnotations.DataTypeAttribute;

namespace OzDatabasePlugin.GUI.ViewModels
{
    /// <summary>
    /// The two script paths are joined into one semicolon-separated string, so any script added
    /// here needs its own leading semicolon.
    /// </summary>
    [HtmlAttribute(IncludeJavascript = "/DllResources/OzDatabasePlugin/GUI/Scripts/sqlSmsApiHelper.js" 
        + ";/DllResources/OzDatabasePlugin/GUI/Scripts/dbConnectionViewHelper.js")]
    class VmSqlSms : IVmDatabaseConfig
    {
        /// <summary>
        /// Leaves every property at its default: strings and the list null, ints 0, bools false,
        /// enums their zero value.
        /// </summary>
        public VmSqlSms()
        {
        }

        /// <summary>
        /// Declared const because attribute arguments such as Html(Style = ...) must be
        /// compile-time constants.
        /// </summary>
        public const string TextAreaStyle = "min-height: 30px; min-width: 400px;";

        #region Connection settings
        /// <summary>
        /// The name of the database connection 
        /// </summary>
        [Required]
        [Page("Database connection")]
        [EltaTor.ConfigGenerator.Attributes.Group("Settings")]
        [Html(Readonly = "readonly")]
        [Display(Name = "Connection name")]
        public string ID { get; set; }

        /// <summary>
        /// Specify the data source the connection should be created for.
        /// </summary>
        [Display(Name = "Data source")]
        [DataType("ComboBox")]
        public DataSourceType DataSource { get; set; }

        /// <summary>
        /// The view to use to show the connection string
        /// </summary>
        [Html(CustomView = "~/GUI/Views/DbConnectionView.cshtml")]
        public string ConnectionView { get; set; }

        /// <summary>
        /// DataType is given a custom string rather than a DataType enum value, so the name is kept
        /// as the custom data type.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataType("RadioList")]
        public ConnectionConfigMode ConfigMode { get; set; }

        #region Configuration manually
        /// <summary>
        /// Server, DatabaseName, Username and Password sit apart from ConnectionString, and nothing
        /// in this class keeps them in step.
        /// </summary>
        [ScaffoldColumn(true)]
        public string Server { get; set; }

        [ScaffoldColumn(true)]
        public string DatabaseName { get; set; }

        [ScaffoldColumn(true)]
        public string Username { get; set; }

        [ScaffoldColumn(true)]
        public string Password { get; set; }
        #endregion Configuration manually

        /// <summary>
        /// Required applies whatever ConfigMode is chosen, since no attribute here makes it depend
        /// on that mode.
        /// </summary>
        [ScaffoldColumn(true)]
        [DataType("TextArea")]
        [Required]
        public string ConnectionString { get; set; }

        /// <summary>
        /// The link target travels in Prompt and its text in ShortName, while Name is left empty.
        /// </summary>
        [DataType("Link")]
        [Display(Name = "", ShortName = "How to set up database connections",
            Prompt = "http://www.voip-help.example/how-to-control-the-pbx-using-sql-api.html")]
        [Html]
        public string HelpLink { get; set; }

        [EltaTor.ConfigGenerator.Attributes.Group("Date format", "Specify the date format used to create the date value for the SQL statements.")]
        public string DateTimeFormat { get; set; }
        #endregion Connection settings
       
        #region Outward
        [EltaTor.ConfigGenerator.Attributes.Group("Statements for outgoing messages")]
        [Page("SQL for sending")]
        [Display(Name = "Use this database connection for sending outgoing messages.")]
        public bool UseForSending { get; set; }

        /// <summary>
        /// The unit is seconds, per its Description. No Range attribute is set, so 0 or negative
        /// values are not rejected by annotations here.
        /// </summary>
        [Display(Name = "Check the ozekimessageout table for outgoing messages every", Description = "(sec)")]
        public int PollingInterval { get; set; }
        
        /// <summary>
        /// Also has no Range attribute and defaults to 0.
        /// </summary>
        [Display(Name = "Maximum number of messages to send with one poll")]
        public int MaxMessageSendingPerPoll { get; set; }

        /// <summary>
        /// Opens the SQL templates group. This and the five following outgoing statements are each
        /// Required and shown as styled text areas.
        /// </summary>
        [Display(Name = "Polling", Description = "SQL SELECT statement used for polling messages.")]
        [EltaTor.ConfigGenerator.Attributes.Group("SQL templates", "Specify the SQL templates to be used for sending SMS messages.")]
        [Required]
        [DataType("TextArea")]
        [Html(Style = TextAreaStyle)]
        public string OutSmsSqlPolling { get; set; }

        /// <summary>
        /// Together with the statements below, these cover a message's steps: sending after a
        /// successful poll, then sent or not sent, then delivered or undelivered.
        /// </summary>
        [Required]
        [Display(Name = "Sending", Description = "SQL UPDATE statement used if the polling was successful.")]
        [DataType("TextArea")]
        [Html(Style = TextAreaStyle)]
        public string OutSmsSqlSending { get; set; }

        [Required]
        [Html(Style = TextAreaStyle)]
        [Display(Name = "Sent", Description = "SQL UPDATE used if the message has been accepted by the service provider.")]
        [DataType("TextArea")]
        public string OutSmsSqlSent { get; set; }

        [Display(Name = "Notsent", Description = "SQL UPDATE statement used if the message has not been sent.")]
        [Required]
        [Html(Style = TextAreaStyle)]
        [DataType("TextArea")]
        public string OutSmsSqlNotSent { get; set; }

        [Required]
        [Html(Style = TextAreaStyle)]
        [Display(Name = "Delivered", Description = "SQL UPDATE used if the message has been delivered to the recipient phone")]
        [DataType("TextArea")]
        public string OutSmsSqlDelivered { get; set; }

        [Required]
        [Html(Style = TextAreaStyle)]
        [Display(Name = "Undelivered", Description = "SQL UPDATE used if the message hasn't been delivered to the recipient phone")]
        [DataType("TextArea")]
        public string OutSmsSqlUnDelivered { get; set; }
        #endregion Outward
        
        #region Inward
        /// <summary>
        /// Unlike the outgoing statements, this text area gets no TextAreaStyle.
        /// </summary>
        [EltaTor.ConfigGenerator.Attributes.Group("Statement for incoming messages")]
        [Page("SQL for receiving")]
        [DataType("TextArea")]
        [Display(Name = "SQL insert", Description = "SQL INSERT statement used for inserting incoming messages into the database.")]
        [Required]
        public string InSmsSqlInsertQuery { get; set; }

        /// <summary>
        /// ScaffoldColumn(false) keeps this flag out of scaffolded views, unlike UseForSending.
        /// </summary>
        [ScaffoldColumn(false)]
        public bool UseForReceiving { get; set; }

        /// <summary>
        /// Null until assigned, since the constructor does not create the list.
        /// </summary>
        [Html(CustomView = "~/GUI/Views/ViewSqlSmsCharacterReplacing.cshtml")]
        public List<string> CharReplaceRules { get; set; }
        #endregion Inward

        #region Base properties
        /// <summary>
        /// Hidden from scaffolding like UseForReceiving, and false by default.
        /// </summary>
        [ScaffoldColumn(false)]
        public bool Enabled { get; set; }

        [ScaffoldColumn(true)]
        public ConfigHeader Header { get; set; }
        #endregion Base properties
    }
}
