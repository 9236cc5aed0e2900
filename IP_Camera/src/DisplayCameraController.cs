/*
 * MVC controller for the live camera page. Index renders the viewer with the server's own address
 * and the camera extension's id. The POST actions pass the extension id and call id unchanged to
 * the WCF GUI service, which the constructor creates, to read camera attributes or send PTZ
 * commands.
 */
using System;
using System.Web.Mvc;
using IP_Camera;
using VeltaBex;
using VeltaBex.GUI.Extension;
using EltaTor;

namespace IP_Camera
{
    [ControllerExport("DisplayCamera")]
    class DisplayCameraController : BaseController
    {
        public const string Name = "DisplayCamera";

        private readonly IIPCameraGUIService ipCameraGuiService;

        public DisplayCameraController()
        {
            ipCameraGuiService = CreateWCFService<IIPCameraGUIService>();
        }

        public ActionResult Index(string id)
        {
            string url = Request.ServerVariables["LOCAL_ADDR"];
            if (url == "::1")
                url = "127.0.0.1";

            return View("~/GUI/Views/ShowIPCamera.cshtml", new { PBXAddress = url, IPCameraPhoneNumber = id });
        }

        [HttpPost]
        public JsonResult GetCameraAttributes(string extensionId, string callId)
        {
            try
            {
                var attr = ipCameraGuiService.GetCameraAttributes(extensionId, callId);
                return Json(new
                {
                    data = attr
                });
            }
            catch (Exception){}

            // Reached only when the service call throws, so the response then carries no JSON
            // body.
            return null;
        }

        [HttpPost]
        public void MoveCamera(string extensionId, string callId, string moveDirection)
        {
            Ozeki.Media.IPCamera.PTZ.MoveDirection dir;
            // An unparsable direction string is ignored, and no command is sent.
            if (Enum.TryParse(moveDirection, out dir))
            {
                ipCameraGuiService.MoveCamera(extensionId, callId, dir);
            }
        }

        [HttpPost]
        public void SetHomePosition(string extensionId, string callId)
        {
            ipCameraGuiService.SetHomePosition(extensionId, callId);
        }

        [HttpPost]
        public void GoToHomePosition(string extensionId, string callId)
        {
            ipCameraGuiService.GoToHomePosition(extensionId, callId);
        }
    }

}
