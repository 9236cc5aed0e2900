using System;
using System.Collections.Generic;
using System.IO;
using GarmeNia.Encryption;
using VeltaBex.Config.EncryptionKeys;
using VeltaBex.GUI.EncryptionKeys;
using ZenvoNo.Config;
using ZenvoNo.GUI.EncryptionKeys;
using System.Net;
using System.Runtime.Serialization;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.SIP.Authentication;
using Xunit;
using ZenvoNo.GUI.Security.Blacklist;
using ZenvoNo.GUI.Security.BlacklistEntry;
using ZenvoNo.GUI.Security.Interfaces;
using ZenvoNo.GUI.Security.SecurityIncidents;
using ZenvoNo.Security;

namespace ZenvoNo.Tests
{
    public class SecurityTests
    {
        [Fact]
        public void RepeatedFailedAuthenticationBlacklistsTheAddressForTheConfiguredTime()
        {
            Pbx.Start(new[] { typeof(SIPSecurityService), typeof(SecurityConfigStore), typeof(BlacklistConfigStore) });
            var settings = ServiceLocator.GetService<ISecurityConfigStore>().Settings;
            settings.Enabled = true;
            settings.FailedAuthenticationRequests = 3;
            settings.BackListIntervalInMinutes = 30;
            ServiceLocator.GetService<ISecurityConfigStore>().Settings = settings;
            var security = ServiceLocator.GetService<ISIPSecurityService>();
            var attacker = new Phone("101", "192.0.2.10");
            var neighbour = new Phone("102", "192.0.2.11");

            security.AuthenticationFailed(attacker);
            security.AuthenticationFailed(attacker);
            security.AuthenticationFailed(neighbour);
            Assert.False(security.IsBlocked(attacker));

            security.AuthenticationFailed(attacker);
            BlacklistEntryConfig entry;
            Assert.True(security.IsBlocked("192.0.2.10", out entry));
            Assert.InRange(entry.ExpirationDate, DateTime.Now.AddMinutes(28), DateTime.Now.AddMinutes(30));
            Assert.False(security.IsBlocked(neighbour));
        }

        [Fact]
        public void ABlacklistRangeAcross128BlocksTheAddressesInIt()
        {
            var entry = new BlacklistEntryConfig("Range", new List<string> { "100.0.0.0-200.255.255.255" }, DateTime.Now.AddHours(1), "");
            Assert.True(entry.Contains("192.0.2.10"));
            Assert.False(entry.Contains("203.0.113.1"));
        }

        class Phone : ISIPExtension
        {
            public Phone(string id, string address)
            {
                ExtensionID = id;
                InstanceInfo = new SIPInstanceInfo();
                InstanceInfo.Transport.RemoteEndPoint = new IPEndPoint(IPAddress.Parse(address), 5060);
            }
            public string ExtensionID { get; private set; }
            public string Type { get { return "SIP"; } }
            public string AuthName { get { return ExtensionID; } }
            public SIPInstanceInfo InstanceInfo { get; private set; }
            public SIPExtensionBaseConfig BaseConfig { get { return null; } }
            public AuthenticationResult CheckPassword(string authName, string password, RequestAuthenticationInfo info) { return new AuthenticationResult(false); }
            public void OnMessageReceived(Message message) { }
        }

        [Fact]
        public void AGeneratedKeyPairEncryptsWithTheStoredPublicKeyForItsPrivateKeyOnly()
        {
            Pbx.Start(new[] { typeof(EncryptionKeysService), typeof(EncryptionKeysConfigStore) });
            var service = ServiceLocator.GetService<IEncryptionKeysService>();
            var keys = service.GenerateKeyPair();
            Assert.True(service.Add(new EncryptionKey("k1", "recordings", keys.PublicKey)));
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            var data = new byte[3000];
            new Random(5).NextBytes(data);
            File.WriteAllBytes(Path.Combine(dir, "call.wav"), data);

            Assert.True(Crypt(WorkType.Encryption, service.Get("k1").EncryptedKey, Path.Combine(dir, "call.wav"), Path.Combine(dir, "call.enc")));
            Assert.NotEqual(data, File.ReadAllBytes(Path.Combine(dir, "call.enc")));
            Assert.True(Crypt(WorkType.Decryption, keys.PrivateKey, Path.Combine(dir, "call.enc"), Path.Combine(dir, "call.dec")));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(dir, "call.dec")));
            Assert.False(Crypt(WorkType.Decryption, service.GenerateKeyPair().PrivateKey, Path.Combine(dir, "call.enc"), Path.Combine(dir, "bad.dec")));
            Directory.Delete(dir, true);
        }

        /// <summary>A request to a site whose files are in the given folder: its virtual paths map into that folder.</summary>
        class Site : HttpContextBase
        {
            class Files : HttpServerUtilityBase
            {
                public string Folder;
                public override string MapPath(string path) { return Path.Combine(Folder, path.TrimStart('~', '/')); }
            }
            private readonly Files files;
            public Site(string folder) { files = new Files { Folder = folder }; }
            public override HttpServerUtilityBase Server { get { return files; } }
        }

        /// <summary>The encryption key form's controller over the key store in process, made without its constructor, which opens WCF channels.</summary>
        class KeyForm : EncryptionKeysFormGeneratorController
        {
            public static KeyForm Create(IEncryptionKeysService keys, string site)
            {
                var form = (KeyForm)FormatterServices.GetUninitializedObject(typeof(KeyForm));
                form.GUIService = keys;
                form.ControllerContext = new ControllerContext(new RequestContext(new Site(site), new RouteData()), form);
                return form;
            }
        }

        // The key form reads the key file that its upload field put in the site's uploads folder; a path to a file
        // elsewhere on the server, posted in that field, is not read, and the key is refused as having no key.
        [Fact]
        public void TheKeyFormReadsOnlyAKeyFileInTheUploadsFolder()
        {
            Pbx.Start(new[] { typeof(EncryptionKeysService), typeof(EncryptionKeysConfigStore) });
            var keys = ServiceLocator.GetService<IEncryptionKeysService>();
            string site = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(site, "Content", "Uploads"));
            string publicKey = keys.GenerateKeyPair().PublicKey;
            File.WriteAllText(Path.Combine(site, "Content", "Uploads", "1_key.pem"), publicKey);
            File.WriteAllText(Path.Combine(site, "key.pem"), publicKey);
            Func<string, string, object> post = (id, keyPath) => KeyForm.Create(keys, site).Receive(new FormCollection(HttpUtility.ParseQueryString(
                "action=add&Name=" + id + "&ID=" + id + "&EncryptedKey=&KeyPath=" + HttpUtility.UrlEncode(keyPath)))).Data;

            post("uploaded", Path.Combine(site, "Content", "Uploads", "1_key.pem"));
            var refused = post("elsewhere", Path.Combine(site, "key.pem"));

            Assert.Equal(publicKey, keys.Get("uploaded").EncryptedKey);
            Assert.Null(keys.Get("elsewhere"));
            Assert.NotNull(refused.GetType().GetProperty("ValidationResults"));
            Directory.Delete(site, true);
        }

        static bool Crypt(WorkType type, string key, string source, string target)
        {
            var crypto = CryptoService.FromString(type, key);
            var done = new System.Threading.ManualResetEventSlim();
            bool result = false;
            crypto.Completed += (s, e) => { result = e.Result; done.Set(); };
            crypto.Start(source, target);
            Assert.True(done.Wait(30000));
            return result;
        }
    }
}