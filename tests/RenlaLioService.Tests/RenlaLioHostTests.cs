using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.ServiceModel;
using System.Threading.Tasks;
using ActivationServer;
using GarmeNia;
using GarmeNia.License;
using GarmeNia.ServiceLocator;
using GarmeNia.Util.Log;
using GarmeNia.WCF;
using Xunit;

// The host sets the one global ServiceLocator and port 32103, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenlaLioService.Tests
{
    [ServiceContract]
    public interface IEchoService
    {
        [OperationContract]
        string Echo(string text);
    }

    [WCFService(typeof(EchoService), typeof(IEchoService))]
    public class EchoService : IEchoService
    {
        public string Echo(string text)
        {
            return "echo: " + text;
        }
    }

    [ServiceContract]
    public interface IUpperService
    {
        [OperationContract]
        string Upper(string text);
    }

    [WCFService(typeof(UpperService), typeof(IUpperService))]
    public class UpperService : IUpperService
    {
        public string Upper(string text)
        {
            return text.ToUpperInvariant();
        }
    }

    [Export(typeof(ICoreService))]
    public class RecordingCoreService : ICoreService
    {
        public static readonly List<string> Calls = new List<string>();

        public void Start() { Calls.Add("start"); }

        public void Stop() { Calls.Add("stop"); }
    }

    public class RenlaLioHostTests
    {
        /// <summary>
        /// An install folder whose Plugins/ holds this test assembly, so its exports are loaded.
        /// </summary>
        private static RenlaLioHost StartHost()
        {
            var plugins = Path.Combine(Path.GetTempPath(), "RenlaLioServiceTests", "Plugins");
            Directory.CreateDirectory(plugins);
            File.Copy(typeof(RenlaLioHostTests).Assembly.Location, Path.Combine(plugins, "RenlaLioService.Tests.dll"), true);
            var host = new RenlaLioHost(Path.GetDirectoryName(plugins));
            host.Start();
            return host;
        }

        [Fact]
        public void CoreServiceIsStartedAndStoppedWithTheHost()
        {
            RecordingCoreService.Calls.Clear();
            var host = StartHost();
            Assert.Equal(new[] { "start" }, RecordingCoreService.Calls);
            host.Stop();
            Assert.Equal(new[] { "start", "stop" }, RecordingCoreService.Calls);
        }

        [Fact]
        public void TwoWcfServicesAnswerOnPort32103()
        {
            var host = StartHost();
            try
            {
                // Publishing leaves no ambient transaction for the core services started after it.
                Assert.Null(System.Transactions.Transaction.Current);
                string answer = null, upper = null;
                WCFServiceUtil.Invoke<IUpperService>(service => upper = service.Upper("hello"));
                Assert.Equal("HELLO", upper);
                // A client of the same contract that is closed meanwhile leaves this one working.
                using (var open = WCFChannelFactory.CreateChannel<IEchoService>())
                {
                    WCFServiceUtil.Invoke<IEchoService>(service => answer = service.Echo("hello"));
                    Assert.Equal("echo: hello", answer);
                    Assert.Equal("echo: again", open.Service.Echo("again"));
                }
            }
            finally
            {
                host.Stop();
            }
        }

        /// <summary>The MySQL data source (OzDatabasePlugin, VelraVia) gets the provider that the service's config registers.</summary>
        [Fact]
        public void TheMySqlDataSourceFindsItsProvider()
        {
            var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory,
                ConfigurationFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "RenlaLioService.exe.config") });
            try
            {
                domain.DoCallBack(() => AppDomain.CurrentDomain.SetData("factory", System.Data.Common.DbProviderFactories.GetFactory("MySql.Data.MySqlClient").GetType().FullName));
                Assert.Equal("MySql.Data.MySqlClient.MySqlClientFactory", domain.GetData("factory"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void EleventhOpenClientIsAnswered()
        {
            var host = StartHost();
            var clients = new List<WcfClientWrapper<IEchoService>>();
            try
            {
                // Each client keeps its session open, as the setup wizard's channels do.
                for (int i = 1; i <= 11; i++)
                {
                    var client = WCFChannelFactory.CreateChannel<IEchoService>();
                    clients.Add(client);
                    var text = i.ToString();
                    var answer = Task.Run(() => client.Service.Echo(text));
                    Assert.True(answer.Wait(TimeSpan.FromSeconds(10)), "client " + text + " not answered");
                    Assert.Equal("echo: " + text, answer.Result);
                }
            }
            finally
            {
                clients.ForEach(client => client.Dispose());
                host.Stop();
            }
        }

        [Fact]
        public void ChangedSettingIsKeptAcrossARestart()
        {
            var host = StartHost();
            var store = ServiceLocator.GetService<ILogConfigStore>();
            var level = store.Settings.LogLevel == LogLevel.Debug ? LogLevel.Warning : LogLevel.Debug;
            store.Settings = new LogConfig(level, true, false);
            host.Stop();

            host = StartHost();
            try
            {
                Assert.Equal(level, ServiceLocator.GetService<ILogConfigStore>().Settings.LogLevel);
            }
            finally
            {
                host.Stop();
            }
        }

        [Fact]
        public void LicenseStaysUnactivatedWhenTheActivationServerRefuses()
        {
            using (new ActivationServerStandIn())
            {
                var host = StartHost();
                try
                {
                    var licenseManager = ServiceLocator.GetService<ILicenseManager>();
                    licenseManager.SetLicense("serial", "activation-code");
                    Assert.Equal(LicenseState.Trial, licenseManager.LicenseState);
                    Assert.Equal(10, licenseManager.Legitimacy.MaxSMSPerMinute);
                }
                finally
                {
                    host.Stop();
                }
            }
        }
    }
}
