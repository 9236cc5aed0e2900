/*
 * Adds key pair generation to the generic CRUD contract for stored encryption keys.
 */
using System.ServiceModel;
using VeltaBex.Config.EncryptionKeys;
using VeltaBex.GUI.Abstract;
using GarmeNia.Encryption;

namespace VeltaBex.GUI.EncryptionKeys
{
    [ServiceContract]
    public interface IEncryptionKeysService : IEntityConfigGUIService<EncryptionKey>
    {
        [OperationContract]
        EncryptionKeyPair GenerateKeyPair ( ) ;
    }
}
