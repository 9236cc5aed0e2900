using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using EltaTor;
using EltaTor.Config;
using GarmeNia;
using GarmeNia.NotificationManager;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using GarmeNia.Util;
using VeltaBex.Config.PBX;
using Xunit;

namespace CyraLiaPlugin.Tests
{
    public class WebServerTests
    {
        private class BusyPort : IPortValidator
        {
            public int Busy;
            public bool TCPPortIsAvailable(string address, int port) { return port != Busy; }
            public bool UDPPortIsAbailable(string address, int port) { return true; }
        }

        [Fact]
        public void StartWritesTheFreeConfiguredBindingsIntoApplicationHostConfig()
        {
            var assembly = typeof(UpgradeGUIService).Assembly;
            var configPath = Path.Combine(Path.GetDirectoryName(assembly.Location), "applicationhost.config");
            var resolver = new MockServiceResolver();
            resolver.AddDependency<ISettingsManager>(() => new SettingsManager());
            resolver.AddDependency<ILocationHelper>(() => new LocationHelper());
            resolver.AddDependency<IPortValidator>(() => new BusyPort { Busy = 7444 });
            resolver.AddDependency<IPBXConfigStore>(() => null);
            resolver.AddDependency<IEventNotificationManager>(() => new EventNotificationManager());
            ServiceLocator.ResetServiceResolver();
            ServiceLocator.SetServiceResolver(resolver);
            var store = (IWebServerConfigStore)Activator.CreateInstance(assembly.GetType("EltaTor.Config.WebServerConfigStore"), true);
            resolver.AddDependency(() => store);
            store.AddOrModify(new WebServerConfig("Extra", new List<BindingInfo> { new BindingInfo(8443, true), new BindingInfo(7444, false) }));

            var webServer = Activator.CreateInstance(assembly.GetType("EltaTor.WebServer"), true);
            var written = (bool)webServer.GetType().GetMethod("SetConfiguration", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(webServer, null);

            Assert.True(written);
            var site = XElement.Load(configPath).Descendants("site").Single(s => (string)s.Attribute("name") == "CyraLia");
            var bindings = site.Element("bindings").Elements("binding").Select(b => (string)b.Attribute("protocol") + (string)b.Attribute("bindingInformation")).OrderBy(b => b);
            Assert.Equal(new[] { "http:7777:", "https:8443:" }, bindings);
        }
    }
}
