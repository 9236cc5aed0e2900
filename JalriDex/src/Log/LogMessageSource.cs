/*
 * Maps each log code used by the echo/sound test code to its message text, in two groups: info
 * codes and error codes. EchoSoundTestService calls RegisterLogCodes from its constructor, ahead
 * of its first coded log entry. The placeholders {0}, {1} and {2} are filled, in order, from the
 * extra arguments passed to LogWithCode.
 */
using GarmeNia;

namespace JalriDex.Log
{
    internal class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            #region Info logs

            // The six service lifecycle codes are logged in pairs by the service constructor,
            // Start and Stop.
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntializing,      "Echo / sound test service initializing...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceIntialized,       "Echo / sound test service initialized.");
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoServiceStarting,     "Echo / sound test service starting...");
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoServiceStarted,      "Echo / sound test service started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoServiceStopping,     "Echo / sound test service stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoServiceStopped,      "Echo / sound test service stopped.");
            ILogEx.RegisterInfoCode(LogCodes.InfoRecordingSound,          "Recording sound ({1} seconds).");
            ILogEx.RegisterInfoCode(LogCodes.InfoPlaybackSound,           "Playing recorded message.");
            ILogEx.RegisterInfoCode(LogCodes.InfoPlayingWelcome,          "Playing welcome message: \"{0}\".");
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoHangUp,              "Call hang up by echo / sound testing service.");
            ILogEx.RegisterInfoCode(LogCodes.InfoRemoteHangUp,            "Call hang up by caller.");
            ILogEx.RegisterInfoCode(LogCodes.InfoStoppedRecording,        "Recording stopped.");
            ILogEx.RegisterInfoCode(LogCodes.InfoStoppedPlayback,         "Stopped playing recorded message.");
            ILogEx.RegisterInfoCode(LogCodes.InfoPlayByeMessage,          "Playing goodbye message: \"{0}\".");
            // EchoSoundExtension.OnCalled fills {0} and {1} with the caller ID and {2} with the
            // configured EchoTestType.
            ILogEx.RegisterInfoCode(LogCodes.InfoIncomingCallReceived,    "Incoming call received from {0}, dialed number {1}. Echo test type: {2}");
            ILogEx.RegisterInfoCode(LogCodes.InfoRecordAndPlayStateChanged, "Echo test state changed to {0}.");
            // Logged for each matching extension when its config is deleted from the store.
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoSoundExtensionRemoved, "Echo test extension {0} deleted.");
            // Logged by AddEchoSound when it skips a config whose Enabled flag is false.
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoSoundDisabled,         "Echo test extension {0} is disabled.");
            // Logged by AddEchoSound just before the extension is created and added to the
            // container.
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoSoundAdded,            "Echo test extension {0} added.");
            // Logged for each extension that CloseEchoSounds takes down when the service stops.
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoSoundRemove,           "Echo test extension {0} removed.");
            // Logged once for each tracked extension that receives a modified config.
            ILogEx.RegisterInfoCode(LogCodes.InfoEchoSoundExtensionModified, "Echo test extension {0} configuration modified.");

            #endregion

            #region Error logs

            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileRecording,        "Unexpected error occurred while it was recording echo sound.");          
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhilePlaying,          "Unexpected error occurred while it was playing echo sound.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorRecordCompleted,       "Unexpected error occured. (Echo sound record completed.) Error: {0}");              
            ILogEx.RegisterErrorCode(LogCodes.ErrorPlayingCompleted,      "Unexpected error occured. (Echo sound play completed.) Error: {0}");              
            // RealTimeEchoSoundCallHandler.CleanUp passes the exception message as {0}.
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileCleanUp,          "Unexpected error occurred. (Clean up echo sound.) Error: {0}");      
            ILogEx.RegisterErrorCode(LogCodes.ErrorDeleteTempFile,        "Unexpected error occurred. (Deleted echo sound temp file). Error: {0}");
            // Receives the exception message from a failed removal in the config-removed handler.
            ILogEx.RegisterErrorCode(LogCodes.ErrorRemoveEchoExtension,   "Error occurred while removing echo sound extension. Error: {0}");
            // Receives the exception message when AddEchoSound fails, whether at Start or on an
            // added or modified config.
            ILogEx.RegisterErrorCode(LogCodes.ErrorWhileAdding,           "Error occurred while trying to add echosound extension to the system. Error: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorAtGUISericeRegistration, "Error occurred while trying to register Echo / sound test GUI service: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorPlayByeMessage,          "Error occurred while playin bye message. (Echo test extension: {0})");

            #endregion
        }
    }
}
