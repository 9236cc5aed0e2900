/*
 * WCF service contract extending the GUI service over SdkConfig with three operations: list active
 * clients, kick clients by id, and enable or disable the SDK.
 */
using System.Collections.Generic;
using System.ServiceModel;
using OPSSDKPlugin.Config.SDK;
using VeltaBex.GUI.Abstract;


namespace OPSSDKPlugin.GUI.SDK
{
    [ServiceContractAttribute]
    public interface ISdkGuiService : IGUIService<SdkConfig>
    {
        #region Operations
        [OperationContractAttribute]
        List<ClientInfo> GetActiveClients();

        [OperationContractAttribute]
        void KickClients(string[] ids);

        [OperationContractAttribute]
        void EnableDisableSDK(bool isEnable);
        #endregion
    }
}
