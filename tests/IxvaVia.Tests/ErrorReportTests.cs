using System.IO;
using System.Linq;
using GarmeNia;
using ICSharpCode.SharpZipLib.Zip;
using IxvaVia;
using PluginTests;
using Xunit;

namespace IxvaVia.Tests
{
    public class ErrorReportTests
    {
        [Fact]
        public void GenerateReportPackageZipsTheSettingsAndTheSystemInformation()
        {
            Engine.Start();
            var settings = Path.Combine(LocationHelper.InstallDirectory, "Settings");
            Directory.CreateDirectory(settings);
            foreach (var folder in new[] { "Database", "Logs/Packet", "Logs/System" })
                Directory.CreateDirectory(Path.Combine(LocationHelper.InstallDirectory, folder));
            File.WriteAllText(Path.Combine(settings, "HttpSettings.xml"), "<HttpSettings />");
            var service = new ErrorReportingGUIService();

            service.GenerateReportPackage("r1", "Jane Doe, jane@example.com");

            Assert.True(Engine.WaitFor(() => service.GetCurrentGenerationState("r1") == "Success", 30000), service.GetCurrentGenerationState("r1"));
            using (var zip = new ZipFile(service.GetGeneratedFile("r1")))
            {
                var names = zip.Cast<ZipEntry>().Select(e => e.Name.Replace('\\', '/')).ToList();
                Assert.Contains(names, n => n.EndsWith("Settings/HttpSettings.xml"));
                Assert.Contains(names, n => n.EndsWith("info.txt"));
            }
        }

        // An installation that never captured packets has no packet log folder; the report is made without it.
        [Fact]
        public void GenerateReportPackageWorksWithoutAPacketLogFolder()
        {
            Engine.Start();
            foreach (var folder in new[] { "Settings", "Database", "Logs/System" })
                Directory.CreateDirectory(Path.Combine(LocationHelper.InstallDirectory, folder));
            var packets = Path.Combine(LocationHelper.InstallDirectory, "Logs/Packet");
            if (Directory.Exists(packets))
                Directory.Delete(packets, true);
            var service = new ErrorReportingGUIService();

            service.GenerateReportPackage("r2", "Jane Doe, jane@example.com");

            Assert.True(Engine.WaitFor(() => service.GetCurrentGenerationState("r2") == "Success", 30000), service.GetCurrentGenerationState("r2"));
        }
    }
}
