using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.RingGroup;
using VeltaBex.Config.SIP;
using VeltaBex.GUI.Extension;
using VeltaBex.GUI.User;
using Xunit;
using UserService = global::ZenvoNo.Users.UserService;

namespace ZenvoNo.Tests
{
    public class RingGroupTests
    {
        [Fact]
        public void RingAllRingsEveryMemberTheFirstAnswerTakesTheCallerAndAllRefusingDropsIt()
        {
            using (var pbx = new RunningPbx(Group("800", RingingStrategyType.RingAll, "701", "702", "799"), Group("801", RingingStrategyType.RingAll, "701")))
            {
                Phone a = pbx.AddPhone("701"), b = pbx.AddPhone("702");
                var caller = pbx.Dial("800");
                Assert.Equal(CallState.WaitingAuthentication, a.Call.CallState);
                Assert.Equal(CallState.WaitingAuthentication, b.Call.CallState);

                b.Call.Answer();
                Assert.Equal(CallState.CallCanceled, a.Call.CallState);
                Assert.Equal(CallState.InCall, caller.CallState);
                var session = pbx.Manager.ActiveSessions.Single();
                Assert.Equal(caller.CallID, session.CallerInfo.CallID);
                Assert.Equal("702", session.CalleeInfo.Owner.ExtensionID);
                b.Call.HangUp();

                var second = pbx.Dial("801");
                a.Call.Reject();
                Assert.Equal(CallState.Busy, second.CallState);
            }
        }

        [Fact]
        public void PrioritisedHuntRingsMembersInOrderSkippingMissingBusyAndRefusingOnes()
        {
            using (var pbx = new RunningPbx(Group("800", RingingStrategyType.PrioritisedHunt, "799", "701", "702", "703")))
            {
                Phone busy = pbx.AddPhone("701"), b = pbx.AddPhone("702"), c = pbx.AddPhone("703");
                pbx.Dial("701");
                var caller = pbx.Dial("800");
                Assert.Single(busy.Calls);
                Assert.Equal(CallState.WaitingAuthentication, b.Call.CallState);
                Assert.Empty(c.Calls);

                b.Call.Reject();
                Assert.Equal(CallState.WaitingAuthentication, c.Call.CallState);
                c.Call.Answer();
                Assert.Equal(CallState.InCall, caller.CallState);
                Assert.Equal("703", pbx.Manager.SessionContainer.GetSession(caller).CalleeInfo.Owner.ExtensionID);
            }
        }

        [Fact]
        public void RandomHuntGivesEachMemberTheRingTimeThenDropsTheCaller()
        {
            var group = Group("800", RingingStrategyType.Random, "701", "702");
            group.RingTime = 1;
            using (var pbx = new RunningPbx(group))
            {
                Phone a = pbx.AddPhone("701"), b = pbx.AddPhone("702");
                var caller = pbx.Dial("800");
                Assert.Equal(1, a.Calls.Count + b.Calls.Count);

                Until(() => caller.CallState.IsCallEnded());
                Assert.Equal(CallState.CallCanceled, Assert.Single(a.Calls).CallState);
                Assert.Equal(CallState.CallCanceled, Assert.Single(b.Calls).CallState);
            }
        }

        [Fact]
        public void ConferenceGroupKeepsTheCallerWithEveryAnsweringMemberUntilTheLastLeaves()
        {
            var group = Group("800", RingingStrategyType.RingAll, "701", "702");
            group.RingGroupType = RingGroupType.Conference;
            using (var pbx = new RunningPbx(group))
            {
                Phone a = pbx.AddPhone("701"), b = pbx.AddPhone("702");
                var caller = pbx.Dial("800");
                a.Call.Answer();
                b.Call.Answer();
                Assert.Equal(3, pbx.Manager.ActiveSessions.Count());
                Assert.Equal(CallState.InCall, caller.CallState);

                a.Call.HangUp();
                Assert.Equal(CallState.InCall, caller.CallState);
                b.Call.HangUp();
                Assert.Equal(CallState.Completed, caller.CallState);
                Assert.Empty(pbx.Manager.ActiveSessions);
            }
        }

        [Fact]
        public void GroupsFollowTheirStoredConfigAndLoseRemovedExtensions()
        {
            var off = Group("801", RingingStrategyType.RingAll, "701");
            off.Enabled = false;
            using (var pbx = new RunningPbx(Group("800", RingingStrategyType.RingAll, "701"), off))
            {
                var store = ServiceLocator.GetService<IRingGroupConfigStore>();
                Assert.Null(pbx.Extension("801"));
                store.Add(Group("802", RingingStrategyType.PrioritisedHunt, "701", "702"));
                Until(() => pbx.Extension("802") != null);

                ServiceLocator.GetService<IExtensionProviderManager>().OnExtensionRemoved("701");
                Until(() => store.Get("802").Members.SequenceEqual(new[] { "702" }) && store.Get("800").Members.Count == 0);

                var disabled = Group("802", RingingStrategyType.RingAll, "702", "703");
                disabled.Enabled = false;
                store.Modify(disabled);
                var extension = (IRingingGroupExtension)pbx.Extension("802");
                Until(() => extension.RingingStrategy == RingingStrategyType.RingAll);
                var phone = pbx.AddPhone("702");
                Assert.Equal(CallState.Busy, pbx.Dial("802").CallState);
                Assert.Empty(phone.Calls);

                store.Remove("802");
                Until(() => pbx.Extension("802") == null);
            }
        }

        [Fact]
        public void EachUserNumberRingsAllDevicesOfTheUserAndFollowsTheUserStore()
        {
            using (var pbx = new RunningPbx())
            {
                var users = ServiceLocator.GetService<IUserConfigStore>();
                users.Add(new UserConfig { Username = "alice", PhoneNumber = "5000", Devices = { "701", "702" } });
                users.Add(new UserConfig { Username = "bob", PhoneNumber = " " });
                var service = ServiceLocator.GetServices<ICoreService>().OfType<UserService>().Single();
                service.Start();
                try
                {
                    Assert.Equal(new[] { "5000" }, service.GetReservedIDs());
                    Phone a = pbx.AddPhone("701"), b = pbx.AddPhone("702");
                    pbx.Dial("5000");
                    Assert.Equal(CallState.WaitingAuthentication, a.Call.CallState);
                    Assert.Equal(CallState.WaitingAuthentication, b.Call.CallState);

                    users.Modify(new UserConfig { Username = "alice", PhoneNumber = "5001", Devices = { "701", "702" } });
                    Until(() => service.GetReservedIDs().SequenceEqual(new[] { "5001" }));
                    Assert.Null(pbx.Extension("5000"));
                    Assert.NotNull(pbx.Extension("5001"));
                    users.Remove("alice");
                    Until(() => pbx.Extension("5001") == null && service.GetReservedIDs().Count == 0);
                }
                finally
                {
                    service.Stop();
                }
            }
        }

        // The details page's status, as IPBXGUIService.GetStatus asks the provider manager: a provider that does not
        // hold the ID (the ring group's, asked before the API extensions') lets the search go on to the one that does.
        [Fact]
        public void EachExtensionsStatusComesFromTheProviderThatHoldsIt()
        {
            using (var pbx = new RunningPbx(Group("800", RingingStrategyType.RingAll, "2000")))
            {
                ServiceLocator.GetService<ISIPExtensionConfigStore>().Add(new SIPExtensionInfo("2000", "2000", "pw2000", true));
                ServiceLocator.GetService<VeltaBex.ApiExtension.IAPIExtensionConfigStore>().Add(new VeltaBex.ApiExtension.APIExtensionConfig { ID = "9000", Enabled = true });
                pbx.AddPhone("2000");
                var providers = ServiceLocator.GetService<IExtensionProviderManager>();

                Assert.Equal("Registered, ready for calls", providers.GetExtensionStatus("2000").DetailedStatus);
                Assert.StartsWith("1/1 member", providers.GetExtensionStatus("800").DetailedStatus);
                // The API extension joins the container when the store's added event, sent on a task of its own, is handled.
                Until(() => providers.GetExtensionStatus("9000").DetailedStatus == "Registered, ready for calls");
            }
        }

        static RingingGroupConfig Group(string id, RingingStrategyType strategy, params string[] members)
        {
            return new RingingGroupConfig { ID = id, RingingStrategy = strategy, Members = members.ToList() };
        }

        static void Until(Func<bool> condition)
        {
            for (int i = 0; i < 100 && !condition(); i++)
                Thread.Sleep(100);
            Assert.True(condition());
        }

        /// <summary>The whole PBX module started over the given ring groups; SYSTEM places the calls.</summary>
        class RunningPbx : IDisposable
        {
            private readonly global::ZenvoNo.ZenvoNo pbx;

            public RunningPbx(params RingingGroupConfig[] groups)
            {
                pbx = Pbx.StartModule(() =>
                {
                    foreach (var group in groups)
                        ServiceLocator.GetService<IRingGroupConfigStore>().Add(group);
                });
            }

            public ICallManager Manager { get { return ServiceLocator.GetService<ICallManager>(); } }

            public IExtensionBase Extension(string id) { return ServiceLocator.GetService<IExtensionContainer>().GetExtension(id); }

            public Phone AddPhone(string id)
            {
                var phone = new Phone(id);
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(phone);
                return phone;
            }

            public IPBXCall Dial(string number)
            {
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(SystemExtension.Instance, number);
                Manager.RouteCall(call);
                return call;
            }

            public void Dispose() { pbx.Stop(); }
        }
    }
}
