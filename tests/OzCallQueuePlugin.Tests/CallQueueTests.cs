using System.Collections.Generic;
using System.IO;
using GarmeNia;
using GarmeNia.ServiceLocator;
using OzCallQueuePlugin;
using Ozeki.VoIP;
using PluginTests;
using VeltaBex.Config.CallQueues;
using Xunit;

namespace OzCallQueuePlugin.Tests
{
    public class CallQueueTests
    {
        static CallQueueService StartQueue(Engine engine, int maxWaitSeconds, params string[] members)
        {
            var config = new CallQueueConfig("600", "", CallQueueRingingStrategyType.RingAll, new List<string>(members), true, maximumQueueWaitTime: maxWaitSeconds);
            config.AnnouncePositionAlerting = false;
            config.TimeoutTextToSpeech = "Bye.";
            ServiceLocator.GetService<ICallQueueConfigStore>().Add(config);
            var service = new CallQueueService();
            service.Start();
            return service;
        }

        [Fact]
        public void ACallerIsHeldAndPutThroughToTheMemberWhoAnswers()
        {
            var engine = Engine.Start(typeof(CallQueueService).Assembly.GetType("OzCallQueuePlugin.Config.CallQueueConfigStore"));
            var member = new Phone("101") { AutoAnswer = true };
            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(member);
            var service = StartQueue(engine, 60, "101");

            var call = engine.Call(new Phone("100"), "600");

            Assert.True(Engine.WaitFor(() => member.Calls.Count == 1 && member.Calls[0].CallState.IsInCall()), "member: " + member.Calls.Count + " " + (member.Calls.Count > 0 ? member.Calls[0].CallState.ToString() : "") + " caller: " + call.CallState);
            Assert.True(call.CallState.IsInCall(), "state: " + call.CallState);
            service.Stop();
        }

        [Fact]
        public void WhenAMemberAnswersTheOtherMembersRingingLegIsCancelled()
        {
            var engine = Engine.Start(typeof(CallQueueService).Assembly.GetType("OzCallQueuePlugin.Config.CallQueueConfigStore"));
            var first = new Phone("101");
            var second = new Phone("102");
            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(first);
            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(second);
            var service = StartQueue(engine, 60, "101", "102");

            var call = engine.Call(new Phone("100"), "600");
            Assert.True(Engine.WaitFor(() => first.Calls.Count == 1 && second.Calls.Count == 1 && second.Calls[0].CallState.IsRinging()));
            first.Calls[0].Answer();

            Assert.True(Engine.WaitFor(() => second.Calls[0].CallState == CallState.CallCanceled), "state: " + second.Calls[0].CallState);
            Assert.True(call.CallState.IsInCall(), "state: " + call.CallState);
            Assert.DoesNotContain(engine.Get<Ozeki.VoIP.PBX.Services.ICallManager>().ActiveSessions, s => s.CalleeInfo.Owner.ExtensionID == "102");
            service.Stop();
        }

        [Fact]
        public void AtTheMaximumWaitTimeTheCallerHearsGoodbyeAndIsHungUp()
        {
            var engine = Engine.Start(typeof(CallQueueService).Assembly.GetType("OzCallQueuePlugin.Config.CallQueueConfigStore"));
            var member = new Phone("101");
            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(member);
            var service = StartQueue(engine, 1, "101");

            var call = engine.Call(new Phone("100"), "600");

            Assert.True(Engine.WaitFor(() => call.CallState.IsCallEnded(), 10000), "state: " + call.CallState);
            Assert.True(member.Calls.Count >= 1);
            service.Stop();
        }

        [Fact]
        public void WithMusicOnHoldTheCallerIsStillHungUpAtTheMaximumWaitTime()
        {
            var engine = Engine.Start(typeof(CallQueueService).Assembly.GetType("OzCallQueuePlugin.Config.CallQueueConfigStore"));
            engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().TryAddExtension(new Phone("101"));
            var config = new CallQueueConfig("600", "", CallQueueRingingStrategyType.RingAll, new List<string> { "101" }, true, maximumQueueWaitTime: 2);
            config.AnnouncePositionAlerting = false;
            config.TimeoutTextToSpeech = "Bye.";
            config.MusicOnHoldFile = Path.Combine(LocationHelper.InstallDirectory, "sounds", "hold.wav");
            ServiceLocator.GetService<ICallQueueConfigStore>().Add(config);
            var service = new CallQueueService();
            service.Start();

            var call = engine.Call(new Phone("100"), "600");

            Assert.True(Engine.WaitFor(() => call.CallState.IsCallEnded(), 10000), "state: " + call.CallState);
            service.Stop();
        }
    }
}
