/*
 * Encrypts a file with an RSA public key on a background task. It cuts the input into blocks small
 * enough for PKCS#1 v1.5 padding and writes each ciphertext block in order, so Decryptor can read
 * them back in fixed key-sized blocks. Progress is reported per block, and Completed is raised at
 * the end whatever the outcome. Keys come as XML or as text starting with "--", which ReadPublic
 * parses.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Threading;
using PeltaRen.Model.Util;

namespace PeltaRen.Model.Encryption
{
    class Encryptor : CryptoService
    {
        private Logger logger;

        protected internal Encryptor()
        {
           logger = Logger.Instance;
        }

        /// <summary>
        /// Working is set before the task starts, so a caller checking it right after Start sees
        /// true.
        /// </summary>
        public override void Start(string source, string target)
        {
            Working = true;
            Task.Factory.StartNew(() => InternalStart(source, target));
        }

        protected void InternalStart(string source, string target)
        {
            var success = false;
            try
            {
                using (var cryptoProvider = new RSACryptoServiceProvider())
                {
                    cryptoProvider.ImportParameters(RsaParameters);
                    using (var outputFileStream = File.Create(target))
                    {
                        using (var inputFileStream = File.OpenRead(source))
                        {
                            // PKCS#1 v1.5 padding takes 11 bytes per block, so a 2048-bit key
                            // allows 245 plaintext bytes per block, each producing 256 bytes of
                            // output.
                            var blockSize = cryptoProvider.KeySize/8 - 11;
                            SetCurrentSize(blockSize);
                            var readBuffer = new byte[blockSize];
                            int readBytes = 0;
                            while ((readBytes = inputFileStream.Read(readBuffer, 0, readBuffer.Length)) != 0)
                            {
                                // Progress is counted before the stop check, so a stopped run can
                                // still report one more step.
                                CalculateProgress(inputFileStream.Length);
                                // Returning inside the using blocks still runs finally, which
                                // raises Completed with a false result.
                                if (!Working) return;

                                // A short final read is copied into an exactly sized array, since
                                // Encrypt uses the whole array. For example, a 500-byte file ends
                                // with a 10-byte block.
                                if (readBuffer.Length != readBytes)
                                {
                                    var tmpBuffer = new byte[readBytes];
                                    Array.Copy(readBuffer, tmpBuffer, readBytes);
                                    readBuffer = tmpBuffer;
                                }

                                // false selects PKCS#1 v1.5 padding instead of OAEP, which the
                                // block size above assumes.
                                var encrBuffer = cryptoProvider.Encrypt(readBuffer, false);
                                outputFileStream.Write(encrBuffer, 0, encrBuffer.Length);
                            }
                            inputFileStream.Flush();
                            inputFileStream.Close();
                            outputFileStream.Flush();
                            outputFileStream.Close();
                            success = true;
                        }
                    }
                }

            }
            catch (Exception e)
            {
                logger.Error("Error occured while encrypting: {0}", e.Message);
            }
            finally
            {
                // Cleared before Completed fires, and Completed is raised on success, on failure
                // and after a stop alike.
                Working = false;
                OnCompleted(new CompletedEventArgs(target, success));
            }
        }

        /// <summary>
        /// Text starting with "--" goes to ReadPublic. Other text is read as XML and only its
        /// public parts are exported, so XML holding a private key also works.
        /// </summary>
        protected override RSAParameters InitializeFromString(string str)
        {
            if (str.StartsWith("--"))
            {
                return ReadPublic(str);
            }

            using (var cryptoProvider = new RSACryptoServiceProvider())
            {
                cryptoProvider.FromXmlString(str);
                return cryptoProvider.ExportParameters(false);
            }
        }

        /// <summary>
        /// Same dispatch as InitializeFromString, applied to the file's full text.
        /// </summary>
        protected override RSAParameters InitializeFromFile(string filePath)
        {
            string keyStr = File.ReadAllText(filePath);

            if (keyStr.StartsWith("--"))
            {
                return ReadPublic(keyStr);
            }

            using (var cryptoProvider = new RSACryptoServiceProvider())
            {
                cryptoProvider.FromXmlString(keyStr);
                return cryptoProvider.ExportParameters(false);
            }
        }

        /// <summary>
        /// Reads three fields, each preceded by a big-endian 32-bit length: an algorithm identifier
        /// that is discarded, then the exponent, then the modulus. The exponent and modulus have
        /// their leading zero bytes skipped. Example: a length of 257 with one leading zero reads a
        /// 256-byte modulus.
        /// </summary>
        protected RSAParameters ReadPublic(string input)
        {
            var blob = GetKeyData(input);

            var s = new MemoryStream(blob);
            var reader = new BinaryReader(s);

            int length = reader.bigEndian32();

            byte[] algid = reader.ReadBytes(length);

            length = reader.bigEndian32();

            reader.ignoreNulls(ref length);

            byte[] exponent = reader.ReadBytes(length);

            length = reader.bigEndian32();

            reader.ignoreNulls(ref length);

            byte[] modulus = reader.ReadBytes(length);
            return new RSAParameters { Exponent = exponent, Modulus = modulus };
        }

        /// <summary>
        /// Keeps the base64 body by dropping lines starting with "--" and lines containing ':',
        /// then joins and decodes what remains, as Decryptor.getKeyData does.
        /// </summary>
        protected byte[] GetKeyData(string input)
        {
            var lines = input.Split(new char[] { '\n', '\r' });

            var base64 =
                lines.Select(x => x.Trim())
                    .Where(x => !x.StartsWith("--") && !x.Contains(":"))
                    .Aggregate((x, y) => x + y);

            var blob = Convert.FromBase64String(base64);

            return blob;
        }
    }
}
