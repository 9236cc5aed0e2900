using System.IO;
using OzTelephonePlugin;
using PluginTests;
using Xunit;

namespace OzTelephonePlugin.Tests
{
    public class TelephoneServiceTests
    {
        [Fact]
        public void ResolvePhoneModelFindsTheBrandByMacThenByUserAgent()
        {
            Engine.Start(typeof(TelephoneConfigStore));
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(typeof(TelephoneService).Assembly.Location), "phoneinfo.xml"),
                "<PhoneTemplates><Templates>" +
                "<PhoneTemplate><Brand>Yealink</Brand><DefaultConfigPort>80</DefaultConfigPort>" +
                "<ManufacturerMacAddressPossibilites><string>00-15-65</string></ManufacturerMacAddressPossibilites>" +
                "<ManufacturerUserAgentPossibilities><string>Yealink SIP</string></ManufacturerUserAgentPossibilities></PhoneTemplate>" +
                "<PhoneTemplate><Brand>Snom</Brand><DefaultConfigPort>8080</DefaultConfigPort>" +
                "<ManufacturerMacAddressPossibilites><string>00-04-13</string></ManufacturerMacAddressPossibilites>" +
                "<ManufacturerUserAgentPossibilities><string>snom</string></ManufacturerUserAgentPossibilities></PhoneTemplate>" +
                "</Templates></PhoneTemplates>");
            var service = new TelephoneService();

            var byMac = service.ResolvePhoneModel("unknown agent", "00-04-13-aa-bb-cc");
            var byAgent = service.ResolvePhoneModel("Yealink SIP-T46S 66.86", null);

            Assert.Equal("Snom", byMac.Brand);
            Assert.Equal(8080, byMac.DefaultConfigPort);
            Assert.Equal("Yealink", byAgent.Brand);
            Assert.Null(service.ResolvePhoneModel("Grandstream", "00-0b-82-00-00-01"));
        }
    }
}
