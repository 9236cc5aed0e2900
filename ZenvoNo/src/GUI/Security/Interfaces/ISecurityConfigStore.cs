using GarmeNia.Settings;
using ZenvoNo.GUI.Security.SecurityIncidents;

namespace ZenvoNo.GUI.Security.Interfaces
{
    interface ISecurityConfigStore : IConfigStore<SecurityConfig>
    {
    }
}
