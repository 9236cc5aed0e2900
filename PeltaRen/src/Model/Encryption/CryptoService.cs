/*
 * Base for RSA file encryption and decryption services. FromFile or FromString builds an Encryptor
 * or Decryptor through CreateCryptoService and fills RsaParameters with that subclass's key
 * parser. Start then runs the work on a background task. Subclasses call CalculateProgress once
 * per block and poll Working so Stop can end the loop. GenerateKeyPair creates a fresh 2048-bit
 * pair as XML strings.
 */
using System;
using System.Security.Cryptography;
using PeltaRen.Model.Util;

namespace PeltaRen.Model.Encryption
{
    public abstract class CryptoService : ICryptoService
    {
        /// <summary>
        /// Set by FromFile or FromString before Start; Encryptor keeps only the public parts, while
        /// Decryptor also exports the private ones.
        /// </summary>
        protected RSAParameters RsaParameters;
        protected double ProcessedBytes;
        protected int CurrentPercent;

        /// <summary>
        /// Holds the block size in bytes set by SetCurrentSize, not the key's bit length;
        /// CalculateProgress adds it once per block.
        /// </summary>
        public int Keysize;
        
        public event EventHandler<ProgressEventArgs> Progress;
        public event EventHandler<CompletedEventArgs> Completed;

        public abstract void Start(string sourcePath, string targetPath);

        protected void SetCurrentSize(int bufferSize)
        {
            Keysize = bufferSize;
        }

        public bool Working { get; protected set; }
        protected abstract RSAParameters InitializeFromString(string str);
        protected abstract RSAParameters InitializeFromFile(string filePath);

        public static ICryptoService FromFile(WorkType type, string path)
        {
            CryptoService service = CreateCryptoService(type);
            service.RsaParameters = service.InitializeFromFile(path);
            return service;
        }

        public static ICryptoService FromString(WorkType type, string str)
        {
            CryptoService service = CreateCryptoService(type);
            service.RsaParameters = service.InitializeFromString(str);
            return service;
        }

        public static EncryptionKeyPair GenerateKeyPair()
        {
            using (var cryptoProvider = new RSACryptoServiceProvider(2048))
            {
                var privatekey = cryptoProvider.ToXmlString(true);
                var publicKey = cryptoProvider.ToXmlString(false);
                return new EncryptionKeyPair(publicKey, privatekey);
            }
        }
        
        private static CryptoService CreateCryptoService(WorkType type)
        {
            return type == WorkType.Encryption ? (CryptoService)new Encryptor() : new Decryptor();
        }

        /// <summary>
        /// Raises Progress only when the whole percent rises. Example: a 2048-bit key gives
        /// 245-byte blocks when encrypting, so a 490-byte file reports 50 and then 100.
        /// </summary>
        protected void CalculateProgress(long length)
        {
            ProcessedBytes += Keysize;
            var old = CurrentPercent;
            CurrentPercent = (int)(ProcessedBytes / length * 100);
            if (CurrentPercent > old)
            {
                OnProgress(new ProgressEventArgs(CurrentPercent));
            }
        }
        
        /// <summary>
        /// Only clears the flag; the worker sees it at its next per-block check.
        /// </summary>
        public void Stop()
        {
            Working = false;
        }

        protected virtual void OnProgress(ProgressEventArgs e)
        {
            var handler = Progress;
            if (handler != null) handler(this, e);
        }

        protected virtual void OnCompleted(CompletedEventArgs e)
        {
            var handler = Completed;
            if (handler != null) handler(this, e);
        }

    }
}
