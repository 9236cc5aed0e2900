using System.Linq;
using JalriDex;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VeltaBex.Config.EchoSound;
using GarmeNia.ServiceLocator;
using Xunit;

namespace JalriDex.Tests
{
    public class EchoSoundTests
    {
        static readonly System.Type Store = typeof(EchoSoundTestService).Assembly.GetType("JalriDex.Config.EchoSoundConfigStore");

        [Fact]
        public void TheServiceRunsOneExtensionPerEnabledConfigAndFollowsTheStore()
        {
            var engine = Engine.Start(Store);
            var store = ServiceLocator.GetService<IEchoSoundConfigStore>();
            store.Add(new EchoSoundConfig("700", "", "Hello", "Bye", 5, true, EchoTestType.DirectEcho));
            store.Add(new EchoSoundConfig("701", "", "Hello", "Bye", 5, false, EchoTestType.DirectEcho));
            var service = new EchoSoundTestService();
            service.Start();
            var container = engine.Get<IExtensionContainer>();
            Assert.Equal("EchoSoundTest", container.GetExtension("700").Type);
            Assert.Null(container.GetExtension("701"));

            store.Add(new EchoSoundConfig("702", "", "Hello", "Bye", 5, true, EchoTestType.RecordAndPlay));
            store.Remove("700");
            Assert.True(Engine.WaitFor(() => container.GetExtension("702") != null && container.GetExtension("700") == null));
            service.Stop();
        }

        [Theory]
        [InlineData(EchoTestType.DirectEcho)]
        [InlineData(EchoTestType.RecordAndPlay)]
        public void AnEchoCallOfEitherTypeIsAnswered(EchoTestType type)
        {
            var engine = Engine.Start(Store);
            ServiceLocator.GetService<IEchoSoundConfigStore>().Add(new EchoSoundConfig("700", "", "Hello there, leave a message.", "Bye", 3, true, type));
            var service = new EchoSoundTestService();
            service.Start();

            var call = engine.Call(new Phone("100"), "700");

            Assert.True(Engine.WaitFor(() => call.CallState.IsInCall()), "state: " + call.CallState);
            call.HangUp();
            service.Stop();
        }

        [Fact]
        public void AMessageGetsAnEchoReply()
        {
            var engine = Engine.Start(Store);
            ServiceLocator.GetService<IEchoSoundConfigStore>().Add(new EchoSoundConfig("700", "", "Hello", "Bye", 5, true, EchoTestType.DirectEcho));
            var service = new EchoSoundTestService();
            service.Start();
            var phone = new Phone("100");

            engine.Get<IExtensionContainer>().GetExtension("700").OnMessageReceived(new Message(phone, "100", "700", "ping"));

            var reply = Assert.Single(phone.Messages);
            Assert.Equal("100", reply.Recipient);
            Assert.Contains("'ping'", reply.Content);
            service.Stop();
        }
    }
}
