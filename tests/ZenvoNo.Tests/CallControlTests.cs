using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.Media.MediaHandlers;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using VeltaBex;
using VeltaBex.Config.SIP;
using Xunit;

namespace ZenvoNo.Tests
{
    /// <summary>Calls between in-process extensions of the started PBX: status check, transfer filter, music on hold.</summary>
    public class CallControlTests
    {
        [Fact]
        public void UnknownUnregisteredAndUnconfiguredSipCalleesAreRefusedAndCallingBackARingingCallerIsBusy()
        {
            var pbx = Pbx.StartModule();
            try
            {
                ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("101", "101", "secret", true));
                var desk = new Phone("700");
                var other = new Phone("701");
                ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("103", "103", "secret", false));
                Add(desk, other, new Phone("102", "SIP"), new Phone("103", "SIP"));

                Assert.Equal("CallFailed 404 Not Found", Ended(other, "999"));
                // 101 is a configured account that has not registered.
                Assert.Equal("CallFailed 404 Not Found", Ended(other, "101"));
                // 102 is a SIP extension without a configured account.
                Assert.Equal("Busy 480 Busy", Ended(other, "102"));
                // 103 is registered, and its account has been disabled since.
                Assert.Equal("Busy 480 Busy", Ended(other, "103"));

                // 700 calls back 701, whose call to it is ringing: the callback is busy and the ringing call goes on.
                var first = Dial(other, "700");
                Assert.Equal("Busy 486 Busy", Ended(desk, "701"));
                Assert.Equal(CallState.Ringing, first.CallState);
                Assert.Equal(first.CallID, ServiceLocator.GetService<ICallManager>().ActiveSessions.Single().CallerInfo.CallID);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void TheUnactivatedLicenceRefusesAThirdConcurrentCallUntilOneEnds()
        {
            var pbx = Pbx.StartModule();
            try
            {
                Phone a = new Phone("700"), b = new Phone("701"), c = new Phone("702"), d = new Phone("703"), e = new Phone("704"), f = new Phone("705");
                Add(a, b, c, d, e, f);
                var first = Dial(a, "701");
                Dial(c, "703");

                Assert.Equal("CallFailed 503 Service Unavailable", Ended(e, "705"));
                Assert.Empty(f.Calls);

                first.HangUp();
                Dial(e, "705");
                Assert.True(f.Call.CallState.IsRinging());
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void AttendedTransferJoinsThePartiesButNotToTheTransfereeItselfOrBetweenTwoOutsideLines()
        {
            var pbx = Pbx.StartModule();
            try
            {
                var a = new Phone("700");
                var b = new Phone("701");
                var c = new Phone("702");
                Line line1 = new Line("9001"), line2 = new Line("9002"), line3 = new Line("9003");
                Add(a, b, c, line1, line2, line3);
                var manager = ServiceLocator.GetService<ICallManager>();

                Dial(line1, "700");
                Assert.Equal(TransferState.Success, Transfer(a.Calls.Last(), Dial(a, "701")));
                var joined = manager.ActiveSessions.Single();
                Assert.Equal("9001", joined.CallerInfo.Owner.ExtensionID);
                Assert.Equal("701", joined.CalleeInfo.Owner.ExtensionID);
                // The unactivated licence allows two calls at once: each case ends its calls.
                b.Call.HangUp();

                IPBXCall fromA = Dial(a, "702"), fromB = Dial(b, "702");
                Assert.Equal(TransferState.Failed, Transfer(fromA, fromB));
                fromA.HangUp();
                fromB.HangUp();
                Dial(line2, "700");
                Assert.Equal(TransferState.Failed, Transfer(a.Calls.Last(), Dial(a, "9003")));
                Assert.Equal(2, manager.ActiveSessions.Count());
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void TheHeldPartyHearsTheDefaultHoldMusicUntilUnholdOrHangUp()
        {
            var pbx = Pbx.StartModule();
            try
            {
                var desk = new Phone("700");
                var other = new Phone("701");
                Add(desk, other);
                var call = Dial(other, "700");
                var answered = desk.Calls.Single();
                answered.Answer();
                var session = ServiceLocator.GetService<ICallManager>().ActiveSessions.Single();
                var toCaller = Player(session, CallParty.Caller);
                var toCallee = Player(session, CallParty.Callee);
                Assert.False(toCaller.IsStreaming || toCallee.IsStreaming);

                call.Hold();
                Assert.True(toCallee.IsStreaming);
                Assert.False(toCaller.IsStreaming);
                call.Unhold();
                Assert.False(toCallee.IsStreaming);

                answered.Hold();
                Assert.True(toCaller.IsStreaming);
                Assert.False(toCallee.IsStreaming);
                call.HangUp();
                Assert.False(toCaller.IsStreaming);
            }
            finally
            {
                pbx.Stop();
            }
        }

        static void Add(params IExtensionBase[] extensions)
        {
            foreach (var extension in extensions)
                Assert.True(ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(extension));
        }

        static IPBXCall Dial(IExtensionBase from, string number)
        {
            var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(from, number);
            ServiceLocator.GetService<ICallManager>().RouteCall(call);
            return call;
        }

        /// <summary>The last state and reason of a call that could not be put through.</summary>
        static string Ended(IExtensionBase from, string number)
        {
            string end = null;
            var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(from, number);
            call.CallStateChanged += (s, e) => end = e.State + " " + e.Error;
            ServiceLocator.GetService<ICallManager>().RouteCall(call);
            return end;
        }

        static TransferState? Transfer(IPBXCall transferor, IPBXCall consultation)
        {
            TransferState? result = null;
            transferor.TransferStateChanged += (s, e) => result = e.Item;
            transferor.AttendedTransfer(consultation);
            return result;
        }

        /// <summary>The player connected to a party (the stand-in session keeps what ConnectAudioSender attached).</summary>
        static AudioStreamPlayback Player(ISession session, CallParty party)
        {
            var getMedia = session.GetType().GetMethod("GetMedia", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((IEnumerable<object>)getMedia.Invoke(session, new object[] { party })).OfType<AudioStreamPlayback>().Single();
        }

        class Line : Phone, IOutsideLine
        {
            public Line(string id) : base(id, "Line") { }
            public string LineId { get { return ExtensionID; } }
            public IEnumerable<string> GetPhoneNumbers() { return new string[0]; }
        }
    }
}
