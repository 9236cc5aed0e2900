using System;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using EltaTor;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Xunit;

namespace CyraLiaPlugin.Tests
{
    public class UpgradeServiceTests
    {
        [Fact]
        public void UpgradeReadsTheVersionFromTheConfiguredServerAndDownloadsTheInstaller()
        {
            var resolver = new MockServiceResolver();
            resolver.AddDependency<ILocationHelper>(() => new LocationHelper());
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(resolver);
            using (var server = new HttpListener())
            {
                server.Prefixes.Add("http://localhost:32105/upgrade/");
                server.Start();
                new Thread(() =>
                {
                    while (server.IsListening)
                    {
                        var context = server.GetContext();
                        var body = Encoding.UTF8.GetBytes(context.Request.Url.AbsolutePath.EndsWith("version")
                            ? "<VersionInfo><Version>99.1</Version><InstallUrl>http://localhost:32105/upgrade/setup.zip</InstallUrl></VersionInfo>"
                            : "installer");
                        context.Response.ContentLength64 = body.Length;
                        context.Response.OutputStream.Write(body, 0, body.Length);
                        context.Response.Close();
                    }
                }) { IsBackground = true }.Start();

                var upgrade = new UpgradeService();
                var version = upgrade.GetVersionInfo();
                Assert.Equal(new Version(99, 1), version.UpgradeVersion);

                upgrade.StartUpgrade(version);
                for (int i = 0; i < 50 && upgrade.GetUpgradeState() != "Download completed."; i++)
                {
                    Thread.Sleep(100);
                }
                Assert.Equal("Download completed.", upgrade.GetUpgradeState());
                Assert.Equal("installer", File.ReadAllText(Path.Combine(new LocationHelper().GetInstallDirecoryLocation(), "Installers", "setup.zip")));
                upgrade.ResetUpgrade();
            }
        }
    }
}
