using System.Collections.Generic;
using System.Linq;
using VelneZa.Config;
using VelneZa.GUI.Models;
using VeltaBex;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;

namespace VelneZa.GUI
{
    [WCFService(typeof(JavascriptGUIService), typeof(IJavascriptGUIService))]
    class JavascriptGUIService : IJavascriptGUIService
    {
        private readonly IJavascriptApiConfigStore configStore;
        private readonly IRtmpClientContainer rtmpClientContainer;
        private readonly IUserConfigStore userConfigStore;

        public JavascriptGUIService()
        {
            configStore = ServiceLocator.GetService<IJavascriptApiConfigStore>();
            rtmpClientContainer = ServiceLocator.GetService<IRtmpClientContainer>();
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
        }

        public JavascriptApiSettings GetSettings()
        {
            return configStore.Settings;
        }

        public void SaveSettings(JavascriptApiSettings config)
        {
            configStore.Settings = config;
        }

        /// <summary>A client is named by its remote address, which is what the container kicks by.</summary>
        public List<JavascriptApiClientInfo> GetClientInfos()
        {
            return rtmpClientContainer.GetRtmpClients().ToList().Select(client =>
            {
                var user = client.ExtensionID == null ? null : userConfigStore.GetUserByDeviceId(client.ExtensionID);
                return new JavascriptApiClientInfo
                {
                    ID = client.RemoteAddress,
                    RemoteAddress = client.RemoteAddress,
                    User = user == null ? null : user.ID,
                    LoginDate = client.CreationDate.ToString("yyyy-MM-dd HH:mm:ss"),
                    ClientState = client.ClientState.ToString()
                };
            }).ToList();
        }

        public void KickClients(string[] clients)
        {
            foreach (var remoteAddress in clients)
            {
                rtmpClientContainer.Kick(remoteAddress);
            }
        }
    }
}
