/*
 * Stores SecurityConfig through the generic config store under the name "SecuritySettings", with
 * logging under "ZenvoNo.GUI.Security". It is exported as ISecurityConfigStore so the GUI service
 * can resolve it.
 */
using ZenvoNo.GUI.Security.Interfaces;
using GarmeNia.Settings;
using System.ComponentModel.Composition;

namespace ZenvoNo.GUI.Security.SecurityIncidents
{
    [Export(typeof(ISecurityConfigStore))]
    class SecurityConfigStore : AbstractConfigStore<SecurityConfig>, ISecurityConfigStore
    {
        protected override string LoggerName { get { return "ZenvoNo.GUI.Security"; } }

        protected override string ConfigName { get { return "SecuritySettings"; } }
    }
}
