using System.ComponentModel.Composition;
using VeltaBex;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using GarmeNia;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.Users
{
    /// <summary>
    /// Signs web GUI users in against the user store: the account must exist and be enabled, its
    /// access profile must allow the GUI and the password must match (the store keeps it
    /// encrypted on disk, plain in memory). A password is changed only with the old one.
    /// </summary>
    [Export(typeof(IAuthManager))]
    internal class AuthManager : IAuthManager
    {
        private readonly IUserConfigStore userConfigStore;
        private readonly IACLConfigStore aclConfigStore;

        public AuthManager()
        {
            userConfigStore = ServiceLocator.GetService<IUserConfigStore>();
            aclConfigStore = ServiceLocator.GetService<IACLConfigStore>();
        }

        public LoginResult Authenticate(LoginCredentials credentials)
        {
            return new LoginResult { Success = credentials != null && Find(credentials.Username, credentials.Password) != null };
        }

        public bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            UserConfig user = Find(username, oldPassword);
            if (user == null || string.IsNullOrEmpty(newPassword))
                return false;
            user.Password = newPassword;
            return userConfigStore.Modify(user);
        }

        private UserConfig Find(string username, string password)
        {
            UserConfig user = string.IsNullOrEmpty(username) ? null : userConfigStore.Get(username);
            if (user == null || !user.Enabled || string.IsNullOrEmpty(user.Password) || user.Password != password)
                return null;
            ACLConfig profile = aclConfigStore.Get(user.AccessProfileId ?? "");
            return profile != null && profile.AllowAccessToGUI ? user : null;
        }
    }
}
