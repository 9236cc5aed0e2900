using GarmeNia;

namespace VelneZa.Log
{
    /// <summary>
    /// Holds the message templates for the log codes in one place. Each template is registered
    /// against a LogCodes value by severity, and placeholders like {0} are filled from the
    /// arguments given where the code is logged.
    /// </summary>
    class LogMessageSource
    {
        /// <summary>
        /// Registers error, warn, info and debug templates in that order; a code not registered
        /// here has no template from this class.
        /// </summary>
        public static void RegisterLogCodes()
        {
            /* ERROR */

            //WebphoneCall
            ILogEx.RegisterErrorCode(LogCodes.ErrorWebhoneCall, "Call error occurred: {0}. {1}<->{2} ");
            // {0} receives the error detail, and the template has no other placeholders.
            ILogEx.RegisterErrorCode(LogCodes.ErrorWebphoneCallStop, "Error occurred while trying to stop a call : {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorChatConsoleVersionCheck, "Error occurred while version of ChatConsole client checked.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorSelectChatconsoleUpdatePort, "Error occurred while selecting ChatConsole updater port.");

            /* WARN */
          
            //Config
            ILogEx.RegisterWarnCode(LogCodes.WarnClientConfigNotFound, "Configuration was not found.");

            //AuthManager
            ILogEx.RegisterWarnCode(LogCodes.WarnCantRegisterUserDisabled, "{0} cannot register because user {1} is disabled");
           
            /* INFO */

            //PluginMain
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarting, "WebphoneCoreService starting...");
            // The starting, started, stopping and stopped templates take no arguments.
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStarted, "WebphoneCoreService started.");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopping, "WebphoneCoreService stopping...");
            ILogEx.RegisterInfoCode(LogCodes.InfoServiceStopped, "WebphoneCoreService stopped.");

            //WebphoneCall
            ILogEx.RegisterInfoCode(LogCodes.InfoCallStateChanged, "(Call state changed to: {0}. {1}<->{2}");

            //AuthManager
            ILogEx.RegisterInfoCode(LogCodes.InfoRegisterRequestReceived, "Register request received. Login name: {0}");
            // Fixed text: the denial reason is part of the template, not an argument.
            ILogEx.RegisterInfoCode(LogCodes.InfoAccessDeniedExtensionLimit, "Access denied. Reason: extension limit.");
            // Takes two arguments: {0} is the hash the client sent and {1} is the hash the code
            // calculated.
            ILogEx.RegisterInfoCode(LogCodes.InfoAccessDeniedBadPass, "Access denied! Bad password. Hash code does not match with the database stored. SentHashCode: {0} calculatedHashCode: {1}");
            // Records the case where no password is stored, so access is granted without a
            // challenge.
            ILogEx.RegisterInfoCode(LogCodes.InfoAccessGrantedNoAuth, "Access granted. Authentication is not required (in database the passwordb64 field is null or empty).");
            ILogEx.RegisterInfoCode(LogCodes.InfoAuthenticationNeeded, "The user authentication is needed. Login name: {0}, challenge: {1}");
            ILogEx.RegisterInfoCode(LogCodes.InfoUserLogOff, "The user logged off.");
            ILogEx.RegisterInfoCode(LogCodes.InfoAuthManagerCLoseConnection, "AuthManager closes the connection.");
            ILogEx.RegisterInfoCode(LogCodes.InfoAccessGrantedChallangeOk, "Access granted. Challenge-response is correct.");
            // {0} names the client and {1} its new state, whereas the next template covers the
            // current client with a single state argument.
            ILogEx.RegisterInfoCode(LogCodes.InfoClientStateChanged, "The {0} state has been changed to {1}.");
            ILogEx.RegisterInfoCode(LogCodes.InfoThisClientStateChanged, "This client state has been changed to {0}.");
            // {0} and {1} are printed joined by @; this template and the next differ only in
            // whether operators were unavailable.
            ILogEx.RegisterInfoCode(LogCodes.InfoWebphoneClientTestingOffline, "{0}@{1} tried to call an available operator, but all operators were unavailable.");
            ILogEx.RegisterInfoCode(LogCodes.InfoWebphoneClientTestingOnline, "{0}@{1} tried to call an available operator.");

            //Debug messages are register in lower level even if it will not generate to readable log because of the log level settings.
            
            //RTPForwarder
            ILogEx.RegisterDebugCode(LogCodes.DebugPublishPlayStream, "Publish: {0}, Play: {1}.");

            //ClientBypass
            ILogEx.RegisterDebugCode(LogCodes.DebugBypass, "Bypass {0} -> {1}.");

            //ClientHandler
            ILogEx.RegisterDebugCode(LogCodes.DebugClientAddedToManager, "Client added to client manager.");
            // The three client manager debug templates take no arguments.
            ILogEx.RegisterDebugCode(LogCodes.DebugSubscribeToClientEvents, "Subscribein to client events.");
            ILogEx.RegisterDebugCode(LogCodes.DebugClientRemoveFromClientManager, "Client removed from client manager.");
            // {0} and {1} are the source and destination of the blocked state notification.
            ILogEx.RegisterDebugCode(LogCodes.DebugClientNotificationNotallowed, "Client state notification not allowed. Source: {0}, Destination: {1}");
        }
    }
}
