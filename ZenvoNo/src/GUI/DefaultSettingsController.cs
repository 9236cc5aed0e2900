/*
 * Exposes four MVC actions that each forward one settings change to the PBX GUI service and return
 * an empty response. The service proxy is created once in the constructor and used by all actions.
 */
using System.Web.Mvc;
using VeltaBex.GUI;

namespace ZenvoNo.GUI
{
    [EltaTor.ControllerExport("DefaultSettings")]
    class DefaultSettingsController : EltaTor.BaseController
    {
        public const string Name = "DefaultSettings";
        private IPBXGUIService gService;

        public DefaultSettingsController()
            : base()
        {
            gService = base.CreateWCFService<IPBXGUIService>();
        }

        public ActionResult DisableNetworkCapturing()
        {
            gService.DisableNetworkCapturing();
            return new EmptyResult();
        }

        public ActionResult DisableDebugLogging()
        {
            // Debug logging is turned off by resetting the system log level to its default.
            gService.SetDefaultSystemLogLevel();
            return new EmptyResult();
        }

        public ActionResult DisableLearningMode()
        {
            gService.DisableLearningMode();
            return new EmptyResult();
        }

        public ActionResult EnableTLS()
        {
            gService.EnableTLS();
            return new EmptyResult();
        }
    }
}
