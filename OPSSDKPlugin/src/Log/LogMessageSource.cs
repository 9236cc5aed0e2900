/*
 * Registers the SDK's warning, info and debug log message formats with ILogEx once; a flag guarded
 * by a lock makes later calls return at once. Callers fill each format's numbered placeholders;
 * for example, the version-mismatch warning takes the client's version as {0} and the current API
 * version as {1}.
 */
using GarmeNia;

namespace OPSSDKPlugin.Log
{
    public class LogMessageSource
    {
        static object locker = new object();
        static bool registered;

        public static void RegisterCodes()
        {
            // The flag is set inside the lock, before the registration calls run, so only the
            // first caller goes on to them.
            lock (locker)
            {
                if (registered)
                    return;

                registered = true;
            }

            ILogEx.RegisterWarnCode(LogCodes.WarnVersionMistmatch, "Version mismatch: client sent {0}, but current API version is {1}");
            ILogEx.RegisterWarnCode(LogCodes.WarnInvalidPassword, "Invalid password for user {0}");

            ILogEx.RegisterInfoCode(LogCodes.InfoSDKServerStarting, "Server starting, listening on port {0}");
            ILogEx.RegisterInfoCode(LogCodes.InfoSDKServerStopping, "Server stopping");
            ILogEx.RegisterInfoCode(LogCodes.InfoSDKServerRestarting, "Configuration changed, server restarting");
            ILogEx.RegisterInfoCode(LogCodes.InfoClientConnected, "Client from {0} connected");
            ILogEx.RegisterInfoCode(LogCodes.InfoClientDisconnected, "Client with user {0} from {1} disconnected");
            ILogEx.RegisterInfoCode(LogCodes.InfoLoggedIn, "User {0} logged in");

            ILogEx.RegisterDebugCode(LogCodes.DebugLoginRequest, "Login requested from client at {0}");
            ILogEx.RegisterDebugCode(LogCodes.DebugKickingClient, "Kicking client {0}");
        }

    }
}
