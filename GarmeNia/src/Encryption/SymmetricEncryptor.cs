using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace GarmeNia.Encryption
{
    /// <summary>
    /// DES symmetric encrytion.
    /// </summary>
    public static class SymmetricEncryptor
    {
		private static byte[] defaultBytes = Encoding.ASCII.GetBytes("CHANGEME");

        /// <summary>
        /// Decrypts a string using DES Symmetric encryption. 
        /// </summary>
        /// <param name="cryptedString">String to be decrypted</param>
        /// <param name="key">Key used to Encrypt (defaults to the built-in key)</param>
        /// <returns>Decrypted version of the supplied string. If supplied string wasn't encrypted then it will be returned as is.</returns>
        public static string Decrypt(string cryptedString, string key = null)
        {
            if (!IsEncrypted(cryptedString))
                return cryptedString;

            if (string.IsNullOrEmpty(cryptedString))
                return cryptedString;

            byte[] bytes = key == null ? defaultBytes : Encoding.ASCII.GetBytes(key);

            // The "=" that Encrypt puts after base64 without padding is not part of the base64.
            if (cryptedString.Length % 4 == 1)
                cryptedString = cryptedString.Substring(0, cryptedString.Length - 1);

            using (var cryptoProvider = new DESCryptoServiceProvider())
            {
                using (var ms = new MemoryStream(Convert.FromBase64String(cryptedString)))
                {
                    using (var cs = new CryptoStream(
                        ms,
                        cryptoProvider.CreateDecryptor(bytes, bytes),
                        CryptoStreamMode.Read))
                    {
                        using (var sr = new StreamReader(cs))
                        {
                            return sr.ReadToEnd();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Encrypts a supplied string using DES Symmetric encryption.
        /// </summary>
        /// <param name="originalString">String to encrypt</param>
        /// <param name="key">Key used to Encrypt (defaults to the built-in key)</param>
        /// <returns>Encrpyted version of the supplied string. If supplied string was already encrpyted then it will be returned as is.</returns>
        public static string Encrypt(string originalString, string key = null)
        {
            if (IsEncrypted(originalString))
                return originalString;

            if (string.IsNullOrEmpty(originalString))
                return originalString;

            byte[] bytes = key == null ? defaultBytes : Encoding.ASCII.GetBytes(key);

            using (var cryptoProvider = new DESCryptoServiceProvider())
            {
                using (var ms = new MemoryStream())
                using (var cs = new CryptoStream(ms, cryptoProvider.CreateEncryptor(bytes, bytes), CryptoStreamMode.Write))
                using (var sw = new StreamWriter(cs))
                {
                    sw.Write(originalString);
                    sw.Flush();
                    cs.FlushFinalBlock();
                    sw.Flush();
                    string crypted = Convert.ToBase64String(ms.GetBuffer(), 0, (int)ms.Length);
                    // Base64 of a whole number of 3-byte groups (a 16 to 23 byte text, for one) has no
                    // padding, so an "=" is put after it, by which IsEncrypted knows it.
                    return crypted.EndsWith("=") ? crypted : crypted + "=";
                }
            }
        }

		/// <summary>
		/// Check if supplied string was encrypted 
		/// </summary>
		/// <param name="str">string to be checked</param>
		/// <returns>Checks if the last character is = and assummes that a supplied string has been encrypted</returns>
		public static bool IsEncrypted(string str)
		{
			if (string.IsNullOrEmpty(str))
				return false;
			return str.EndsWith("=");
		}
	}
}
