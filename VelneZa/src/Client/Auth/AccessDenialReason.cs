/*
 * Lists the reasons a client can be refused access, from bad credentials to licence limits and
 * required updates.
 */
namespace VelneZa.Client.Auth
{
    internal enum AccessDenialReason
    {
        BadAuth,
        MaxExtensionLimit,
        CurrentExtensionLimit,
        PaymentRequired,
        ConfigurationChanged,
        VersionUpdateRequired,
    }
}
