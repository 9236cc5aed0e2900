/*
 * Declares a WCF service contract through which the GUI reads the current security configuration
 * and replaces it with a modified one.
 */
using System.ServiceModel;
using ZenvoNo.GUI.Security.SecurityIncidents;
using VeltaBex.GUI.Abstract;

namespace ZenvoNo.GUI.Security.Interfaces
{
    [ServiceContract]
    internal interface ISecurityGUIService : IGUIService<SecurityConfig>
    {
        [OperationContract]
        void Modify(SecurityConfig config);

        [OperationContract]
        SecurityConfig GetConfig();
    }
}
