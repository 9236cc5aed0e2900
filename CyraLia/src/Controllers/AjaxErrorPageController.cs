/*
 * Renders the AjaxErrorPage view with the message as model. The object cast selects the model
 * overload rather than the master-name one.
 */
using System.Web.Mvc;


namespace CyraLia.Controllers
{
    public class AjaxErrorPageController : Controller
    {
        public ActionResult Index(string message)
        {
            return View("AjaxErrorPage", (object)message);
        }
    }
}
