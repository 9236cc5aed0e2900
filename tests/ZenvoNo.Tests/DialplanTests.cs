using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web;
using System;
using GarmeNia;
using GarmeNia.ServiceLocator;
using GarmeNia.Settings;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Config.DialPlan.Modifiers;
using VeltaBex.Config.PBX;
using VeltaBex.Config.TimeProfiles;
using EltaTor.ConfigGenerator;
using Xunit;
using VeltaBex.GUI.Dialplan;
using ZenvoNo.GUI;
using ZenvoNo.GUI.DialPlan;

namespace ZenvoNo.Tests
{
    public class DialplanTests
    {
        [Fact]
        public void RulesRouteBySourceAndDialedNumberAndABusyCalleeKeepsTheOldCall()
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
                // The callee is busy with the same caller: the new call ends busy and the first call stays up.
                Assert.Equal(CallState.Busy, second.CallState);
                Assert.False(first.CallState.IsCallEnded());
                Assert.Equal(first.CallID, manager.ActiveSessions.Single().CallerInfo.CallID);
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

        /// <summary>The dial plan's controller over the GUI services in process, for a request to the given query.</summary>
        static DialplanController RuleEditor(string query)
        {
            var editor = (DialplanController)FormatterServices.GetUninitializedObject(typeof(DialplanController));
            foreach (var service in new object[] { new DialplanService(), new PBXGUIService() })
                typeof(DialplanController).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                    .Single(f => f.FieldType.IsInstanceOfType(service)).SetValue(editor, service);
            var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/Dialplan/AddRule", query), new HttpResponse(TextWriter.Null)));
            editor.ControllerContext = new ControllerContext(new RequestContext(http, new RouteData()), editor);
            return editor;
        }

        // /Dialplan/AddRule?type=NotAnsweredCalls: the editor of a rule for calls that were not answered
        // opens with its call state choices.
        [Fact]
        public void TheNotAnsweredRuleEditorOpens()
        {
            var pbx = Pbx.StartModule();
            try
            {
                var model = (RuleEditorModel)((ViewResult)RuleEditor("type=NotAnsweredCalls").AddRule(RuleFilterType.NotAnsweredCalls)).Model;

                Assert.Equal(new[] { "Busy", "NoAnswer", "NotFound", "" }, model.CallStateChoices.Keys);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // "Add rule" for inbound calls on a local extension's dial plan (/Dialplan/AddRule?type=InboundCalls&extId=2000):
        // the editor opens with that extension as the rule's destination.
        [Fact]
        public void AnInboundRuleAddedOnAnExtensionsPageHasThatExtensionAsItsDestination()
        {
            var pbx = Pbx.StartModule(() => ServiceLocator.GetService<VeltaBex.Config.SIP.ISIPExtensionConfigStore>().Add(new VeltaBex.Config.SIP.SIPExtensionInfo("2000", "2000", "pw2000", true)));
            try
            {
                var model = (RuleEditorModel)((ViewResult)RuleEditor("type=InboundCalls&extId=2000").AddRule(RuleFilterType.InboundCalls, "2000")).Model;

                Assert.Equal(DestinationType.Extension, model.DestinationType);
                Assert.Equal("2000", model.Destination_SpecificExtension);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // A not-answered rule first in the list: the call is routed by the normal rule, and only when the
        // callee has not answered in its ring time does the not-answered rule send it on.
        [Fact]
        public void AMissedRuleIsSkippedAtTheFirstRoutingAndTakenWhenTheCalleeDoesNotAnswer()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var rules = ServiceLocator.GetService<IDialplanConfigStore>();
                var notAnswered = new RuleInfo(RouteState.Missed, new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.Extension, "800"), RuleScope.Calls);
                notAnswered.Conditions.AddCondition(new SingleCondition("CallState", ConditionOperator.Equals, RoutingStateEx.AsString(RoutingState.Unanswered)));
                rules.Add(notAnswered);
                var toDesk = new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.Extension, "700", 1), RuleScope.Calls);
                toDesk.Conditions.AddCondition(new SingleCondition(ConditionType.DialedNum, ConditionOperator.Equals, "77"));
                rules.Add(toDesk);
            });
            try
            {
                var desk = new Phone("700");
                var voicemail = new Phone("800");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(voicemail);
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(SystemExtension.Instance, "77");

                ServiceLocator.GetService<ICallManager>().RouteCall(call);
                Assert.Single(desk.Calls);
                Assert.Empty(voicemail.Calls);

                for (int i = 0; i < 50 && voicemail.Calls.Count == 0; i++)
                    Thread.Sleep(100);
                Assert.Equal(CallState.CallCanceled, desk.Call.CallState);
                Assert.Equal("800", ServiceLocator.GetService<ICallManager>().ActiveSessions.Single().CalleeInfo.Owner.ExtensionID);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // The rule file (read back through the settings store the dial-plan store writes it with) and the dial-plan list (the GUI
        // service's rules as the list's rows) name a rule's route state, destination and condition's operator by the member's own name.
        [Fact]
        public void TheRuleFileAndTheDialplanListNameRouteStatesDestinationsAndConditionOperatorsByTheirOwnNames()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var rules = ServiceLocator.GetService<IDialplanConfigStore>();
                rules.Add(new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.Dialed, null), RuleScope.Calls));
                var missed = new RuleInfo(RouteState.Missed, new RuleSource(SourceType.Any, ""), new RuleDestination(DestinationType.VoiceMail, null), RuleScope.Calls);
                missed.Conditions.AddCondition(new SingleCondition("CallState", ConditionOperator.Equals, RoutingStateEx.AsString(RoutingState.NoAnswer)));
                rules.Add(missed);
            });
            try
            {
                var expected = new[] { "Normal Dialed All", "Missed VoiceMail: unknown CallStateEquals(NoAnswer)" };
                Assert.Equal(expected, new DialplanService().GetRules().Select(r => new VMDialplanRule(new PBXGUIService(), r))
                    .Select(row => row.RuleInfo.RouteState + " " + row.DestinationDisplayText + " " + row.ConditionDisplayText));
                // The store writes its file 20 s after it is made (the stores of earlier tests write theirs there before).
                Thread.Sleep(20000);
                Assert.Equal(expected, ServiceLocator.GetService<ISettingsManager>().GetSettingsStore("ZenvoNo").ReadSettings<CollectionConfigs<RuleInfo>>("DialplanSettings").Elements
                    .Select(r => r.RouteState + " " + r.Destination.GetDisplayFormat() + " " + r.GetConditionsDisplayFormat()));
            }
            finally
            {
                pbx.Stop();
            }
        }

        // The inbound rule an outside line's details page makes routes that line's calls to the extension picked.
        [Fact]
        public void AnOutsideLinesAutoInboundRuleRoutesItsCalls()
        {
            var pbx = Pbx.StartModule(() => ServiceLocator.GetService<IDialplanConfigStore>().AddOutsideLineAutoInboundRule("line", "700", RuleScope.Calls));
            try
            {
                var desk = new Phone("700");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(new Phone("line", "Line"), "123");

                ServiceLocator.GetService<ICallManager>().RouteCall(call);

                Assert.Single(desk.Calls);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // The outbound rule an outside line gets for a prefix of one digit cuts just that digit from the dialled number.
        [Fact]
        public void AnOutsideLinesAutoOutboundRuleCutsItsOwnPrefix()
        {
            var pbx = Pbx.StartModule(() => ServiceLocator.GetService<IDialplanConfigStore>().AddOutsideLineAutoOutboundRule("line", "9"));
            try
            {
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(new Phone("line", "Line"));
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(SystemExtension.Instance, "9123");

                var manager = ServiceLocator.GetService<ICallManager>();
                manager.RouteCall(call);

                Assert.Equal("123", manager.ActiveSessions.Single().CalleeInfo.DialInfo.Dialed);
            }
            finally
            {
                pbx.Stop();
            }
        }

        // Inside the office hours set for today (of the built-in form, dated the day they were made) the time profile is the office hours'.
        [Fact]
        public void InsideTodaysOfficeHoursTheTimeProfileIsOfficeHours()
        {
            var pbx = Pbx.StartModule(() => ServiceLocator.GetService<IPBXConfigStore>().Settings.OfficeHours = new List<OfficeDay>
                { new OfficeDay(DateTime.Now.DayOfWeek, new DateTime(2012, 1, 1), new DateTime(2012, 1, 2).AddTicks(-1)) });
            try
            {
                var provider = ServiceLocator.GetService<IPhoneSystemDialplanProvider>();
                var getTimeProfile = typeof(global::ZenvoNo.CallManager.AbstractDialplanProvider).GetMethod("GetTimeProfile", BindingFlags.NonPublic | BindingFlags.Instance);

                Assert.Equal("OfficeHours", getTimeProfile.Invoke(provider, null));
            }
            finally
            {
                pbx.Stop();
            }
        }

        // A rule saved from the editor with "Send to extension specified by the dialed number" (posted as
        // Dialed) sends a call to the dialled extension.
        [Fact]
        public void ARuleToTheDialledNumberRoutesTheCallThere()
        {
            var pbx = Pbx.StartModule(() =>
            {
                var editor = new RuleEditorModel { FilterType = RuleFilterType.InboundCalls, SourceType = SourceType.Any, RingTime = 5, RuleEnabled = true,
                    DestinationType = (DestinationType)Enum.Parse(typeof(DestinationType), "Dialed") };
                ServiceLocator.GetService<IDialplanConfigStore>().Add(editor.ToRuleInfo(new List<string>(), new List<string>()));
            });
            try
            {
                var desk = new Phone("700");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                var call = ServiceLocator.GetService<IPBXCallFactory>().CreateServerCall(SystemExtension.Instance, "700");

                ServiceLocator.GetService<ICallManager>().RouteCall(call);

                Assert.Single(desk.Calls);
            }
            finally
            {
                pbx.Stop();
            }
        }
    }
}
