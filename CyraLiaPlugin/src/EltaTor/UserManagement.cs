/*
 * Exposes password changes as a WCF service. Each call is forwarded, with the same arguments and
 * result, to the IAuthManager the constructor takes from the service locator.
 */
using VeltaBex;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.WCF;
using EltaTor;
using EltaTor.Internal;
using System.ComponentModel.Composition;

namespace EltaTor
{
    [WCFServiceAttribute(typeof(UserManagement), typeof(IUserManagement))]
    internal class UserManagement : IUserManagement
    {
        private IAuthManager authManager;

        public UserManagement()
        {
            authManager = ServiceLocator.GetService<IAuthManager>();
        }

        public bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            return authManager.ChangePassword(username, oldPassword, newPassword);
        }

    }
}
