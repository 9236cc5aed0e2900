using GarmeNia.Settings;

namespace VeltaBex.Config.EncryptionKeys
{
    /// <summary>
    /// Store of the encryption key pairs.
    /// </summary>
    public interface IEncryptionKeysConfigStore : IBaseCollectionConfigStore<EncryptionKey>
    {
    }
}
