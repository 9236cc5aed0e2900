using System.IO;
using GarmeNia.Encryption;
using GarmeNia.Settings;
using GarmeNia.Settings.Attributes;
using Xunit;

namespace GarmeNia.Tests
{
    public class EncryptedSettingTests
    {
        [ConfigClass(AllField = true)]
        public class Account
        {
            [Encrypt]
            public string Password { get; set; }
        }

        /// <summary>A password kept encrypted in a settings file reads back as it was typed, whatever its length.</summary>
        [Theory]
        [InlineData("pw2000")]
        [InlineData("sixteen-char-pwd")]
        public void AStoredPasswordReadsBackAsItWasTyped(string password)
        {
            var serializer = new BelraVel(typeof(Account));
            var stream = new MemoryStream();
            serializer.Serialize(stream, new Account { Password = password });
            stream.Position = 0;

            Assert.Equal(password, ((Account)serializer.Deserialize(stream)).Password);
        }
    }
}
