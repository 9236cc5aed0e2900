using GarmeNia.ServiceLocator;
using JalvoNix;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VeltaBex.Config.ConferenceRoom;
using Xunit;

namespace JalvoNix.Tests
{
    public class ConferenceRoomTests
    {
        [Fact]
        public void ACallerIsWelcomedIntoTheRoomAndACallerOverTheMemberLimitIsHungUp()
        {
            var engine = Engine.Start(typeof(ConferenceRoomService).Assembly.GetType("JalvoNix.Config.ConferenceRoomConfigStore"));
            ServiceLocator.GetService<IConferenceRoomConfigStore>().Add(new ConferenceRoomConfig("800", "", true, 1, "Hi."));
            var service = new ConferenceRoomService();
            service.Start();
            var room = engine.Get<IExtensionContainer>().GetExtension("800");
            var participants = room.GetType().GetProperty("ActiveParticipants");

            var first = engine.Call(new Phone("100"), "800");
            Assert.True(Engine.WaitFor(() => first.CallState.IsInCall()), "state: " + first.CallState);
            Assert.True(Engine.WaitFor(() => (int)participants.GetValue(room, null) == 1, 15000));

            var second = engine.Call(new Phone("101"), "800");
            Assert.True(Engine.WaitFor(() => second.CallState.IsCallEnded()), "state: " + second.CallState);
            Assert.True(first.CallState.IsInCall());
            first.HangUp();
            service.Stop();
        }
    

        [Fact]
        public void AMessageToTheRoomReachesTheOtherParticipantsOnly()
        {
            var engine = Engine.Start(typeof(ConferenceRoomService).Assembly.GetType("JalvoNix.Config.ConferenceRoomConfigStore"));
            ServiceLocator.GetService<IConferenceRoomConfigStore>().Add(new ConferenceRoomConfig("800", "", true, 0, "Hi."));
            var service = new ConferenceRoomService();
            service.Start();
            var alice = new Phone("100");
            var bob = new Phone("101");
            var first = engine.Call(alice, "800");
            var second = engine.Call(bob, "800");
            Assert.True(Engine.WaitFor(() => first.CallState.IsInCall() && second.CallState.IsInCall()));

            engine.Get<IExtensionContainer>().GetExtension("800").OnMessageReceived(new Message(alice, "100", "800", "hello"));

            Assert.Equal("hello", Assert.Single(bob.Messages).Content);
            Assert.Empty(alice.Messages);
            service.Stop();
        }
    }
}
