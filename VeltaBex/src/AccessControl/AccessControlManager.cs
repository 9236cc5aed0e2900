/*
 * Decides whether a named user may perform an action named by one of the ACID identifiers. It
 * resolves the user and ACL config stores through the service locator, finds the user's access
 * profile, and returns the permission flag that matches the identifier. A missing user, a missing
 * profile, an unknown identifier or any exception all yield false.
 */
using System;
using System.ComponentModel.Composition;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using GarmeNia.ServiceLocator;

namespace VeltaBex.AccessControl
{
    [Export(typeof(IAccessControlManager))]
    public class AccessControlManager : IAccessControlManager
    {
        public bool IsEligible(string userName, string accessControlID, string additionalAccessControlParam = null)
        {
            // A null user name is granted every permission without any lookup.
            if (userName == null)
            {
                return true;
            }

            try
            {
                var aclConfigStore = ServiceLocator.GetService<IACLConfigStore>();
                var userConfigStore = ServiceLocator.GetService<IUserConfigStore>();

                // The user's AccessProfileId selects the ACL entry read below.
                var userConfig = userConfigStore.Get(userName);
                if (userConfig == null)
                {
                    return false;
                }

                var aclConfig = aclConfigStore.Get(userConfig.AccessProfileId);
                if (aclConfig == null)
                {
                    return false;
                }

                if (accessControlID == ACID.AllowAccessToGUI)
                {
                    return aclConfig.AllowAccessToGUI;
                }

                if (accessControlID == ACID.ConfigureThroughAPI)
                {
                    return aclConfig.ConfigureThroughAPI;
                }

                if (accessControlID == ACID.AllowCallControl)
                {
                    // Call control also needs a profile name from the caller, and it must equal
                    // the configured CallControlProfile exactly, which is a case-sensitive
                    // comparison.
                    if (additionalAccessControlParam == null)
                    {
                        return false;
                    }

                    return aclConfig.AllowCallControl && (additionalAccessControlParam.Equals(aclConfig.CallControlProfile));
                }
            }
            catch (Exception)
            {
            }

            // Reached for unknown identifiers and after any exception swallowed above, so errors
            // deny access.
            return false;
        }
    }
}
