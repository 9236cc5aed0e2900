using System.IO;
using System.Net;
using System.Web.Mvc;
using EltaTor;
using GarmeNia.Util;

namespace CyraLia.Controllers
{
    /// <summary>
    /// Takes the file that Scripts/uploadFile.js posts from a page's file field into the uploads
    /// folder and answers with its stored name, which the page's form then posts in the field's
    /// place (UploadUtility.GetPhysicalPath resolves it).
    /// </summary>
    public class UploadController : Controller
    {
        [HttpPost]
        public ActionResult Index()
        {
            if (Request.Files.Count == 0)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }

            // The id prefix keeps two uploads of the same file name apart.
            var file = Request.Files[0];
            string name = UniqueIdGenerator.GenerateId() + "_" + Path.GetFileName(file.FileName);
            string path = Server.MapPath(UploadUtility.GetVirtualPath(name));
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            file.SaveAs(path);
            return Content(name);
        }
    }
}
