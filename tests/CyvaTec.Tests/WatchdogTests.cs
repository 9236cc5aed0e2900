using System;
using System.ServiceModel;
using System.Threading;
using CyvaTec.Dog;
using ElriRio;
using ElriRio.Log;
using Xunit;

namespace CyvaTec.Tests
{
    public class WatchdogTests
    {
        [Fact]
        public void AutomaticRestartConditionTripsTheWatchdogOnItsFirstTick()
        {
            string reason = null;
            var raised = new ManualResetEventSlim();
            using (var watchdog = new Watchdog())
            {
                watchdog.AddCondition(new AutomaticRestartCondition("no-such-service"));
                watchdog.Alert += (s, e) => { reason = e; raised.Set(); };
                watchdog.Start();
                Assert.True(raised.Wait(5000));
            }
            Assert.Equal("currently not running", reason);
        }

        class Callback : IClientCallback
        {
            public void Pong() { }
            public void OnLogReceived(LogEntry logEntry) { }
        }

        [Fact]
        public void WcfClientConfiguresTheWatchdogAndReadsItsLog()
        {
            var service = new WindowsService();
            service.StartService();
            try
            {
                var factory = new DuplexChannelFactory<IWatchdogService>(new InstanceContext(new Callback()), new NetTcpBinding(),
                    "net.tcp://localhost:32105/" + typeof(IWatchdogService).FullName);
                var client = factory.CreateChannel();
                client.Ping();
                var config = client.GetConfig();
                config.ScheduledRestartHour = 3;
                config.ScheduledRestartMinute = 5;
                client.Configure(config);
                Assert.Equal(5, client.GetConfig().ScheduledRestartMinute);
                Assert.Contains(client.GetLastLogEntries(), e => e.Message.Contains("wcf service started"));
                factory.Abort();
            }
            finally
            {
                service.StopService();
            }
        }
    }
}
