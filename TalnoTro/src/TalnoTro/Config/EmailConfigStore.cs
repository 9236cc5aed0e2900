/*
 * Registers the email provider settings store for MEF export as IEmailConfigStore. Storage is
 * inherited from BaseCollectionConfigStore. This class supplies only the logger name, the
 * "EmailSettings" section name and the key of each entry.
 */
using VeltaBex.Config.Email;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace TalnoTro.Config
{

    [Export(typeof(IEmailConfigStore))]
    internal class EmailConfigStore : BaseCollectionConfigStore<EmailConfig>, IEmailConfigStore
    {
        protected override string LoggerName
        {
            get { return "TalnoTro.EmailConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "EmailSettings"; }
        }

        /// <summary>
        /// Each EmailConfig is keyed by its ID.
        /// </summary>
        protected override string GetId(EmailConfig config)
        {
            return config.ID;
        }
    }
}
