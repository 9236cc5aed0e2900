/*
 * Declares a config store for SIP backup configs that can also save a whole set at once.
 */
using System.Collections.Generic;

using GarmeNia.Settings;

namespace ZenvoNo.Config.SIPBackup
{
    interface ISIPBackupConfigStore : IBaseCollectionConfigStore<SIPBackupConfig>
    {
        void Save(IEnumerable<SIPBackupConfig> configs);
    }
}
