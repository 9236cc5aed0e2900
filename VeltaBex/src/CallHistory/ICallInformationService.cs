/*
 * Declares the service contract that reports, for an id, whether calls are active and what they
 * are.
 */
using System.Collections.Generic;
using System.ServiceModel;
using EltaTor;

namespace VeltaBex.CallHistory
{
    [ServiceContract]
    public interface ICallInformationService
    {
        [OperationContract]
        bool AreThereAnyActiveCalls(string id);

        [OperationContract]
        List<CallInformation> GetCallInformations(string id);
    }
}
