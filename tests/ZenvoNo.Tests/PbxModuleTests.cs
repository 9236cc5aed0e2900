using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using VeltaBex.Config.ACL;
using VeltaBex.Config.PBX;
using Xunit;

namespace ZenvoNo.Tests
{
    public class PbxModuleTests
    {
        [Fact]
        public void StartSeedsTheAclProfilesAndResetsAnInvalidRtpRange()
        {
            var container = Pbx.Start(typeof(global::ZenvoNo.ZenvoNo).Assembly.GetTypes(),
                typeof(VeltaBex.IReservationContainer).Assembly.GetTypes().Select(t => t.FullName).ToArray());
            var configStore = ServiceLocator.GetService<IPBXConfigStore>();
            var config = configStore.Settings;
            config.MinRTPPort = 12000;
            config.MaxRTPPort = 10000;
            configStore.Settings = config;

            var pbx = container.GetExportedValues<ICoreService>().OfType<global::ZenvoNo.ZenvoNo>().Single();
            pbx.Start();
            pbx.Stop();

            Assert.Equal(5000, configStore.Settings.MinRTPPort);
            Assert.Equal(10000, configStore.Settings.MaxRTPPort);
            var acl = ServiceLocator.GetService<IACLConfigStore>();
            Assert.Equal("Admin Profile", acl.Get("007").ProfileName);
            Assert.False(acl.Get("008").AllowCallControl);
        }
    }
}
