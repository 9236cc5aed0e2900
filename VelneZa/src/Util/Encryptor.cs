/*
 * Encrypts and decrypts strings with TripleDES under a fixed key and IV shared by all calls,
 * carrying ciphertext as Base64, so equal input text always gives equal output.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace VelneZa.Util
{
    public class Encryptor
    {
        private static SymmetricAlgorithm _cryptoService = new TripleDESCryptoServiceProvider();

        private static byte[] key = Encoding.ASCII.GetBytes("REPLACE-WITH-24-BYTE-KEY");
        private static byte[] iv = Encoding.ASCII.GetBytes("CHANGEIV");

        public static string Encrypt(string text)
        {
            // Text is turned into bytes with Encoding.Default in both directions, so a round trip
            // relies on the same default encoding on both ends.
            var res = Transform(Encoding.Default.GetBytes(text), _cryptoService.CreateEncryptor(key, iv));
            return System.Convert.ToBase64String(res);
        }

        public static string Decrypt(string text)
        {
            var res = Transform(System.Convert.FromBase64String(text), _cryptoService.CreateDecryptor(key, iv));
            return Encoding.Default.GetString(res);
        }

        private static byte[] Transform(byte[] buffer, ICryptoTransform cryptoTransform)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    cryptoStream.Write(buffer, 0, buffer.Length);
                    // FlushFinalBlock writes the last padded block before the stream is read;
                    // without it the output would lack its tail.
                    cryptoStream.FlushFinalBlock();
                    return memoryStream.ToArray();
                }
            }
        }
    }
}
