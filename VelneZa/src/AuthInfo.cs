using System;
using VelneZa.Util;

namespace VelneZa
{
    /// <summary>
    /// Holds the remote host and password that travel together as one encrypted auth id.
    /// </summary>
    class AuthInfo
    {
        /// <summary>
        /// Any failure (null id, bad decryption, fewer than two '|' parts) returns null, never
        /// throws.
        /// </summary>
        public static AuthInfo Parse(string authId)
        {
            try
            {
                if (authId == null)
                {
                    return null;
                }
                var decryptedAuthId = Encryptor.Decrypt(authId);
                // The decrypted layout is "address|password", the same one GenerateEncryptedString
                // writes.
                var infos = decryptedAuthId.Split('|');
                return new AuthInfo(infos[0], infos[1]);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public AuthInfo(string remoteAddress, string password)
        {
            RemoteAddress = remoteAddress.Split(':')[0];
            Password = password;
        }

        public string RemoteAddress { get; set; }

        public string Password { get; set; }

        public string GenerateEncryptedString()
        {
            return Encryptor.Encrypt(string.Format("{0}|{1}", RemoteAddress, Password));
        }
    }
}
