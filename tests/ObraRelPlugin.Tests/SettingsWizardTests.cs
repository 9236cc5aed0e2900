using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Windows.Forms;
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
            var users = Type.GetType("ZenvoNo.Config.UserConfigStore, ZenvoNo", true);
            var catalog = new TypeCatalog(typeof(SettingsManager), typeof(LocationHelper), typeof(EventNotificationManager), typeof(Zipper), store, users);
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
        public void OnAFreshInstallTheWizardsFirstStepCreatesTheAdminAccount()
        {
            Start();
            // WinForms under Mono needs an X display: without one, an Xvfb of the test's own.
            Process xvfb = null;
            if (Environment.GetEnvironmentVariable("DISPLAY") == null)
            {
                xvfb = Process.Start(new ProcessStartInfo("Xvfb", "-displayfd 1 -nolisten tcp") { UseShellExecute = false, RedirectStandardOutput = true });
                Environment.SetEnvironmentVariable("DISPLAY", ":" + xvfb.StandardOutput.ReadLine());
            }
            var host = new ServiceHost(typeof(SettingsWizardService));
            host.AddServiceEndpoint(typeof(ISettingsWizardService), new NetTcpBinding(), "net.tcp://localhost:32103/" + typeof(ISettingsWizardService).FullName);
            host.Open();
            try
            {
                var step = new ObraRel.Step1_A();
                bool upgradeAsked = false;
                step.MessageBoxWithUpdate.Shown += (s, e) => { upgradeAsked = true; step.MessageBoxWithUpdate.Close(); };
                using (var form = new Form { Controls = { step } })
                {
                    form.Show();
                    step.TestingIsRegistered();
                    foreach (var field in new[] { "Step1A_TB_Pwd=Secret12", "Step1A_TB_PwdAgain=Secret12", "Step1_TB_FirstName=Ada", "Step1A_TB_Email=ada@example.com" })
                        step.Controls.Find(field.Split('=')[0], false)[0].Text = field.Split('=')[1];
                    var next = (Button)step.Controls.Find("Step1A_BUT_Next", false)[0];

                    Assert.False(upgradeAsked);
                    Assert.True(next.Enabled);
                    next.PerformClick();
                    Assert.Equal("admin", step.GetUserName());
                }
            }
            finally
            {
                host.Abort();
                if (xvfb != null)
                    xvfb.Kill();
            }

            var admin = ServiceLocator.GetService<VeltaBex.IUserConfigStore>().Get("admin");
            Assert.Equal("Ada", admin.ContactDetails.FirstName);
            Assert.Equal("007", admin.AccessProfileId);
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
