//Log message source for CaldeLio plugin.

using GarmeNia;

namespace EltaTor.Log
{
    /// <summary>
    /// Log message source for CaldeLio plugin.
    /// </summary>
    class LogMessageSource
    {
        #region Log codes.

        /// <summary>
        /// Registers log codes for ZenvoNo.
        /// </summary>
        public static void RegisterLogCodes()
        {
            //INFO.
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverStarting, "Webserver starting...");
            // Each call ties a LogCodes value to its message text at one of four levels; this and
            // the stopping and stopped messages take no arguments, unlike the {0}-style texts
            // below.
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverStarted, "Webserver started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverStopping, "Webserver stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverStopped, "Webserver stopped.");
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverConfigReading, "Webserver configuration reading...");
            ILogEx.RegisterInfoCode(LogCodes.InfoWebserverConfigRead, "Webserver configuration read.");
            // {0} is the version the upgrade targets.
            ILogEx.RegisterInfoCode(LogCodes.InfoStartinUpgrade, "Starting upgrade procedure to version {0}.");
			// This message text says the phone system will stop once the upgrade is executed.
			ILogEx.RegisterInfoCode(LogCodes.InfoExecutingUpgrade, "Executing the upgrade. Ozeki Phone System XE will now stop.");
            //WARNING.
            ILogEx.RegisterWarnCode(LogCodes.WarnHttpHttpsSamePort, "Web server address {0}://0.0.0.0:{1} will be skipped, because https and http cannot be served as same port.");
            ILogEx.RegisterWarnCode(LogCodes.WarnPortUsedByAnotherApp, "Web server address {0}://0.0.0.0:{1} cannot be used, because port is used by another application.");
            // {0} holds the error detail, placed after the fixed sentence.
            ILogEx.RegisterWarnCode(LogCodes.WarnErrorAtStopping, "Error occured while the webserver was stopped. {0}");
            //ERROR
            ILogEx.RegisterErrorCode(LogCodes.ErrorNotStartedNoValidAddress, "Web server could not be start, because not found valid address.");
            // {0} is the name of the configuration whose file was missing.
            ILogEx.RegisterErrorCode(LogCodes.ErrorConfigFileNotfound, "{0} configuration file was not found.");
            // Two slots: {0} is the section name and {1} the file it was looked for in.
            ILogEx.RegisterErrorCode(LogCodes.ErrorConfigSectionNotFound, "{0} config section was not found in {1}.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorWebserverConfig, "Webserver configuration error occurred.");
            // This and the next three error codes cover the upgrade's download, cleanup, unzip and
            // execute steps; each puts its error detail in {0}.
            ILogEx.RegisterErrorCode(LogCodes.ErrorDownloadingInstaller, "An error occured while downloading the installer: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorCleanUp, "An error occurred while cleaning up after the upgrade: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorUnzipping, "An error occurred while unzipping the installer: {0}. The upgrade procedure will not stop.");
            // Per its text, this failure ends the upgrade as unsuccessful.
            ILogEx.RegisterErrorCode(LogCodes.ErrorExecutingUpgrade, "An error occurred while executing the upgrade: {0}. The upgrade procedure is unsuccessfull.");
            //DEBUG
            ILogEx.RegisterDebugCode(LogCodes.DebugBindingAddedToWebGuiSection, "Binding added to applicationhost.config CyraLia section: {0}.");
            // {0} is the message id that more than one message in the email notification service
            // shares.
            ILogEx.RegisterDebugCode(LogCodes.DebugMultipleMessagesWithSameID, "There is more than one message in the email notification service with same message id: {0}.");
            ILogEx.RegisterDebugCode(LogCodes.DebugCleenupAfterUpgrade, "Executing cleanup after the upgrade.");
            // {0} fills the text after "webpage:".
            ILogEx.RegisterDebugCode(LogCodes.DebugCouldntRetrieveVersionInfo, "Could not retrieve version info from webpage: {0}");
            ILogEx.RegisterDebugCode(LogCodes.DebugUnpack, "Unpacking executable...");
            ILogEx.RegisterDebugCode(LogCodes.DebugInstallerDownloaded, "New installer has successfully been downloaded.");       
			// Restarting and restarted are registered as debug codes, while starting, started,
			// stopping and stopped above are info codes.
			ILogEx.RegisterDebugCode(LogCodes.DebugWebserverRestarting, "Webserver restarting...");
            ILogEx.RegisterDebugCode(LogCodes.DebugWebserverRestarted, "Webserver restarted.");        
        }

        #endregion
    }
}
