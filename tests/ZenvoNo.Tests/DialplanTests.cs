using System;
using System.Linq;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex.Config.TimeProfiles;
using EltaTor.ConfigGenerator;
using Xunit;

namespace ZenvoNo.Tests
{
    public class DialplanTests
    {
        [Fact]
        public void RulesRouteBySourceAndDialedNumberAndABusyCalleeDropsTheOldCall()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var rules = ServiceLocator.GetService<IDialplanConfigStore>();
                var fromOther = new RuleInfo(new RuleSource(SourceType.Extension, "555"), new RuleDestination(DestinationType.Extension, "700"), RuleScope.Calls);
                fromOther.Conditions.AddCondition(new SingleCondition(ConditionType.DialedNum, ConditionOperator.Equals, "88"));
                rules.Add(fromOther);
                var toDesk = new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.Extension, "700"), RuleScope.Calls);
                toDesk.Conditions.AddCondition(new SingleCondition(ConditionType.DialedNum, ConditionOperator.Equals, "77"));
                toDesk.Modifiers.Add(new RoutingPropertyModifier(RoutingPropertyType.CallerID, RoutingPropertyModifierOperation.AddDigitsFront, "9"));
                rules.Add(toDesk);
            });
            try
            {
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(new Phone("700"));
                var calls = ServiceLocator.GetService<IPBXCallFactory>();
                var manager = ServiceLocator.GetService<ICallManager>();

                var unmatched = calls.CreateServerCall(SystemExtension.Instance, "88");
                manager.RouteCall(unmatched);
                Assert.Equal(CallState.CallFailed, unmatched.CallState);

                var first = calls.CreateServerCall(SystemExtension.Instance, "77");
                manager.RouteCall(first);
                var session = manager.ActiveSessions.Single();
                Assert.Equal("700", session.CalleeInfo.Owner.ExtensionID);
                Assert.Equal("9SYSTEM", session.CalleeInfo.DialInfo.CallerID);

                var second = calls.CreateServerCall(SystemExtension.Instance, "77");
                manager.RouteCall(second);
                // The callee is busy with the same caller: that session is hung up and the call routed again.
                Assert.True(first.CallState.IsCallEnded());
                Assert.Equal(second.CallID, manager.ActiveSessions.Single().CallerInfo.CallID);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void ATimeProfileRuleMatchesInItsPeriodOnlyAndAnInterceptorRoutesFirst()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var today = new TimeProfile { Periods = { new TimePeriod { Start = DateTime.Today, End = DateTime.Today.AddSeconds(86399) } } };
                var yesterday = new TimeProfile { Periods = { new TimePeriod { Start = DateTime.Today.AddDays(-1), End = DateTime.Today.AddSeconds(-1) } } };
                ServiceLocator.GetService<ITimeProfileConfigStore>().Add(today);
                ServiceLocator.GetService<ITimeProfileConfigStore>().Add(yesterday);
                var rules = ServiceLocator.GetService<IDialplanConfigStore>();
                foreach (var profile in new[] { today, yesterday })
                {
                    var rule = new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.Extension, "700"), RuleScope.Calls);
                    rule.Conditions.AddCondition(new SingleCondition(ConditionType.DialedNum, ConditionOperator.Equals, profile == today ? "66" : "67"));
                    rule.Conditions.AddCondition(new SingleCondition(ConditionType.Time, ConditionOperator.Equals) { AdditionalParameter = profile.ID });
                    rules.Add(rule);
                }
            });
            try
            {
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(new Phone("700"));
                ServiceLocator.GetService<IPhoneSystemDialplanProvider>().RegisterInterceptor(new NightService());
                var calls = ServiceLocator.GetService<IPBXCallFactory>();
                var manager = ServiceLocator.GetService<ICallManager>();

                var inPeriod = calls.CreateServerCall(SystemExtension.Instance, "66");
                manager.RouteCall(inPeriod);
                Assert.Equal(CallState.Ringing, inPeriod.CallState);
                inPeriod.HangUp();

                var outOfPeriod = calls.CreateServerCall(SystemExtension.Instance, "67");
                manager.RouteCall(outOfPeriod);
                Assert.Equal(CallState.CallFailed, outOfPeriod.CallState);

                // No rule names 55; the interceptor routes it before the rules are read.
                var intercepted = calls.CreateServerCall(SystemExtension.Instance, "55");
                manager.RouteCall(intercepted);
                Assert.Equal("700", manager.ActiveSessions.Single().CalleeInfo.Owner.ExtensionID);
            }
            finally
            {
                pbx.Stop();
            }
        }

        class NightService : ICallRoutingInterceptor
        {
            public string Name { get { return "night service"; } }
            public IDialplanResult GetDestination(RouteInfo call) { return call.DialInfo.Dialed == "55" ? new Destination("700") : null; }
        }
    }
}
