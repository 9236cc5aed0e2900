/*
 * MVC controller exported as "ProcessStatus". Index and GetPreferences render two Razor views from
 * the same SystemPreferences model. GetPreferencesJson answers POST requests with CPU and memory
 * only.
 */
using System.Web.Mvc;
using EltaTor;
using VeltaBex.SystemStatus;
using System;

namespace IxvaVia
{
    [ControllerExport("ProcessStatus")]
    internal class ProcessStatusController : BaseController
    {
        public const string ControllerName = "ProcessStatus";

        private ISystemStatusService systemStatusService;

		public ProcessStatusController()
		{
            // The proxy from CreateWCFService is made once per controller instance and shared by
            // all its actions.
            systemStatusService = CreateWCFService<ISystemStatusService>();
        }

        public ViewResult Index()
		{
            SystemPreferences model = systemStatusService.GetSystemPreferences();
            return View("~/GUI/Views/SystemStatus/ProcessStatus.cshtml", model);
        }

        public ViewResult GetPreferences()
		{
            SystemPreferences model = systemStatusService.GetSystemPreferences();
            return View("~/GUI/Views/SystemStatus/SystemPreferences.cshtml", model);
        }

        [System.Web.Mvc.HttpPost]
        public JsonResult GetPreferencesJson()
        {
            float cpu = systemStatusService.GetProcessCPUUsage();
            int mem = systemStatusService.GetProcessMemoryUsage();

            // Cpu uses the ProcessStatus view's "0.#" format, so 12.34 becomes "12.3" and 5.0
            // becomes "5".
            return Json(new
            {
                Cpu = String.Format("{0:0.#}", cpu),
                Mem = mem
            });
        }
	}
}
