/*
 * Numbers the log codes for startup, configuration and restart events.
 */
namespace GarmeNia.Log
{
    internal enum LogCodes
    {
        /// <summary>
        /// Codes start at 11500 and each later member counts up by one, so
        /// InfoServiceRestartedInAPI is 11511.
        /// </summary>
        InfoServiceStarting = 11500,
        InfoConfigurationLoading,
        InfoConfigurationLoaded,
        InfoConfigFound,
        WarnConfigVersionMismatch,
        WarnErrorAtLoading,
        WarnConfigNotFoundCreateDefault,
        InfoStartingRenlaLioLogger,
        InfoStartedRenlaLioLogger,
        InfoServiceRestartingInAPI,
        ErrorAtRestartInAPI,
        InfoServiceRestartedInAPI,
    }
}
