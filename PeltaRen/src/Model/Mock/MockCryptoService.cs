/*
 * Mirrors CryptoService's factory methods, events and Working flag without any cryptography.
 * FromFile and FromString pick MockEncryptor or MockDecryptor and call initializers that do
 * nothing. Subclasses supply Start and Stop and raise events through OnProgress and OnCompleted.
 * Both copy the handler first, so an unsubscribe between the null check and the call does no harm.
 */
using System;
using PeltaRen.Model.Encryption;

namespace PeltaRen.Model.Mock
{
    abstract class MockCryptoService : ICryptoService
    {
        protected object lockObject;
        public abstract void Stop();
        public abstract void Start(string sourcePath, string targetPath);
        
        public event EventHandler<ProgressEventArgs> Progress;
        public event EventHandler<CompletedEventArgs> Completed;

        /// <summary>
        /// Only the subclasses set this, in Start and Stop.
        /// </summary>
        public bool Working { get; protected set; }

        public static ICryptoService FromFile(WorkType type, string str)
        {
            var service = CreateCryptoService(type);
            service.InitializeFromFile(str);
            return service;
        }

        public static ICryptoService FromString(WorkType type, string str)
        {
            var service = CreateCryptoService(type);
            service.InitializeFromString(str);
            return service;
        }


        private static MockCryptoService CreateCryptoService(WorkType type)
        {
            return type == WorkType.Encryption ? (MockCryptoService)new MockEncryptor() : new MockDecryptor();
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

        protected abstract void InitializeFromString(string str);
        protected abstract void InitializeFromFile(string filePath);
    }
}
