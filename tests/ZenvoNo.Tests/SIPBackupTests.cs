using System;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex.Config.SIP;
using Xunit;
using ZenvoNo.Config.SIPBackup;

namespace ZenvoNo.Tests
{
    public class SIPBackupTests
    {
        [Fact]
        public void RegistrationsSavedOnStopAreRestoredOnStartUnlessExpired()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var accounts = ServiceLocator.GetService<ISIPExtensionConfigStore>();
                accounts.Add(new SIPExtensionInfo("101", "101", "secret", true));
                accounts.Add(new SIPExtensionInfo("102", "102", "secret", true));
                ServiceLocator.GetService<ISIPBackupConfigStore>().Save(new[] { Saved("101", DateTime.Now), Saved("102", DateTime.Now.AddHours(-2)) });
            });
            var backups = ServiceLocator.GetService<ISIPBackupConfigStore>();
            var extensions = ServiceLocator.GetService<IExtensionContainer>();

            Assert.IsAssignableFrom<ISIPExtension>(extensions.GetExtension("101"));
            Assert.Null(extensions.GetExtension("102"));
            pbx.Stop();

            var saved = Assert.Single(backups.GetAll());
            Assert.Equal("101", saved.ExtensionID);
            Assert.Equal("192.0.2.7", saved.RemoteEndPoint.Address);
            Assert.InRange(saved.Expires, 3500, 3600);

            pbx.Start();
            try
            {
                var restored = Assert.IsAssignableFrom<ISIPExtension>(extensions.GetExtension("101"));
                Assert.Equal(5062, restored.InstanceInfo.Transport.RemoteEndPoint.Port);
            }
            finally
            {
                pbx.Stop();
            }
        }

        /// <summary>A registration as the store keeps it, made an hour long at the given time.</summary>
        static SIPBackupConfig Saved(string id, DateTime registered)
        {
            var address = new SIPAddressConfig { UserName = id, Address = "192.0.2.7:5062" };
            return new SIPBackupConfig
            {
                ExtensionID = id, AuthName = id, Type = "SIP", Expires = 3600, LastRegisterDate = registered.ToString(),
                Identity = address, Contact = address, Protocol = Ozeki.Network.TransportType.Udp,
                LocalEndPoint = new SIPEndpointBackupConfig { Address = "192.0.2.1", Port = 5060 },
                RemoteEndPoint = new SIPEndpointBackupConfig { Address = "192.0.2.7", Port = 5062 },
            };
        }
    }
}
