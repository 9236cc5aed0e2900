/*
 * Serves the home page and its notification area. Each notification action opens its own PBX GUI
 * WCF service: GetNotifications renders the current entries as a partial, and
 * PermanentlyHideGuiNotificaiton hides one notification for an extension and answers with JSON.
 */
using System;//for String class
using System.Collections.Generic; //for List class
using System.Linq; //for where function
using System.Web.Mvc; //for Web MVC

using EltaTor.Templates.Notifications;

using VeltaBex.GUI; //for IPBXGUIService

using EltaTor;

namespace CyraLia.Controllers
{
    /// <summary>
    /// Class for handling Home page
    /// </summary>
    public class HomeController : BaseController
    {
        /// <summary>
        /// Displays the Home page.
        /// </summary>
        /// <returns>ActionResult</returns>
        public ActionResult Index()
        {
            return View("Index");
        }

        public ActionResult GetNotifications()
        {

            GeneralNotificationModel notifications = new GeneralNotificationModel();
            IPBXGUIService pbxGUIService = this.CreateWCFService<IPBXGUIService>();

            List<NotificationEntry> entries = pbxGUIService.GetNotifications();

            // An empty list is not assigned, so the model keeps whatever default Notifications
            // value it was constructed with.
            if (entries.Count != 0)
            {
                notifications.Notifications = entries;
            }

            return PartialView("Notifications/Layout", notifications);
        }

        public ActionResult PermanentlyHideGuiNotificaiton(string extensionid, string GuiNotificiationId)
        {
            IPBXGUIService pbxGUIService = this.CreateWCFService<IPBXGUIService>();

             // The id arrives as the enum member's name; a name that is not a NotificationIds
             // member makes Enum.Parse throw.
             NotificationIds notificationId = (NotificationIds)Enum.Parse(typeof(NotificationIds), GuiNotificiationId);
             pbxGUIService.PermanentlyHideGuiNotificatin(extensionid, notificationId);

            // The JsonResult keeps MVC's default DenyGet behaviour, so this answer is only served
            // to non-GET requests.
            return new JsonResult { Data = new { IsHidden = true } };
        }
    }
}
