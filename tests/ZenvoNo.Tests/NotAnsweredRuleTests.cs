using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Threading;
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.GUI.Dialplan;
using Xunit;
using ZenvoNo.GUI;
using ZenvoNo.GUI.DialPlan;

namespace ZenvoNo.Tests
{
    public class NotAnsweredRuleTests
    {
        // /Dialplan/AddRule?type=NotAnsweredCalls: the editor of a rule for calls that were not answered
        // opens with its call state choices.
        [Fact]
        public void TheNotAnsweredRuleEditorOpens()
        {
            var pbx = Pbx.StartModule();
            try
            {
                var editor = (DialplanController)FormatterServices.GetUninitializedObject(typeof(DialplanController));
                foreach (var service in new object[] { new DialplanService(), new PBXGUIService() })
                    typeof(DialplanController).GetFields(BindingFlags.NonPublic | BindingFlags.Instance)
                        .Single(f => f.FieldType.IsInstanceOfType(service)).SetValue(editor, service);
                var http = new HttpContextWrapper(new HttpContext(new HttpRequest("", "http://localhost/Dialplan/AddRule", "type=NotAnsweredCalls"), new HttpResponse(TextWriter.Null)));
                editor.ControllerContext = new ControllerContext(new RequestContext(http, new RouteData()), editor);

                var model = (RuleEditorModel)((ViewResult)editor.AddRule(RuleFilterType.NotAnsweredCalls)).Model;

                Assert.Equal(new[] { "Busy", "NoAnswer", "NotFound", "" }, model.CallStateChoices.Keys);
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
    }
}
