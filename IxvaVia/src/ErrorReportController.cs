/*
 * Forwards browser requests about error reports to an IErrorReportingGUIService obtained from
 * CreateWCFService. The expected flow is: Generate starts a background build, GetGenerationState
 * is polled, then GetGeneratedFile downloads the archive or UploadGeneratedFile starts a
 * background upload whose outcome CheckUploadState polls.
 */
using EltaTor;

namespace IxvaVia
{
    using System.Web.Mvc;

    [ControllerExport("ErrorReport")]
    class ErrorReportController : BaseController
    {
        public ActionResult Index()
        {
            return View("~/GUI/Views/ErrorReport/Index.cshtml");
        }

        /// <summary>
        /// Returns as soon as the service call returns; the package is built on a background task,
        /// so progress must be polled.
        /// </summary>
        public void Generate(string id, string userInfo)
        {
            var service = CreateWCFService<IErrorReportingGUIService>();
            service.GenerateReportPackage(id, userInfo);
        }

        public JsonResult GetGenerationState(string id)
        {
            var service = CreateWCFService<IErrorReportingGUIService>();
            // For an id the generator does not know, state is null.
            var result = new { state = service.GetCurrentGenerationState(id) };
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        public ActionResult GetGeneratedFile(string id)
        {
            var contentType = "application/zip";

            var service = CreateWCFService<IErrorReportingGUIService>();
            // The path and the download name are both recomputed from the id in this request, not
            // remembered from generation.
            var result = new FilePathResult(service.GetGeneratedFile(id), contentType);

            result.FileDownloadName = ErrorReportHelper.GetFileNameById(id);
            return result;
        }

        public JsonResult UploadGeneratedFile(string id)
        {
            var service = CreateWCFService<IErrorReportingGUIService>();
            service.UploadGeneratedFile(id);

            // The upload itself runs in the background, so an empty string only means the upload
            // was started.
            return Json(string.Empty, JsonRequestBehavior.AllowGet);
        }

        public JsonResult CheckUploadState(string id)
        {
            var service = CreateWCFService<IErrorReportingGUIService>();
            var result = service.CheckUploadState(id);
            return Json(result, JsonRequestBehavior.AllowGet);
        }
    }
}
