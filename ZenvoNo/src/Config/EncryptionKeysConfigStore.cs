/*
 * Persists encryption keys as a collection configuration named EncryptionKeys and exports it
 * through MEF as IEncryptionKeysConfigStore. The base class handles the storage and calls GetId to
 * identify each entry by its ID.
 */
using System.ComponentModel.Composition;
using GarmeNia.Settings;
using VeltaBex.Config;
using VeltaBex.GUI.Extension;
using VeltaBex.Config.EncryptionKeys;

namespace ZenvoNo.Config
{
    [Export(typeof(IEncryptionKeysConfigStore))]
    class EncryptionKeysConfigStore : BaseCollectionConfigStore<EncryptionKey> , IEncryptionKeysConfigStore
    {
        protected override string LoggerName
        {
            get { return "EncryptionKeysConfigStore"; }
        }

        protected override string ConfigName
        {
            get { return "EncryptionKeys"; }
        }

        protected override string GetId(EncryptionKey config)
        {
            return config.ID;
        }
    }
}
