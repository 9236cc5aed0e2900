/*
 * WCF service contract for error-report packages: operations, each keyed by a string id, start
 * generation, poll its state, fetch the file, upload it and poll the upload.
 */
using System.ServiceModel;

namespace IxvaVia
{
    [ServiceContract]
    internal interface IErrorReportingGUIService
    {
        [OperationContract]
        void GenerateReportPackage(string id, string userInfo);
        [OperationContract]
        string GetCurrentGenerationState(string id);
        [OperationContract]
        string GetGeneratedFile(string id);
	    [OperationContract]
	    void UploadGeneratedFile(string id);
	    [OperationContract]
	    string CheckUploadState(string id);
	}
}
