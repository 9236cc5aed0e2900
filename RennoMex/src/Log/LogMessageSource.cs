/*
 * Registers the text template for each voicemail log code, grouped by level. Info covers service
 * lifecycle and per-extension events, warnings cover file, dial plan and email problems, errors
 * cover failures, and debug covers recording and rule handling. Placeholders {0} and {1} are
 * filled in by the caller that logs the code.
 */
using GarmeNia;

namespace RennoMex.Log
{
    class LogMessageSource
    {
        /// <summary>
        /// Pairs each LogCodes value with one template at one level. The level comes only from
        /// which Register method is used, so moving a line into another group changes its severity.
        /// </summary>
        public static void RegisterLogCodes()
        {
            // Lifecycle messages take no arguments and come in pairs: initializing and
            // initialized, starting and started, stopping and stopped.
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing, "VoiceMail initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized, "VoiceMail initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "VoiceMail service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "VoiceMail test service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "VoiceMail service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "VoiceMail service stopped.");

            // {0} is filled in by the caller; for example, with 2100 the first message reads
            // "Voicemail 2100 added to PBX."
            ILogEx.RegisterInfoCode(LogCodes.InfoVoiceMailAdded, "Voicemail {0} added to PBX.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoiceMailRemoved, "Voicemail {0} removed from PBX.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoiceMailDisabled, "VoiceMail {0} disabled.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoiceMailInitialized, "VoiceMail initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoVoiceMailModified, "VoiceMail {0} configuration modified.");
            ILogEx.RegisterInfoCode(LogCodes.InfoPlayingMessage, "Playing messages for {0}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoDialPlanRuleCreated, "Dialplan rules have created.");

            // Warnings cover file name, date parsing, dial plan and email problems.
            // WarnCannotCreateAttachment puts the file location in {0}.
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotGetFileName, "Cannot get voicemail filename from path.");
            ILogEx.RegisterWarnCode(LogCodes.WarnInvalidFileFormat, "Invalid voicemail filename format.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotParsingDate, "Error parsing date in voicemail filename.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSaveFile, "Cannot save recorded voicemail, because filename or current date is missing.");
            ILogEx.RegisterWarnCode(LogCodes.WarnDialPlanCannotAddConfigStore, "Dialplan rules cannot be added to config store.");
            ILogEx.RegisterWarnCode(LogCodes.WarncannotDisableRuleForVoiceMail, "Cannot disable rule for voicemail.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotSendVoiceMailInEmail, "Cannot send voicemail message in email.");
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotCreateAttachment, "Cannot create attachment for voicemail message. The file is here {0}");
            // The 25 MB figure exists here only as message text; this method checks no sizes.
            ILogEx.RegisterWarnCode(LogCodes.WarnCannotAddAttachmentOverSized, "Cannot add attachment, the size of attachment(s) is over 25 MB");
            ILogEx.RegisterWarnCode(LogCodes.WarnWrongEmailFormatTo, "Cannot send message with wrong email format in Recipient name: {0} .");
            ILogEx.RegisterWarnCode(LogCodes.WarnWrongEmailFormatFrom, "Cannot send message with wrong email format in Sender name: {0} .");

            // Error templates carry detail text in {0}, and ErrorAddVoiceMail takes a second
            // argument in {1}.
            ILogEx.RegisterErrorCode(LogCodes.ErrorCannotInitializedVoiceMail, "Cannot initialize voicemail: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorInIOOperation, "Unexpected error occurred in IO operation. Error: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileRecording, "Unexpected error occurred while it was recording voice. Error: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorCleanUp, "Unexpected error occurred at cleanup. Error: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register VoiceMail GUI service: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileRemovingExtension, "Error occured while trying to remove VoiceMail extension: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorAddVoiceMail, "Error occured while adding VoiceMail extension: {0}, {1}");

            // Debug entries trace recording and dial plan rule handling. DebugRecordingMessage
            // takes the source in {0} and the extension in {1}.
            ILogEx.RegisterDebugCode(LogCodes.DebugRecordingMessage, "Recording message from {0} to directory of extension {1}");
            ILogEx.RegisterDebugCode(LogCodes.DebugRemoveOldRule, "Removed old rule.");
            ILogEx.RegisterDebugCode(LogCodes.DebugCannotRemoveRule, "Cannot remove rule, because cannot be found.");
            ILogEx.RegisterDebugCode(LogCodes.DebugCreateRules, "Creating dialplan rules.");
            ILogEx.RegisterDebugCode(LogCodes.DebugConditionOrRuleNotExistsCannotEnableOrDisable, "Rule or condition is not exist, so not disabled.");
        }
    }
}
