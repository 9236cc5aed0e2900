/*
 * Exposes encryption key configuration over WCF and through MEF. Reads and changes are forwarded
 * straight to the encryption keys config store fetched from the service locator. Key pair
 * generation is handed to CryptoService.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using GarmeNia.WCF;
using VeltaBex.GUI.Abstract;
using GarmeNia.ServiceLocator;
using VeltaBex.Config.EncryptionKeys;
using VeltaBex.GUI.EncryptionKeys;
using GarmeNia.Encryption;

namespace ZenvoNo.GUI.EncryptionKeys
{
    [WCFService(typeof(EncryptionKeysService), typeof(IEncryptionKeysService))]
    [Export(typeof(IEncryptionKeysService))]
    class EncryptionKeysService : IEncryptionKeysService
    {
        private IEncryptionKeysConfigStore configStore;

        public EncryptionKeysService()
        {
            configStore = ServiceLocator.GetService<IEncryptionKeysConfigStore>();
        }

        /// <summary>
        /// Returns null, so callers asking for a skeleton get no default key object.
        /// </summary>
        public EncryptionKey GetSkeleton()
        {
            return null;
        }

        public EncryptionKey Get(string id)
        {
            return configStore.Get(id);
        }

        public List<EncryptionKey> GetAllConfig()
        {
            return configStore.GetAll();
        }

        public bool Add(EncryptionKey config)
        {
            return configStore.Add(config);
        }

        public bool Modify(EncryptionKey config)
        {
            return configStore.Modify(config);
        }

        public bool Remove(string id)
        {
            return configStore.Remove(id);
        }

        /// <summary>
        /// Each ID is removed one by one. The result is always true, whatever each Remove returns,
        /// and an empty array removes nothing.
        /// </summary>
        public bool RemoveMultiple(string[] ids)
        {
            foreach (string item in ids)
            {
                configStore.Remove(item);
            }

            return true;
        }

        public string GetDisplayName()
        {
            return "Encryption Key";
        }

        /// <summary>
        /// Nothing is saved to the config store here; storing a key needs a separate Add.
        /// </summary>
        public EncryptionKeyPair GenerateKeyPair()
        {
            return CryptoService.GenerateKeyPair();
        }
    }
}
