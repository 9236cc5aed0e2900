using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Threading;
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

        /// <summary>A store whose first write meets a change of its settings, as one made by another thread while the write runs.</summary>
        private class ChangedWhileWritingStore : AbstractConfigStore<Configuration>, ISettingsStore
        {
            public int Writes;
            private ISettingsStore files;
            protected override string LoggerName { get { return "test.ChangedWhileWritingStore"; } }
            protected override string ConfigName { get { return "ChangedWhileWriting"; } }
            protected override void OnLoaded() { files = settingsStore; settingsStore = this; }
            void ISettingsStore.WriteSettings<TS>(TS obj, string name)
            {
                files.WriteSettings(obj, name);
                if (Interlocked.Increment(ref Writes) == 1)
                    Settings = new Configuration();
            }
            TS ISettingsStore.ReadSettings<TS>(string name) { return files.ReadSettings<TS>(name); }
            bool ISettingsStore.Exists(string name) { return files.Exists(name); }
            void ISettingsStore.CopySettings(string from, string to) { files.CopySettings(from, to); }
        }

        /// <summary>Settings changed while the timed write runs are written by the next one.</summary>
        [Fact]
        public void SettingsChangedDuringAWriteAreWrittenNext()
        {
            ServiceLocator.ServiceLocator.ResetServiceResolver();
            ServiceLocator.ServiceLocator.SetServiceResolver(new PhoneSystemServiceResolver(new CompositionContainer(new AssemblyCatalog(typeof(ServiceLocator.ServiceLocator).Assembly))));
            var store = new ChangedWhileWritingStore();
            // The write is timed 20 s after a change; made short here.
            ((System.Timers.Timer)typeof(AbstractConfigStore<Configuration>).GetField("serializationTimer", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(store)).Interval = 50;

            Thread.Sleep(1000);

            Assert.Equal(2, store.Writes);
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
