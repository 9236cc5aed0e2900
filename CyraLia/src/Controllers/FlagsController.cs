/*
 * Serves flag PNG images by name from the site's Content/_images/flags folder. It redirects to the
 * home page when the name is empty or does not resolve to an existing file inside that folder.
 */
using System;
using System.Web;
using System.Web.Mvc;
using EltaTor;
using System.IO;

namespace CyraLia.Controllers
{
    [ControllerExport("Flags")]
    public class FlagsController : Controller
    {
        #region Fields

        private string _flagsPath;

        public const string Name = "Flags";

        #endregion
        #region Constructor

        public FlagsController()
        {
            _flagsPath = System.Web.HttpContext.Current.Server.MapPath("~/Content/_images/flags");
        }

        #endregion

        public ActionResult Flag(string flagname)
        {
            if (string.IsNullOrEmpty(flagname))
            {
                return Redirect("/Home/Index");
            }
            // File names are upper-cased with a lower-case ".png", which is appended when the name
            // does not already end in "png".
            flagname = flagname.ToUpper();
            // Example: de gives DE.png, and de.PNG becomes DE.PNG, which is cut back to DE.png.
            if (!flagname.EndsWith("png", StringComparison.OrdinalIgnoreCase))
                flagname += ".png";
            else
                flagname = flagname.Remove(flagname.Length - 3) + "png";
            var flagFile = Path.GetFullPath(Path.Combine(_flagsPath, flagname));
            // The trailing separator stops a sibling folder such as flags2 from passing the prefix
            // test. Names like ../x resolve outside the folder and are redirected.
            var flagsRoot = Path.GetFullPath(_flagsPath).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            if (flagFile.StartsWith(flagsRoot, StringComparison.OrdinalIgnoreCase) && System.IO.File.Exists(flagFile))
            {
                // An existing Content-Disposition header is kept.
                if (Response.Headers["Content-Disposition"] == null) Response.Headers["Content-Disposition"] = string.Format("filename={0}", Path.GetFileName(flagFile));
                return new FilePathResult(flagFile, "image/png");
            }
            else
                return Redirect("/Home/Index");
        }
    }
}
