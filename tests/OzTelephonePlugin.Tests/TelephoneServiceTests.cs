using OzTelephonePlugin;
using PluginTests;
using Xunit;

namespace OzTelephonePlugin.Tests
{
    public class TelephoneServiceTests
    {
        [Fact]
        public void ResolvePhoneModelFindsTheBrandOfTheShippedPhoneInfoByMacThenByUserAgent()
        {
            Engine.Start(typeof(TelephoneConfigStore));
            var service = new TelephoneService();

            var byMac = service.ResolvePhoneModel("unknown agent", "00-04-13-aa-bb-cc");
            var byAgent = service.ResolvePhoneModel("Yealink SIP-T46S 66.86.0.15", null);

            Assert.Equal("Snom", byMac.Brand);
            Assert.Equal(80, byMac.DefaultConfigPort);
            Assert.Equal("Yealink", byAgent.Brand);
            Assert.Null(service.ResolvePhoneModel("sipp", "00-00-5e-00-00-01"));
        }

        // With no network chosen there is nothing to probe: the discovery ends at once, and the
        // scan's owner disposes the manager then, as the service does.
        [Fact]
        public void ADiscoveryWithNoAddressToProbeFinishesAtOnce()
        {
            var manager = new OzTelephonePlugin.Detection.ContextManager(false, false, null, null);
            bool finished = false;
            manager.DiscoveryFinished += (s, e) => { finished = true; manager.Dispose(); };

            manager.Discover();

            Assert.True(finished);
        }
    }
}
