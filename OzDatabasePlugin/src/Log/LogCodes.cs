/*
 * Numeric event codes passed with log messages, for example through ILogEx.LogWithCode in
 * DbSmsApi. Most names begin with the intended severity (Debug, Info, Warn, Error). The blank
 * lines only group the codes; numbering continues across them.
 */
namespace OzDatabasePlugin.Log
{
    enum LogCodes
    {
        /// <summary>
        /// Values run consecutively from 15000 to 15034 with no gaps or repeats, so the next free
        /// code is 15035.
        /// </summary>
        DebugFoundExtension = 15000,
        WarnMultipleAuthFound = 15001,
        WarnCannotRegisterExFromDb = 15002,
        WarnCannotReplFieldinAuthenticationTemplate = 15003,
        WarnCannotQueryUser = 15004,
        InfoSqlStarting = 15005,
        InfoSqlStarted = 15006,
        InfoSqlStopping = 15007,

        InfoSqlStopped = 15008,
        WarnGeneralErrorAtExecuteNonquery = 15009,
        CannotExecuteCommand = 15010,
        WarnCannotReplaceLogTemplate = 15011,
        WarnCannotExecuteSqlGeneral = 15012,
        WarnCannotReplaceSessionTemplate = 15013,
        WarnCannotReplaceCallCreatingTemplate = 15014,
        WarnCannotReplaceCallStateChangeTemplate = 15015,
        WarnCannotFindSessionId = 15016,
        WarnCannotFormatUnsentQuery = 15017,
        WarnCannotFormatStatusUpdate = 15018,
        WarnReplaceSmsFieldsInTemplate = 15019,
        WarnCannotQueryIdleMessages = 15020,

        InfoSmsRouted = 15021,
        WarnSmsRoutingfailed = 15022,
        WarnCannotUpdateSmsInDatabase = 15023,
        WarnCannotSendSmsFromDatabase = 15024,
        WarnCannotInsertOrUpdateSms = 15025,
        DebugDbExtensionActivated = 15026,
        DebugDbExtensionDisabled = 15027,
        DebugDbExtensionRemoved = 15028,
        DebugPollingDbUnsentMessage = 15029,

        InfoServiceIntializing = 15030,
        InfoServiceIntialized = 15031,
        ErrorAtGUISericeRegistration = 15032,
        DebugAddConfiguration = 15033,
        DebugRemoveConfiguration = 15034
    }
}
