/*
 * WCF service that reads and writes SecurityConfig through the store it resolves from the service
 * locator when constructed. Modify and GetConfig are aliases for SaveSettings and GetSettings, so
 * every path goes through the store's Settings property, and saving replaces the stored object as
 * a whole.
 */
using ZenvoNo.GUI.Security.Interfaces;
using VeltaBex.GUI.Abstract;
using GarmeNia;
using GarmeNia.WCF;
using EltaTor;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.GUI.Security.SecurityIncidents
{
    [WCFService(typeof(SecurityGUIService), typeof(ISecurityGUIService))]
    class SecurityGUIService : ISecurityGUIService
    {
        private readonly ISecurityConfigStore security_config_store;

        public SecurityGUIService()
        {
            security_config_store = ServiceLocator.GetService<ISecurityConfigStore>();
        }
        public SecurityConfig GetSettings()
        {
            return security_config_store.Settings;
        }

        public void SaveSettings(SecurityConfig config)
        {
            security_config_store.Settings = config;
        }


        public void Modify(SecurityConfig config)
        {
            SaveSettings(config);
        }

        public SecurityConfig GetConfig()
        {
            return GetSettings();
        }
    }
}
