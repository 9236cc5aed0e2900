/*
 * Settings service contract for JavascriptApiSettings. It adds listing the connected JavaScript
 * API clients and disconnecting a chosen set of them, passed as an array of strings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using VeltaBex.GUI.Abstract;
using VelneZa.Config;

using VelneZa.GUI.Models;

namespace VelneZa.GUI
{
    [ServiceContract]
    public interface IJavascriptGUIService : IGUIService<JavascriptApiSettings>
    {
        [OperationContract]
        List<JavascriptApiClientInfo> GetClientInfos();
        [OperationContract]
        void KickClients(string[] clients);
    }
}
