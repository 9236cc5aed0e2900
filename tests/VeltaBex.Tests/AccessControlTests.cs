using System;
using System.ComponentModel.Composition;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using VeltaBex.AccessControl;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using Xunit;

namespace VeltaBex.Tests
{
    public class AccessControlTests : IDisposable
    {
        private class AclStore : BaseCollectionConfigStore<ACLConfig>, IACLConfigStore
        {
            protected override string LoggerName { get { return "Test.ACL"; } }
            protected override string ConfigName { get { return "TestACL"; } }
            protected override string GetId(ACLConfig config) { return config.ID; }
            public void SaveAclSettings() { SaveSettings(); }
        }

        private class UserStore : BaseCollectionConfigStore<UserConfig>, IUserConfigStore
        {
            protected override string LoggerName { get { return "Test.Users"; } }
            protected override string ConfigName { get { return "TestUsers"; } }
            protected override string GetId(UserConfig config) { return config.Username; }
            public string NextAvailableId(string prefix = null, int id = 0) { throw new NotSupportedException(); }
            public UserConfig CreateUser(string extensionId, string userName = null) { throw new NotSupportedException(); }
            public bool AddDevice(string username, string device) { throw new NotSupportedException(); }
            public bool RemoveDevice(string username, string device) { throw new NotSupportedException(); }
            public UserConfig GetUserByDeviceId(string deviceID) { throw new NotSupportedException(); }
            public UserConfig GetUserByEmail(string emailAddress) { throw new NotSupportedException(); }
        }

        public AccessControlTests()
        {
            var container = Services.Start(typeof(SettingsManager), typeof(EventNotificationManager));
            container.ComposeExportedValue<IACLConfigStore>(new AclStore());
            container.ComposeExportedValue<IUserConfigStore>(new UserStore());

            ServiceLocator.GetService<IACLConfigStore>().AddOrModify(new ACLConfig("operators", "Operators", false, true, false, "own"));
            ServiceLocator.GetService<IUserConfigStore>().AddOrModify(new UserConfig("bob", "secret", "bob@pbx.example", "operators"));
        }

        public void Dispose()
        {
            ServiceLocator.ResetServiceResolver();
        }

        [Fact]
        public void AclRefusesWhatTheProfileDoesNotAllow()
        {
            var acl = new AccessControlManager();

            Assert.False(acl.IsEligible("bob", ACID.AllowAccessToGUI));
            Assert.False(acl.IsEligible("bob", ACID.AllowCallControl, "other"));
            Assert.False(acl.IsEligible("mallory", ACID.AllowCallControl, "own"));
            Assert.True(acl.IsEligible("bob", ACID.AllowCallControl, "own"));
        }
    }
}
