using GarmeNia;

namespace CyraLia.Log
{
    /// <summary>
    /// Log texts of the web GUI's codes (22000-22013).
    /// </summary>
    class LogMessageSource
    {
        public static void RegisterLogCodes()
        {
            ILogEx.RegisterInfoCode(LogCodes.InfoPreInitStart, "Web GUI pre-initialization started.");
            ILogEx.RegisterDebugCode(LogCodes.CreatingCompositionContainer, "Creating composition container...");
            ILogEx.RegisterDebugCode(LogCodes.CreatingPhoneSystemServiceResolver, "Creating service resolver...");
            ILogEx.RegisterDebugCode(LogCodes.PhoneSystemServiceResolverCreated, "Service resolver created.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorLoaderExceptionCaught, "Type loading failed: {0}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorExceptionCaught, "Web GUI initialization failed: {0}");
            ILogEx.RegisterInfoCode(LogCodes.InfoPluginPath, "Loading plugins from {0}.");
            ILogEx.RegisterWarnCode(LogCodes.WarnAssemblyAlreadyAdded, "Assembly {0} is already loaded, {1} is skipped.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorUnExpectedErrorOccurred, "Unexpected error occurred: {0}");
            ILogEx.RegisterDebugCode(LogCodes.DebugAssemblyLoading, "Loading assembly {0}...");
            ILogEx.RegisterDebugCode(LogCodes.DebugAssemblyLoaded, "Assembly {0} loaded.");
            ILogEx.RegisterErrorCode(LogCodes.ErrorFailedtoAddReferenceAssembly, "Could not add {0} to the view references: {1}");
            ILogEx.RegisterErrorCode(LogCodes.ErrorAssemblyLoadingFailed, "Assembly loading failed: {0}");
            ILogEx.RegisterWarnCode(LogCodes.WarndFailedToResolveAssembly, "Could not resolve assembly {0} requested by {1}.");
        }
    }
}
