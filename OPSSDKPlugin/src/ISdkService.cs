/*
 * Lists connected SDK clients, kicks them by id and reports the API version.
 */
using System.Collections.Generic;
using OPSSDKPlugin.Config;

namespace OPSSDKPlugin
{
    interface ISdkService
    {
        List<ClientInfo> GetClientInfos();
        void KickClients(string[] ids);
        string GetApiVersion();
    }
}
