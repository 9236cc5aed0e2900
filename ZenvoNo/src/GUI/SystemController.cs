/*
 * Sends requests for the System index straight to the Log controller's ShowLog action, ignoring
 * both parameters.
 */
using System.Web.Mvc;
using EltaTor;

namespace ZenvoNo.GUI
{
    [ControllerExport(Name)]
    class SystemController : BaseController
    {
        public const string Name = "System";
        // GET: /System/
        public ActionResult Index(string criterium, int? scrollPos = null)
        {
            return RedirectToAction("ShowLog", "Log");
        }
    }
}
