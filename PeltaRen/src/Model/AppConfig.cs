/*
 * Holds the file paths and progress percentages for the encryption and decryption sides as plain
 * settable properties, with nothing here checking them.
 */
using PeltaRen.Model.Util;

namespace PeltaRen.Model
{
    public class AppConfig
    {
        public string PublicKeyFilePath { get; set; }
        public string PrivateKeyFilePath { get; set; }
        public string EncryptSourceFilePath { get; set; }
        public string DecryptSourceFilePath { get; set; }
        public string EncryptTargetFilePath { get; set; }
        public string DecryptTargetFilePath { get; set; }
        
        /// <summary>
        /// Plain ints with no range enforced here.
        /// </summary>
        public int EncryptPercent { get; set; }
        public int DecryptPercent { get; set; }
    }
}
