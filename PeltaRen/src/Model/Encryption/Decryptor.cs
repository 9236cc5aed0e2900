/*
 * Decrypts a file block by block with an RSA private key on a background task, reporting progress
 * per block and raising Completed at the end whatever the outcome. Keys arrive either as XML or as
 * PEM text, and readPEM parses the decoded bytes by hand into the eight RSA components.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Threading.Tasks;
using PeltaRen.Model.Util;

namespace PeltaRen.Model.Encryption
{
    class Decryptor : CryptoService
    {
        private Logger logger;

        protected internal Decryptor()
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
                        // KeySize is in bits, so each ciphertext block is KeySize/8 bytes, e.g.
                        // 256 for a 2048-bit key, which matches what Encryptor writes per block.
                        var blockSize = cryptoProvider.KeySize/8;
                        SetCurrentSize(blockSize);
                        var readBuffer = new byte[blockSize];
                        using (var inputFileStream = File.OpenRead(source))
                        {
                        // Each block read is decrypted with PKCS#1 v1.5 padding (false selects it
                        // over OAEP), and its plaintext is appended in order.
                        while (inputFileStream.Read(readBuffer, 0, readBuffer.Length) != 0)
                        {
                            // Returning here still runs the finally block, so after Stop,
                            // Completed is raised with a false result.
                            if (!Working) return;
                            CalculateProgress(inputFileStream.Length);
                            var decrBuffer = cryptoProvider.Decrypt(readBuffer, false);
                            outputFileStream.Write(decrBuffer, 0, decrBuffer.Length);
                        }    
                        inputFileStream.Flush();
                        inputFileStream.Close();
                        }
                        outputFileStream.Flush();
                        outputFileStream.Close();
                        success = true;
                    }
                }

            }
            catch (Exception e)
            {
                // Only the exception message is logged; success stays false, so Completed reports
                // failure.
                logger.Error("Error occured while decrypting: {0}", e.Message);
            }
            finally
            {
                // Working is cleared before Completed fires, so handlers already see the run as
                // finished.
                Working = false;
                OnCompleted(new CompletedEventArgs(target, success));
            }
        }

        /// <summary>
        /// Text starting with "--" is treated as PEM and anything else as XML;
        /// ExportParameters(true) asks for the private components, so the XML must contain them.
        /// </summary>
        protected override RSAParameters InitializeFromString(string str)
        {
            if (str.StartsWith("--"))
            {
                return readPEM(str);
            }
            using (var cryptoProvider = new RSACryptoServiceProvider())
            {
                cryptoProvider.FromXmlString(str);
                return cryptoProvider.ExportParameters(true);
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
                return readPEM(keyStr);
            }

            using (var cryptoProvider = new RSACryptoServiceProvider())
            {
                cryptoProvider.FromXmlString(keyStr);
                return cryptoProvider.ExportParameters(true);
            }
        }

        /// <summary>
        /// Parses the decoded key bytes: a fixed header, then eight integers taken in order as
        /// modulus, exponent, D, P, Q, DP, DQ and InverseQ. Any header or tag mismatch throws
        /// through assertEquals.
        /// </summary>
        public static RSAParameters readPEM(string input)
        {
            var blob = getKeyData(input);
            var s = new MemoryStream(blob);
            var reader = new BinaryReader(s);

            // Skips four header bytes without checking them.
            reader.ReadUInt32();

            // ReadUInt16 is little-endian, so this requires the byte 0x02 followed by 0x01, and
            // the next check requires a zero byte after them.
            assertEquals(reader.ReadUInt16(), (ushort) 0x0102);
            assertEquals(reader.ReadByte(), (byte) 0);


            Func<byte[]> getKeyComponent =  () =>
                                                {
                                                    // Each component starts with a tag byte whose low
                                                    // five bits must equal 2, followed by a length byte.
                                                    assertEquals(reader.ReadByte() & 0x1f, 0x02); // Integer
                                                    int length = reader.ReadByte();
                                                    // A set high bit means the low bits count the length
                                                    // bytes that follow, big-endian. Example: 0x82 then
                                                    // 01 01 gives len 2; reversed and zero-padded to
                                                    // four bytes, ToInt32 yields 257.
                                                    if ((length & 0x80) != 0)
                                                    {
                                                        int len = (length & ~(0x80));
                                                        var lenData = reader.ReadBytes(len);
                                                        Array.Reverse(lenData);
                                                        Array.Resize(ref lenData, 4);
                                                        length = BitConverter.ToInt32(lenData, 0);
                                                    }
                                               
                                                    // Leading zero bytes are skipped and subtracted from
                                                    // the length, so 257 with one leading zero reads 256
                                                    // bytes.
                                                    reader.ignoreNulls(ref length);
                                                    return reader.ReadBytes(length);
                                                };
            return new RSAParameters
                       {
                           Modulus = getKeyComponent(),
                           Exponent = getKeyComponent(),
                           D = getKeyComponent(),
                           P = getKeyComponent(),
                           Q = getKeyComponent(),
                           DP = getKeyComponent(),
                           DQ = getKeyComponent(),
                           InverseQ = getKeyComponent(),
                       };
        }

        /// <summary>
        /// Compares with Equals and throws a general Exception that shows both values.
        /// </summary>
        public static void assertEquals<T>(T a, T b)
        {
            if (!a.Equals(b)) throw new Exception(string.Format("{0} != {1}", a, b));
        }

        /// <summary>
        /// Drops lines starting with "--" (the BEGIN/END markers) and lines containing ':' (header
        /// fields), joins the rest and decodes it as base64. If no lines remain, Aggregate throws
        /// InvalidOperationException.
        /// </summary>
        public static byte[] getKeyData(string input)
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
