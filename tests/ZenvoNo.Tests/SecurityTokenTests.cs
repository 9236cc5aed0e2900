using System.Reflection;
using System.Threading;
using GarmeNia.ServiceLocator;
using VeltaBex.Config.SecurityToken;
using Xunit;
using SecurityTokenExpirationChecker = ZenvoNo.SecurityToken.SecurityTokenExpirationChecker;
using SecurityTokenConfigStore = ZenvoNo.SecurityToken.SecurityTokenConfigStore;

namespace ZenvoNo.Tests
{
    public class SecurityTokenTests
    {
        [Fact]
        public void AnExpiredTokenIsSweptAndALiveOneKept()
        {
            Pbx.Start(new[] { typeof(SecurityTokenConfigStore) });
            var store = ServiceLocator.GetService<ISecurityTokenConfigStore>();
            string expired = store.GenerateSecurityTokenFromXml("<SecurityToken><Expires>1</Expires></SecurityToken>");
            string live = store.GenerateSecurityTokenFromXml("<SecurityToken><Expires>600</Expires></SecurityToken>");
            Thread.Sleep(1100);

            // the checker's two-minute timer handler, called at once
            typeof(SecurityTokenExpirationChecker).GetMethod("ExpirationTimerOnElapsed", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(new SecurityTokenExpirationChecker(), new object[] { null, null });

            Assert.Null(store.Get(expired));
            Assert.NotNull(store.Get(live));
        }
    }
}
