using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using TalreRo;
using TalreRo.Config;
using TalreRo.Job;
using Xunit;

namespace TalreRo.Tests
{
    public class DialerTests
    {
        [Fact]
        public void TheDialerCallsItsJobsOneAtATimeWithTheConfiguredScript()
        {
            var engine = Engine.Start();
            var container = engine.Get<IExtensionContainer>();
            var first = new Phone("101") { AutoAnswer = true };
            var second = new Phone("102") { AutoAnswer = true };
            container.TryAddExtension(first);
            container.TryAddExtension(second);
            // The jobs the store keeps beside the assembly for extension 900.
            string jobsFile = Path.Combine(Path.GetDirectoryName(typeof(DialerExtension).Assembly.Location), "900_jobinfo.xml");
            using (var writer = new StreamWriter(jobsFile))
                new XmlSerializer(typeof(List<Job.Job>)).Serialize(writer, new List<Job.Job> { new Job.Job("101"), new Job.Job("102") });
            var config = new DialerConfig { ID = "900", MaxSimultaneousCalls = 1, DialerBehaviour = DialerBehaviour.CustomGartator,
                GartatorScript = "<GartaTor><Call dialed=\"$phonenumber\"><Hangup/></Call></GartaTor>" };

            var dialer = new DialerExtension("900", config);
            container.TryAddExtension(dialer);
            Assert.True(Engine.WaitFor(() => first.Calls.Count == 1 && first.Calls[0].CallState.IsCallEnded()), "first: " + first.Calls.Count);
            Assert.True(Engine.WaitFor(() => second.Calls.Count == 1 && second.Calls[0].CallState.IsCallEnded()), "second: " + second.Calls.Count);
            dialer.Killed();
            Assert.False(File.Exists(jobsFile));
        }
    }
}
