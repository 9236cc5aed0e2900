/*
 * Numbers the e-mail provider's log events in error, warning, info and debug groups.
 * LogMessageSource binds each value to its message text.
 */
namespace TalnoTro.Log
{
    enum LogCodes
    {
        /// <summary>
        /// Values run consecutively from 24000 to 24033 with no gaps.
        /// </summary>
        ErrorCannotRegisterGuiService = 24000,
        ErrorCannotAddExtension = 24001,
        ErrorInvalidCannotRemoveExtension = 24002,
        ErrorExtensionModify = 24003,

        WarnEmailAddedToReSenderCollection = 24004,
        WarnEmailRemovedFromReSenderCollection = 24005,
        WarnWrongEmailFormatTo = 24006,
        WarnWrongEmailFormatFrom = 24007,
        WarnCannotDeleteAttachmentFile = 24008,
        WarnCannotCreateAttachment = 24009,
        WarnCannotSendNullMessage = 24010,
        WarnSMTPServerUnavailable = 24011,
        WarnEmailMessageDisposed = 24012,

        /// <summary>
        /// Info and Debug entries are mixed from here on. The Register call in LogMessageSource
        /// sets each entry's level, not the name prefix.
        /// </summary>
        InfoServiceIntializing = 24013,
        InfoServiceIntialized = 24014,
        InfoServiceStarting = 24015,
        InfoServiceStarted = 24016,
        InfoServiceStopping = 24017,
        InfoServiceStopped = 24018,
        InfoSMTPServerTestSuccess = 24019,
        DebugEmailSuccessfullySended = 24020,
        DebugSMTPServerTestFail = 24021,
        DebugLineRuleAdded = 24022,
        DebugLineRuleAlreadyExist = 24023,
        DebugLineRuleDeleted = 24024,
        DebugLineRuleCannotDelete = 24025,
        InfoSubmissionRequestAccepted = 24026,
        InfoSendingMessage = 24027,
        InfoRemovedFromResendStore = 24028,
        WarnCannotSendMessageWithNullSender_Changed = 24029,
        WarnSMTPTestError = 24030,
        WarnSMTPServerError = 24031,

        DebugExceptionInDispose = 24032,
        DebugMultipleMessagesWithSameID = 24033,
    }
}
