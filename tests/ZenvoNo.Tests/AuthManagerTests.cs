using GarmeNia;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using Xunit;
using ZenvoNo.Config;
using ZenvoNo.Users;

namespace ZenvoNo.Tests
{
    public class AuthManagerTests
    {
        [Fact]
        public void SignInTakesTheRightPasswordOnlyAndPasswordChangeNeedsTheOldOne()
        {
            Pbx.Start(new[] { typeof(AuthManager), typeof(UserConfigStore), typeof(ACLConfigStore) });
            ServiceLocator.GetService<IACLConfigStore>().Add(new ACLConfig("007", "Admin Profile", true, true, true, ""));
            ServiceLocator.GetService<IUserConfigStore>().Add(new UserConfig("admin", "12345", "", "", "", "007"));
            var auth = ServiceLocator.GetService<IAuthManager>();

            Assert.True(auth.Authenticate(new LoginCredentials { Username = "admin", Password = "12345" }).Success);
            Assert.False(auth.Authenticate(new LoginCredentials { Username = "admin", Password = "wrong" }).Success);
            Assert.False(auth.ChangePassword("admin", "wrong", "54321"));
            Assert.True(auth.ChangePassword("admin", "12345", "54321"));
            Assert.True(auth.Authenticate(new LoginCredentials { Username = "admin", Password = "54321" }).Success);
        }
    }
}
