//This file contains a controller for the email sending function.

using System;
using System.Web.Mvc;
using EltaTor;

namespace CyraLiaPlugin
{
    /// <summary>
    /// Controller for email send buttons.
    /// </summary>
    [ControllerExport("SendDownloadLink")]
    public class SendDownloadLinkController : BaseController
    {
        #region Private Members.

        private readonly INotificationService notificationService;

        #endregion

        #region Constructor.

        /// <summary>
        /// Creates the service objects.
        /// </summary>
        public SendDownloadLinkController()
        {
            notificationService = CreateWCFService<INotificationService>();
        }

        #endregion

        #region Actions.

        /// <summary>
        /// AJAX request for sending an email.
        /// </summary>
        /// <param name="emailAddress">Email address to send the email to.</param>
        /// <param name="messageSubject">Message subject.</param>
        /// <param name="messageContent">Message content.</param>
        /// <returns>Result test string and email address.</returns>
        [Authorize]
        public ActionResult SendEmail(string emailAddress, string messageSubject, string messageContent)
        {
            return new JsonResult()
            {
                Data = new
                {
                    MessageResult = notificationService.SendEmail(emailAddress, messageSubject, messageContent),
                    EmailAddress = emailAddress
                }
            };
        }

        /// <summary>
        /// AJAX request for sending an email with the default messages.
        /// </summary>
        /// <param name="emailAddress">Email address to send the email to.</param>
        /// <returns>Result text string and email address.</returns>
        [AllowAnonymous]
        public ActionResult SendForgetPasswordEmail(string emailAddress)
        {
            // The link mailed is this server's sign-in page, at the address the request came in on;
            // a link the caller sends is not mailed.
            string href = new UriBuilder(Request.Url.Scheme, Request.ServerVariables["LOCAL_ADDR"], Request.Url.Port, Url.Action("Index", "Login")).Uri.ToString();
            return new JsonResult()
            {
                Data = new
                {
                    MessageResult = notificationService.SendForgetPasswordEmail(emailAddress, href),
                    EmailAddress = emailAddress
                }
            };
        }

        #endregion
    }
}
