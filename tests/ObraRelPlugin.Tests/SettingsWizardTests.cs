using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using CalroLor;
using EltaTor.Config;
using GarmeNia;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using ICSharpCode.SharpZipLib.Zip;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ObraRelPlugin.Tests
{
    public class SettingsWizardTests
    {
        /// <summary>
        /// The wizard's services composed as the service host does, over an empty Settings folder.
        /// </summary>
        private static void Start()
        {
            var settings = Path.Combine(LocationHelper.InstallDirectory, "Settings");
            if (Directory.Exists(settings))
                Directory.Delete(settings, true);
            var store = Type.GetType("EltaTor.Config.WebServerConfigStore, CyraLiaPlugin", true);
            var catalog = new TypeCatalog(typeof(SettingsManager), typeof(LocationHelper), typeof(EventNotificationManager), typeof(Zipper), store);
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(new CompositionContainer(catalog)));
        }

        [Fact]
        public void GetDefaultPortGivesTheFirstPlainBindingOfThePbxSite()
        {
            Start();
            Assert.Equal(7777, new SettingsWizardService().GetDefaultPort());

            ServiceLocator.GetService<IWebServerConfigStore>().AddOrModify(
                new WebServerConfig("PBX", new List<BindingInfo> { new BindingInfo(8443, true), new BindingInfo(7790, false) }));

            Assert.Equal(7790, new SettingsWizardService().GetDefaultPort());
        }

        [Fact]
        public void GeneratePackageZipsTheUserDetailsEncrypted()
        {
            Start();
            var details = new UserDetailsSettings("Example Ltd", "5550100", "office@example.com", "Hungary", "Doe", "Jane");

            var zipPath = new SettingsWizardService().GeneratePackage(details, "admin@example.com");

            Assert.False(Directory.Exists(Path.Combine(LocationHelper.InstallDirectory, "user_details")));
            using (var zip = new ZipFile(zipPath))
            {
                var entry = zip.Cast<ZipEntry>().Single();
                Assert.Equal("info.txt", entry.Name);
                Assert.True(entry.IsCrypted);
            }
        }
    }
}
