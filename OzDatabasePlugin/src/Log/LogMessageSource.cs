/*
 * Binds each log code the database plugin uses to a message template and a severity through the
 * ILogEx registration calls, so later logging can pass just a code and its arguments. The single
 * static method keeps no state of its own and registers info, error, debug and warn codes in one
 * pass. A code logged before RegisterLogCodes has run has no template from this file.
 */
using GarmeNia;

namespace OzDatabasePlugin.Log
{
    class LogMessageSource
    {
        /// <summary>
        /// The severity of a code is set by the Register method it is passed to, not by its name,
        /// so moving a code to another level means changing the call here, not the code.
        /// </summary>
        public static void RegisterLogCodes()
        {
            //ILogEx - INFO
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "Database service initializing...");
            // Lifecycle templates have no placeholders, so they are logged as fixed text.
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "Database service initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoSqlStarting, "Database service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoSqlStarted, "Database service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoSqlStopping, "Database service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoSqlStopped, "Database service stopped.");

            //ILogEx - ERROR
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register Database GUI service: {0}");

            //ILogEx - DEBUG
            ILogEx.RegisterDebugCode(LogCodes.DebugAddConfiguration, "Adding {0}, {1} database connection to configuration.");
            // The {0} and {1} placeholders are filled from the arguments given at the logging
            // call, in index order, so a two-slot template like this needs two values.
            ILogEx.RegisterDebugCode(LogCodes.DebugRemoveConfiguration, "Removing {0}, {1} database connection from configuration.");

            //ILogEx - WARN
            ILogEx.RegisterWarnCode(LogCodes.WarnMultipleAuthFound, "Found multiple authentication information for username {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotRegisterExFromDb, "Cannot query registration from database: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotReplFieldinAuthenticationTemplate, "Cannot replace fields in authentication template: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotQueryUser, "Cannot query users from database: {0}.");
            // The query and error templates pair a subject in {0} with the failure detail in {1},
            // which puts both in one log line.
            ILogEx.RegisterWarnCode(LogCodes.WarnGeneralErrorAtExecuteNonquery, "General error during execute non-query {0}: {1}.");
            ILogEx.RegisterWarnCode(LogCodes.CannotExecuteCommand, "Cannot execute command {0}: {1}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotReplaceLogTemplate, "Cannot replace fields in log template: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotExecuteSqlGeneral, "General error during execute query {0}: {1}.");
            ILogEx.RegisterDebugCode(LogCodes.DebugFoundExtension, "Found extension {0} in database");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotReplaceSessionTemplate, "Cannot replace fields in session creating template: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotReplaceCallCreatingTemplate, "Cannot replace fields in call creating template: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotReplaceCallStateChangeTemplate, "Cannot replace fields in call state changing template: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotFindSessionId, "Failed to find ID of session {0}, cannot insert call state change.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotFormatUnsentQuery, "Cannot format unsent query string: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotFormatStatusUpdate, "Cannot format status update string: {0}.");


            // This template has no placeholder, so the line it produces says nothing about which
            // query string failed.
            ILogEx.RegisterErrorCode(LogCodes.WarnReplaceSmsFieldsInTemplate, "Error occurred while it replacing sms fields in queryString.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotQueryIdleMessages, "Cannot query idle SMSes from database: {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoSmsRouted, "SMS message routed to {0}.");
            // The recipient goes into {0} and the failure reason into {1}.
            ILogEx.RegisterWarnCode(LogCodes.WarnSmsRoutingfailed, "Sms routing failed, Recipient: {0}. Reason: {1}");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotUpdateSmsInDatabase, "Cannot update the status of sent SMS to database: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSendSmsFromDatabase, "Cannot send SMS from database: {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotInsertOrUpdateSms, "Cannot insert a received sms or update an envelope to database: {0}.");

            // The three database extension codes report additions, with or without activation, and
            // removals, with the database in {0}.
            ILogEx.RegisterDebugCode(LogCodes.DebugDbExtensionActivated, "Added and activated database {0}.");
            ILogEx.RegisterDebugCode(LogCodes.DebugDbExtensionDisabled, "Added database {0} (disabled).");
            ILogEx.RegisterDebugCode(LogCodes.DebugDbExtensionRemoved, "Removed a database {0}.");
            // This debug template takes no arguments, so each polling pass can log it as a plain
            // line.
            ILogEx.RegisterDebugCode(LogCodes.DebugPollingDbUnsentMessage, "Polling database for unsent messages");
        }
    }
}
