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
            ConferenceRoomService service;
            var engine = StartRoom(1, out service);

            var first = engine.Call(new Phone("100"), "800");
            Assert.True(Engine.WaitFor(() => first.CallState.IsInCall()), "state: " + first.CallState);
            Assert.True(Engine.WaitFor(() => Participants(engine) == 1, 15000));

            var second = engine.Call(new Phone("101"), "800");
            Assert.True(Engine.WaitFor(() => second.CallState.IsCallEnded()), "state: " + second.CallState);
            Assert.True(first.CallState.IsInCall());
            first.HangUp();
            service.Stop();
        }

        [Fact]
        public void ACallerWhoHangsUpDuringTheGreetingIsNotCountedAndTheNextCallerGetsIn()
        {
            ConferenceRoomService service;
            var engine = StartRoom(1, out service);

            var gone = engine.Call(new Phone("100"), "800");
            Assert.True(Engine.WaitFor(() => gone.CallState.IsInCall()), "state: " + gone.CallState);
            gone.HangUp();
            // The greeting ("Hi. You are currently the only one in this conference.") takes about 4 s.
            System.Threading.Thread.Sleep(6000);
            Assert.Equal(0, Participants(engine));

            var next = engine.Call(new Phone("101"), "800");
            Assert.True(Engine.WaitFor(() => Participants(engine) == 1, 15000));
            Assert.True(next.CallState.IsInCall(), "state: " + next.CallState);
            next.HangUp();
            service.Stop();
        }

        [Fact]
        public void AMessageToTheRoomReachesTheOtherParticipantsOnly()
        {
            ConferenceRoomService service;
            var engine = StartRoom(0, out service);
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
    

        [Fact]
        public void ACallerWhoseGreetingOutlastsTheRoomGetsInToANewRoom()
        {
            ConferenceRoomService service;
            var engine = StartRoom(0, out service);
            var first = engine.Call(new Phone("100"), "800");
            Assert.True(Engine.WaitFor(() => Participants(engine) == 1, 15000));

            var second = engine.Call(new Phone("101"), "800");
            Assert.True(Engine.WaitFor(() => second.CallState.IsInCall()), "state: " + second.CallState);
            first.HangUp();
            Assert.True(Engine.WaitFor(() => Participants(engine) == 0));

            Assert.True(Engine.WaitFor(() => Participants(engine) == 1, 15000));
            Assert.True(second.CallState.IsInCall(), "state: " + second.CallState);
            second.HangUp();
            service.Stop();
        }

        /// <summary>Starts the conference room 800 (greeting "Hi.") with the member limit given.</summary>
        static Engine StartRoom(int maxMembers, out ConferenceRoomService service)
        {
            var engine = Engine.Start(typeof(ConferenceRoomService).Assembly.GetType("JalvoNix.Config.ConferenceRoomConfigStore"));
            ServiceLocator.GetService<IConferenceRoomConfigStore>().Add(new ConferenceRoomConfig("800", "", true, maxMembers, "Hi."));
            service = new ConferenceRoomService();
            service.Start();
            return engine;
        }

        static int Participants(Engine engine)
        {
            var room = engine.Get<IExtensionContainer>().GetExtension("800");
            return (int)room.GetType().GetProperty("ActiveParticipants").GetValue(room, null);
        }
    }
}
