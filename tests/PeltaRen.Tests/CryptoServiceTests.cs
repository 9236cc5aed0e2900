using System;
using System.IO;
using System.Threading;
using PeltaRen.Model.Encryption;
using Xunit;

namespace PeltaRen.Tests
{
    public class CryptoServiceTests
    {
        static bool Run(WorkType type, string keyPath, string source, string target)
        {
            var service = CryptoService.FromFile(type, keyPath);
            var done = new ManualResetEventSlim();
            bool result = false;
            service.Completed += (s, e) => { result = e.Result; done.Set(); };
            service.Start(source, target);
            Assert.True(done.Wait(30000));
            return result;
        }

        [Fact]
        public void EncryptedFileDecryptsWithItsPrivateKeyOnly()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                var keys = CryptoService.GenerateKeyPair();
                var otherKeys = CryptoService.GenerateKeyPair();
                File.WriteAllText(Path.Combine(dir, "public.xml"), keys.PublicKey);
                File.WriteAllText(Path.Combine(dir, "private.xml"), keys.PrivateKey);
                File.WriteAllText(Path.Combine(dir, "other.xml"), otherKeys.PrivateKey);
                // Under Mono a block decrypted with the wrong key often passes the padding check, so the file
                // spans enough blocks (about 33 of 2048 bits) that the wrong key cannot pass them all by chance.
                var data = new byte[8000];
                new Random(7).NextBytes(data);
                File.WriteAllBytes(Path.Combine(dir, "plain.bin"), data);

                Assert.True(Run(WorkType.Encryption, Path.Combine(dir, "public.xml"), Path.Combine(dir, "plain.bin"), Path.Combine(dir, "enc.bin")));
                Assert.NotEqual(data, File.ReadAllBytes(Path.Combine(dir, "enc.bin")));
                Assert.True(Run(WorkType.Decryption, Path.Combine(dir, "private.xml"), Path.Combine(dir, "enc.bin"), Path.Combine(dir, "dec.bin")));
                Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "dec.bin")));
                Assert.False(Run(WorkType.Decryption, Path.Combine(dir, "other.xml"), Path.Combine(dir, "enc.bin"), Path.Combine(dir, "bad.bin")));
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }
    }
}
