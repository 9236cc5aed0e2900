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
    }
}
