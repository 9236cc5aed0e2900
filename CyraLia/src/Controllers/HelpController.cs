/*
 * Serves the help pages: the index and About pages use views named by convention or by name, and
 * the steps page renders the shared Home/Steps view.
 */
using System;
using System.Web.Mvc;

using CyraLia.Models;
using EltaTor;

namespace CyraLia.Controllers
{
    public class HelpController : Controller
    {
        
        ///// <summary>
        ///// Displays the help index page.
        ///// </summary>
        ///// <returns>ActionResult</returns>
        public ActionResult Index()
        {
            return View();
        }

        public ActionResult About()
        {
            return View("About");
        }

        public ActionResult Steps()
        {
            // Uses an explicit view path so the Help controller can render the steps view kept
            // under Home.
            return View("Home/Steps");
        }
    }
}
