namespace RennoMex.Log
{
    /// <summary>
    /// Log codes in the 18000 range. The text after each logmessage line is the format string, with
    /// {0} and {1} filled from the LogWithCode arguments.
    /// </summary>
    internal enum LogCodes
    { 
        //Warning
        /// WarnCannotGetFileName
        /// logmessage: Cannot get filename {0}
        WarnCannotGetFileName          = 18000,

        /// WarnInvalidFileFormat
        /// logmessage: Invalid file format {0}
        WarnInvalidFileFormat          = 18001,

        /// WarnCannotParsingDate
        /// logmessage: Cannot parsing date part in {0}
        WarnCannotParsingDate          = 18002,

        //Info
        /// InfoServiceStarting
        /// logmessage: Service is starting
        InfoServiceStarting            = 18003,

        /// InfoServiceStarted
        /// logmessage: Service started
        InfoServiceStarted             = 18004,

        /// InfoServiceStopping
        /// logmessage: Service is stoping
        InfoServiceStopping            = 18005,

        /// InfoServiceStopped
        /// logmessage: Service stopped
        InfoServiceStopped             = 18006,

        /// InfoVoiceMailAdded
        /// logmessage: Voicemail '{0}' is added to PBX
        InfoVoiceMailAdded             = 18007,

        /// InfoVoiceMailRemoved
        /// logmessage: Voicemail '{0}' is removed from PBX
        InfoVoiceMailRemoved           = 18008,

        /// InfoVoiceMailDisabled
        /// logmessage: Voicemail '{0}' is disabled, not added to pbx
        InfoVoiceMailDisabled          = 18009,

        /// InfoVoiceMailInitialized
        /// logmessage: VoicemailExtension is initialized
        InfoVoiceMailInitialized       = 18010,

        //Error
        /// ErrorCannotInitializedVoiceMail
        /// logmessage: Voicemail cannot initialized {0}
        ErrorCannotInitializedVoiceMail = 18011,

        /// ErrorInIOOperation
        /// logmessage: IO error: {0}
        ErrorInIOOperation             = 18012,

        /// InfoPlayingMessage
        /// logmessage: Playing message {0}
        InfoPlayingMessage             = 18013,

        /// ErrorWhileRecording
        /// logmessage: Error while recording {0}
        ErrorWhileRecording            = 18014,

        /// ErrorCleanUp
        /// logmessage: Error cleaning up: {0}
        ErrorCleanUp                   = 18015,

        /// WarnCannotSaveFile
        /// logmessage: Cannot save file {0}
        WarnCannotSaveFile             = 18016,

        /// DebugRecordingMessage
        /// logmessage: Recording message to {0}
        DebugRecordingMessage          = 18017,

        /// InfoServiceIntializing
        /// logmessage: Plugin service is initializing
        InfoServiceIntializing = 18018,

        /// InfoServiceIntialized
        /// logmessage: Plugin service is initialized
        InfoServiceIntialized = 18019,

        //Info
        /// InfoDialPlanRuleCreated
        /// logmessage: DialPlanRule {0} is created
        InfoDialPlanRuleCreated        = 18020,

        //Warn
        /// WarnDialPlanCannotAddConfigStore
        /// logmessage: Cannot add new rule to DialPlan {0}
        WarnDialPlanCannotAddConfigStore= 18021,

        //Debug
        /// DebugRemoveOldRule
        /// logmessage: Remove old rule {0} from dialplan {1}
        DebugRemoveOldRule             = 18022,

        /// DebugCannotRemoveRule
        /// logmessage: Cannot remove rule {0} from dialplan {1}
        DebugCannotRemoveRule          = 18023,

        /// DebugCreateRules
        /// logmessage: Create rules for VoicemailExt {0}
        DebugCreateRules               = 18024,

        /// DebugConditionOrRuleNotExistsCannotEnableOrDisable
        /// logmessage: Condition or rule not exists, cannot enable or disable condition or rule {0}
        DebugConditionOrRuleNotExistsCannotEnableOrDisable = 18025,

        /// WarncannotDisableRuleForVoiceMail
        /// logmessage: Cannot disable {0} rule for voicemail
        WarncannotDisableRuleForVoiceMail = 18026,
        /// ErrorAtGUISericeRegistration
        /// logmessage: Voicemail plugin error at GUI registration {0}
        ErrorAtGUISericeRegistration = 18027,

        /// ErrorWhileRemovingExtension
        /// logmessage: Error while removing voice extension {0}
        ErrorWhileRemovingExtension = 18028,

        /// InfoVoiceMailModified
        /// logmessage: Voicemail '{0}' configuration modified
        InfoVoiceMailModified = 18029,

        /// <summary>
        /// These codes carry no message text here, so their wording comes from wherever the codes
        /// are registered.
        /// </summary>
        WarnCannotSendVoiceMailInEmail = 18030,
        WarnCannotCreateAttachment = 18031,
        WarnCannotAddAttachmentOverSized = 18032,
        WarnWrongEmailFormatTo = 18033,
        WarnWrongEmailFormatFrom = 18034,

        /// <summary>
        /// Logged by AddVoiceMail with the config text and the exception message.
        /// </summary>
        ErrorAddVoiceMail = 18035
    }
}
