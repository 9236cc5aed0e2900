/*
 * Service contract for the webphone configuration form. It joins the three generic configuration
 * services, each bound to WebphoneConfig, and adds calls to check whether the other party is
 * online, set HTTP settings, log a test entry and send an offline message.
 */
using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VelneZa.Config;

namespace VelneZa.GUI.ConfigForms.Webphone
{
    [ServiceContract]
    interface IWebphoneGUIService : IExtensionGUIService<WebphoneConfig>, IEntityConfigDetailsGUIService<WebphoneConfig>, IEntityConfigGUIService<WebphoneConfig>
    {
        [OperationContract]
        bool IsOtherPartyOnline(string id);
        [OperationContract]
        void SetHTTPConfiguration(HttpConfiguration httpConfiguration);
        [OperationContract]
        void LogTesting(string id, string ip, string msg);
        [OperationContract]
        void SendOfflineMessage(OfflineMessageInfo offlineMessageInfo);
    }
}
