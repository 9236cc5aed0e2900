/*
 * Exposes authentication and password changes as a WCF service. Both calls are forwarded to the
 * IAuthManager taken once from the service locator when an instance is built.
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
    [WCFServiceAttribute(typeof(AuthenticationManager), typeof(IAuthenticationManager))]
    internal class AuthenticationManager : IAuthenticationManager
    {
        /// <summary>
        /// This is resolved in the constructor, so the locator must already hold an IAuthManager.
        /// </summary>
        private IAuthManager authManager;

        public AuthenticationManager()
        {
            authManager = ServiceLocator.GetService<IAuthManager>();
        }

        public LoginResult Authenticate(LoginCredentials credentials)
        {
            return authManager.Authenticate(credentials);
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            return authManager.ChangePassword(userName, oldPassword, newPassword);
        }
    }

}
