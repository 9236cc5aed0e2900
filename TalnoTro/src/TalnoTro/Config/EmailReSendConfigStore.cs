/*
 * Stores pending email resend records, exported through MEF as IEmailReSendStore. It reuses the
 * generic collection store under the "EmailReSendSettings" name, keys each record by its
 * EmailGuid, and adds a lookup by user name.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarmeNia.Settings;

namespace TalnoTro.Config
{
    [Export(typeof(CyriVel.Config.IEmailReSendStore))]
    class EmailReSendConfigStore : BaseCollectionConfigStore<CyriVel.Config.EmailReSendConfig>, CyriVel.Config.IEmailReSendStore
    {
        protected override string LoggerName => "TalnoTro.EmailReSendConfigStore";

        protected override string ConfigName => "EmailReSendSettings";

        /// <summary>
        /// EmailGuid is a new GUID from the EmailReSendConfig constructor, so each record has its
        /// own key even when two records copy the same message.
        /// </summary>
        protected override string GetId(CyriVel.Config.EmailReSendConfig config)
        {
            return config.EmailGuid;
        }

        /// <summary>
        /// Get email which related to username
        /// </summary>
        /// <param name="username">extension of user to find</param>
        /// <returns>result list</returns>
        public List<CyriVel.Config.EmailReSendConfig> GetByUsername(string username)
        {
            // Filters GetAll() with an exact, case-sensitive string comparison and returns a new
            // list. The list is empty when no record matches. A null username matches only records
            // whose UserName is null.
            return (from item in GetAll() where item.UserName == username select item).ToList();
        }

    }
}
