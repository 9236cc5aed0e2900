using System.ComponentModel.Composition.Hosting;
using GarmeNia.Settings;
using Xunit;

namespace GarmeNia.Tests
{
    public class ConfigStoreTests
    {
        /// <summary>A store that notes when its post-load step runs.</summary>
        private class Store : AbstractConfigStore<Configuration>
        {
            public bool Loaded;
            protected override string LoggerName { get { return "test.Store"; } }
            protected override string ConfigName { get { return "LoadedStore"; } }
            protected override void OnLoaded() { Loaded = true; }
        }

        /// <summary>A stored file of the current version, the usual start, is followed by the store's post-load step.</summary>
        [Fact]
        public void AStoredCurrentConfigIsFollowedByThePostLoadStep()
        {
            ServiceLocator.ServiceLocator.ResetServiceResolver();
            ServiceLocator.ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(new CompositionContainer(new AssemblyCatalog(typeof(ServiceLocator.ServiceLocator).Assembly))));
            ServiceLocator.ServiceLocator.GetService<ISettingsManager>().GetSettingsStore("GarmeNia.Tests").WriteSettings(new Configuration { ConfigVersion = "3_0_0" }, "LoadedStore");

            Assert.True(new Store().Loaded);
        }
    }
}
