using VeltaBex.GUI.MessageQueue;
using EltaTor;
using System.Web.Mvc;
using VeltaBex.Message;

namespace ZenvoNo.GUI.Composer
{
    [ControllerExport("Composer")]
    public class ComposerController : BaseController
    {

        public const string Name = "Composer";

        private IComposerGUIService _guiService;
        private IMessageManagerGUIService _messageManagerGuiService;

        public ComposerController()
        {
            // Both services are created per controller instance, so each request gets new WCF
            // proxies.
            this._guiService = CreateWCFService<IComposerGUIService>();
            this._messageManagerGuiService = CreateWCFService<IMessageManagerGUIService>();
        }

        /// <summary>
        /// Create a new composer ui model
        /// </summary>
        /// <param name="destination">The recipient address</param>
        /// <param name="source">The sender address</param>
        /// <param name="messageType">The message type</param>
        /// <returns></returns>
        public ActionResult Index(string destination, string source, string messageType)
        {
            // Query values override the model; a missing value sets that field to null.
            ComposerGUIModel model = this._guiService.GetGUIModel();
            model.Destination = destination;
            model.MessageType = messageType;
            model.Source = source;
            return View("~/GUI/Views/Composer/Index.cshtml", model);
        }

        /// <summary>
        /// Enqueues a message built from the POST data.
        /// </summary>
        /// <param name="props">The POST data sent by the GUI</param>
        /// <returns>The parameters for the GUI</returns>
        [HttpPost]
        public JsonResult EnqueueMessage(FormCollection props)
        {
            string TargetMessageProvider = props["destination"];
            if (string.IsNullOrEmpty(TargetMessageProvider))
            {
                // Falls back to messageDestination when destination is missing or empty.
                TargetMessageProvider = props["messageDestination"];
            }
            // Missing form fields are passed on as null.
            var result = _messageManagerGuiService.EnqueueMessage(
                props["messageType"],
                props["from"],
                props["to"],
                props["messageData"],
                props["subject"],
                TargetMessageProvider,
                props["source"]);

            return Json(new
            {
                MessageID = result.Id,
                Status = result.Status.ToString()
            });
        }

        /// <summary>
        /// Get the message details with its message history.
        /// </summary>
        /// <param name="messageId">The message ID</param>
        /// <returns>GUI parameters object containing message details</returns>
        public JsonResult GetMessageDetails(string messageId)
        {
            if (string.IsNullOrEmpty(messageId))
            {
                // An empty object tells the GUI there is nothing to show, both for a missing ID
                // and an unknown message.
                return Json(new { });
            }

            MongoDBMessage message = this._messageManagerGuiService.GetMessageFromMessageID(messageId);

            if (message == null)
            {
                return Json(new { });
            }
            else
            {
                return Json(new
                {
                    Source = message.From,
                    Destination = message.To,
                    Subject = message.Subject,
                    MessageText = message.MessageText,
                    MessageHistory = message.GetMessageHistory()
                });
            }
        }
    }
}
