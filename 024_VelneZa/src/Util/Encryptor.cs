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
            var res = Transform(text, _cryptoService.CreateEncryptor(key, iv));
            return System.Convert.ToBase64String(Encoding.Default.GetBytes(res));
        }

        public static string Decrypt(string text)
        {
            text = Encoding.Default.GetString(System.Convert.FromBase64String(text));
            return Transform(text, _cryptoService.CreateDecryptor(key, iv));
        }

        private static string Transform(string text, ICryptoTransform cryptoTransform)
        {
            using (MemoryStream memoryStream = new MemoryStream())
            {
                using (CryptoStream cryptoStream = new CryptoStream(memoryStream, cryptoTransform, CryptoStreamMode.Write))
                {
                    byte[] buffer = Encoding.Default.GetBytes(text);
                    cryptoStream.Write(buffer, 0, buffer.Length);
                    cryptoStream.FlushFinalBlock();
                    var asd = Encoding.Default.GetString(memoryStream.ToArray());
                    return asd;
                }
            }
        }
    }
}
