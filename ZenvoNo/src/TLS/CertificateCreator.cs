using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using log4net;

namespace ZenvoNo.TLS
{
    /// <summary>
    /// Builds an X509Certificate2 with its private key from a PEM certificate file (*.crt) and a
    /// PEM RSA private key file (*.key, "BEGIN RSA PRIVATE KEY"). Returns null if either cannot be read.
    /// </summary>
    public static class CertificateCreator
    {
        private static readonly ILog logger = LogManager.GetLogger("ZenvoNo.TLS.CertificateCreator");

        public static X509Certificate2 CreateCertificate(string certificatePath, string privateKeyPath)
        {
            try
            {
                var certificate = new X509Certificate2(GetBytesFromPem(File.ReadAllText(certificatePath), PemStringType.Certificate));
                RSA key = DecodeRsaPrivateKey(GetBytesFromPem(File.ReadAllText(privateKeyPath), PemStringType.RsaPrivateKey));
                byte[] certificateModulus = certificate.GetRSAPublicKey().ExportParameters(false).Modulus;
                if (!StructuralComparisons.StructuralEqualityComparer.Equals(certificateModulus, key.ExportParameters(false).Modulus))
                    throw new CryptographicException("The private key does not belong to the certificate");

                return certificate.CopyWithPrivateKey(key);
            }
            catch (Exception ex)
            {
                logger.WarnFormat("Cannot create certificate from {0} and {1}: {2}", certificatePath, privateKeyPath, ex.Message);
                return null;
            }
        }

        private static byte[] GetBytesFromPem(string pem, PemStringType type)
        {
            string label = type == PemStringType.Certificate ? "CERTIFICATE" : "RSA PRIVATE KEY";
            string header = "-----BEGIN " + label + "-----";
            string footer = "-----END " + label + "-----";

            int start = pem.IndexOf(header, StringComparison.Ordinal);
            int end = pem.IndexOf(footer, StringComparison.Ordinal);
            if (start < 0 || end < start)
                throw new FormatException("No " + label + " block found");

            start += header.Length;
            return Convert.FromBase64String(pem.Substring(start, end - start));
        }

        /// <summary>
        /// PKCS#1 RSAPrivateKey: SEQUENCE { version, n, e, d, p, q, dp, dq, qinv }.
        /// </summary>
        private static RSA DecodeRsaPrivateKey(byte[] der)
        {
            using (var reader = new BinaryReader(new MemoryStream(der)))
            {
                if (reader.ReadByte() != 0x30)
                    throw new FormatException("RSA private key is not a sequence");
                ReadLength(reader);
                ReadInteger(reader); // version

                byte[] modulus = ReadInteger(reader);
                byte[] exponent = ReadInteger(reader);
                int half = (modulus.Length + 1) / 2;

                var parameters = new RSAParameters
                {
                    Modulus = modulus,
                    Exponent = exponent,
                    D = Pad(ReadInteger(reader), modulus.Length),
                    P = Pad(ReadInteger(reader), half),
                    Q = Pad(ReadInteger(reader), half),
                    DP = Pad(ReadInteger(reader), half),
                    DQ = Pad(ReadInteger(reader), half),
                    InverseQ = Pad(ReadInteger(reader), half)
                };

                var rsa = new RSACryptoServiceProvider();
                rsa.ImportParameters(parameters);
                return rsa;
            }
        }

        private static int ReadLength(BinaryReader reader)
        {
            int length = reader.ReadByte();
            if (length < 0x80)
                return length;

            int count = length & 0x7F;
            length = 0;
            for (int i = 0; i < count; i++)
                length = (length << 8) | reader.ReadByte();
            return length;
        }

        private static byte[] ReadInteger(BinaryReader reader)
        {
            if (reader.ReadByte() != 0x02)
                throw new FormatException("RSA private key field is not an integer");

            byte[] value = reader.ReadBytes(ReadLength(reader));
            int skip = 0;
            while (skip < value.Length - 1 && value[skip] == 0)
                skip++;

            byte[] result = new byte[value.Length - skip];
            Array.Copy(value, skip, result, 0, result.Length);
            return result;
        }

        private static byte[] Pad(byte[] value, int length)
        {
            if (value.Length >= length)
                return value;

            byte[] result = new byte[length];
            Array.Copy(value, 0, result, length - value.Length, value.Length);
            return result;
        }
    }
}
