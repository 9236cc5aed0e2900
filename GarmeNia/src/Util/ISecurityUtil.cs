/*
 * WCF service contract with two operations that return strings.
 */
using System.ServiceModel;

namespace GarmeNia.Util
{
    [ServiceContract]
    public interface ISecurityUtil
    {
        [OperationContract]
        string GetMd();

        [OperationContract]
        string GetAuthId();
    }
}
