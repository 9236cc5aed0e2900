using System.Collections.Generic;
using System.ComponentModel.Composition;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex;
using VeltaBex.Config.PBX;
using VeltaBex.Config.SIP;
using VeltaBex.Helpers;
using Xunit;

namespace ZenvoNo.Tests
{
    public class RegistrationAndNumberingTests
    {
        [Fact]
        public void RegistrationFindsEnabledAccountsOfTheStoreAndOfPluginProvidersButNotDisabledOnes()
        {
            Pbx.Start(new[] { typeof(global::ZenvoNo.SIPRegAuthManager), typeof(global::ZenvoNo.Config.SIPExtensionConfigStore), typeof(global::ZenvoNo.Config.UserConfigStore) });
            var store = ServiceLocator.GetService<ISIPExtensionConfigStore>();
            store.Add(new SIPExtensionInfo("101", "101", "secret101", true));
            store.Add(new SIPExtensionInfo("102", "102", "secret102", false));
            var manager = ServiceLocator.GetService<ISIPRegAuthManager>();
            manager.AddRegAuthProvider(new PluginAccounts());

            Assert.Equal("secret101", manager.GetSIPExtensionInfo("101").Password);
            Assert.Null(manager.GetSIPExtensionInfo("102"));
            Assert.Null(manager.GetSIPExtensionInfo("103"));
            Assert.Equal("db-secret", manager.GetSIPExtensionInfo("8000").Password);
            Assert.False(manager.IsExtensionConfigured("102"));
            Assert.Equal(new[] { "101", "102", "8000" }, manager.GetConfiguredExtensions().ToArray());
        }

        [Fact]
        public void FirstFreeExtensionNumberSkipsReservedNumbers()
        {
            var container = Pbx.Start(new[] { typeof(global::ZenvoNo.NumberingService), typeof(global::ZenvoNo.Reservation.ReservationContainer), typeof(global::ZenvoNo.Config.PBXConfigStore) });
            container.ComposeExportedValue<IReservationDataProvider>(new Reserved("1000", "1001"));
            container.ComposeExportedValue<IReservationDataProvider>(new Reserved("1002", "9999"));
            var config = ServiceLocator.GetService<IPBXConfigStore>().Settings;
            config.ExtensionNameLength = 4;
            config.ExtensionNameFirstValue = 1000;
            ServiceLocator.GetService<IPBXConfigStore>().Settings = config;

            var numbering = ServiceLocator.GetService<INumberingService>();
            Assert.Equal("1003", numbering.GetFirstAvailableID(NumberAllocateDirection.Bottom));
            Assert.Equal("9998", numbering.GetFirstAvailableID(NumberAllocateDirection.Top));
        }

        class Reserved : IReservationDataProvider
        {
            private readonly string[] ids;
            public Reserved(params string[] ids) { this.ids = ids; }
            public List<string> GetReservedIDs() { return new List<string>(ids); }
        }

        class PluginAccounts : IRegAuthProvider
        {
            public ISIPExtensionInfo GetSIPExtensionInfo(string username) { return username == "8000" ? new SIPExtensionInfo("8000", "8000", "db-secret", true) : null; }
            public bool IsExtensionConfigured(string username) { return username == "8000"; }
            public List<string> GetConfiguredExtensions() { return new List<string> { "8000" }; }
            public void RegAuthenticationAccepted(ISIPExtension extension, ISIPExtensionInfo extCfg) { }
        }
    }
}
