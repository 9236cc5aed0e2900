/*
 * Immutable pair of key strings; GenerateKeyPair fills it with public-only and full private RSA
 * key XML.
 */
namespace PeltaRen.Model.Encryption
{
    public class EncryptionKeyPair 
    {
        public string PublicKey { get; private set; }
        public string PrivateKey { get; private set; }

        public EncryptionKeyPair(string publicKey, string privateKey)
        {
            PublicKey = publicKey;
            PrivateKey = privateKey;
        }
    }
}
