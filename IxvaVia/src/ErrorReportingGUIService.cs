/*
 * Exposes the generator, helper and sender as WCF operations called from the web controller.
 */
using GarmeNia;
using GarmeNia.WCF;
using System.ServiceModel;

namespace IxvaVia
{
    /// <summary>
    /// A new instance is created per call, which is harmless because all report state is held in
    /// static members of the generator and sender.
    /// </summary>
    [WCFService(typeof(ErrorReportingGUIService), typeof(IErrorReportingGUIService))]
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall)]
    class ErrorReportingGUIService : IErrorReportingGUIService
    {
        public void GenerateReportPackage(string id, string userInfo)
        {
            ErrorReportGenerator.GenerateReportPackage(id, userInfo);
        }

        public string GetCurrentGenerationState(string id)
        {
            return ErrorReportGenerator.GetCurrentGenerationState(id);
        }

        public string GetGeneratedFile(string id)
        {
            // Returns a path on the server's own disk; the controller serves that file directly.
            return ErrorReportHelper.GetFilePathById(id);
        }

        public void UploadGeneratedFile(string id)
        {
            ErrorReportSender.UploadGeneratedFile(id);
        }

        public string CheckUploadState(string id)
        {
            return ErrorReportSender.GetErrorReportResult(id);
        }
    }
}
