using System;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Xunit;

namespace EltaTor.Tests
{
    public class AttachmentTests
    {
        /// <summary>The web server's stand-in: a virtual path maps into the site folder.</summary>
        class Site : SimpleWorkerRequest
        {
            private readonly string folder;
            public Site(string folder) : base("/", folder, "", "", TextWriter.Null) { this.folder = folder; }
            public override string MapPath(string path) { return Path.Combine(folder, path.TrimStart('/')); }
        }

        /// <summary>The GUI site lives in Plugins/GUI of the install; an attachment the service stored in the install's Content/Attachments is found by its name, and a name cannot lead out of that folder.</summary>
        [Fact]
        public void AnAttachmentIsFoundWhereTheServiceStoresIt()
        {
            var install = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            var site = Path.Combine(install, "Plugins", "GUI") + Path.DirectorySeparatorChar;
            Directory.CreateDirectory(site);
            Directory.CreateDirectory(Path.Combine(install, "Content", "Attachments"));
            File.WriteAllText(Path.Combine(install, "Content", "Attachments", "id_report.txt"), "report");
            File.WriteAllText(Path.Combine(install, "secret.txt"), "secret");
            AppDomain.CurrentDomain.SetData(".appPath", site);
            AppDomain.CurrentDomain.SetData(".appVPath", "/");
            HttpContext.Current = new HttpContext(new Site(site));

            Assert.Equal("report", File.ReadAllText(AttachmentUtility.GetPhysicalPath("id_report.txt")));
            Assert.Null(AttachmentUtility.GetPhysicalPath("../../secret.txt"));
        }
    }
}
