using GarmeNia.Settings;
using System.Collections.Generic;

namespace CyriVel.Config
{
    /// <summary>
    /// Represents the e-mail chace containing the resending e-mails.
    /// </summary>
    public interface IEmailReSendStore : IBaseCollectionConfigStore<EmailReSendConfig>
    {
        /// <summary>
        /// Returns the resend entries stored for the given username.
        /// </summary>
        List<EmailReSendConfig> GetByUsername(string username);
    }
}
