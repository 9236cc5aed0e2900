using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using OzTelephonePlugin;
using OzTelephonePlugin.GUI.Controllers;
using PluginTests;
using VeltaBex.Config.Telephones;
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

        // A phone stored without an IP address sorts ahead of the addressed ones; the rest keep
        // their numeric order.
        [Fact]
        public void ThePhoneListingSortedByIPAddressAnswersWhileAPhoneHasNoAddress()
        {
            Engine.Start(typeof(TelephoneConfigStore));
            var service = new TelephoneGUIService();
            service.Add(new PhoneConfig("10.0.0.20", "00-04-13-00-00-01", 5060, null, null));
            service.Add(new PhoneConfig("", "00-04-13-00-00-02", 5060, null, null));
            service.Add(new PhoneConfig("10.0.0.3", "00-04-13-00-00-03", 5060, null, null));

            var listing = service.GetPhoneConfigs(0, 10, null, "IP Address", true);

            Assert.Equal(new[] { "", "10.0.0.3", "10.0.0.20" }, listing.Select(p => p.Location.IPAddress));
        }

        // The phone list's pager counts the phones the quick search finds, not every phone.
        [Fact]
        public void ThePhoneGridCountsTheRowsTheQuickSearchFinds()
        {
            Engine.Start(typeof(TelephoneConfigStore));
            var service = new TelephoneGUIService();
            foreach (var account in new[] { "2000", "2001", "2002" })
                service.Add(new PhoneConfig("10.0.0." + account.Substring(3), "00-04-13-00-00-0" + account.Substring(3), 5060, "sipp", null) { SipAccount = account });
            // Made without its constructor, which opens a WCF channel to the service host.
            var grid = FormatterServices.GetUninitializedObject(typeof(TelephoneGridController));
            typeof(TelephoneGridController).GetField("_guiService", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(grid, service);

            var args = new object[] { null, new TelephoneFilterProperties { General = "2001", ItemsPerPage = 1 }, 0 };
            typeof(TelephoneGridController).GetMethod("OnUpdateItems", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(grid, args);

            Assert.Equal(1, args[2]);
        }
    }
}
