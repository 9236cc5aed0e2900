/*
 * Registers the plugin's log codes with their message templates only once, so later ILogEx calls
 * can format messages from a code and arguments. The templates use numbered placeholders that the
 * caller fills, as MacManufacturerParser does when it logs ErrorSearchManufacturer with the MAC
 * address as {0} and the exception message as {1}.
 */
using GarmeNia;

namespace OzTelephonePlugin.Log
{
    internal class LogMessageSource
    {
        /// <summary>
        /// Static lock object which ensures the thread-safety of the initialization 
        /// </summary>
        private static object locker = new object();
        /// <summary>
        /// Marks if codes are already registered or not.
        /// </summary>
        private static bool registered;

        /// <summary>
        /// Registers all debug, info and error code to be logged by ILogEx methodes.
        /// </summary>
        public static void RegisterCodes()
        {
            lock (locker)
            {
                // Only the first caller gets past the flag. The flag is set inside the lock, but
                // the registrations below run after the lock is released, so a concurrent second
                // call returns without waiting for them.
                if (registered) return;
                registered = true;
            }

            // Debug codes carry fixed progress messages; those with placeholders, such as the
            // local network one, take two or three arguments.
            ILogEx.RegisterDebugCode(LogCodes.DebugContextManagerCreated, "ContextManager Created.");
            ILogEx.RegisterDebugCode(LogCodes.DebugLocalNetworkFound, "Local network found with properties of: {0}/{1}");
            ILogEx.RegisterDebugCode(LogCodes.DebugTargetNetWillAddressed, "Target network {0}/{1} will be addressed with local address of {2}");
            ILogEx.RegisterDebugCode(LogCodes.DebugStartingContext, "Starting Contexts...");
            ILogEx.RegisterDebugCode(LogCodes.DebugContextStarted, "Contexts started.");
            ILogEx.RegisterDebugCode(LogCodes.DebugTelephoneDiscoveryStated, "Telephone Discovery Started.");
            ILogEx.RegisterDebugCode(LogCodes.DebugTelephoneDiscoveryStopped, "Telephone Discovery Stopped.");
            // Error templates end with a placeholder for the error text; the ones for packets and
            // MAC searches first take the address involved.
            ILogEx.RegisterErrorCode(LogCodes.ErrorCreatingDiscoverycontexts, "An Error Occured while creating the discovery contexts: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorParsingInformation, "An Error Occured while parsing information from one of the discovery contexts: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorDisposureContext, "An Error Occured during the disposure of a context: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorStartingdiscovery, "An error occured while starting the phone discovery: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorStoppingDiscovery, "An error occured while stopping the current discovery context: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorParsingMacManufacturer, "Error occured while parsing the MAC manufacturers from manifest: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorSearchManufacturer, "Error occured while searching the manufacturer database for MAC address {0}: {1}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorParsingResponsePacket, "An error occured while parsing information from the response packet originating from {0}: {1}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorSendingPacket, "An error occured while sending the packet destined to {0}: {1}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorDisposureDicoveryContext, "An error occured during the disposure of a discovery context: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorExaminingLocalNetwork, "An error occured while examining the local networks: {0}");
            
        }
    }
}
