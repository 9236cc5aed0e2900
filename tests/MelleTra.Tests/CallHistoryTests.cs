using System;
using System.Linq;
using System.Reflection;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using PluginTests;
using VeltaBex.CallHistory;
using VeltaBex.GartaTor;
using VeltaBex.GUI;
using Xunit;

namespace MelleTra.Tests
{
    public class CallHistoryTests
    {
        /// <summary>The call history service with its query service; makes one answered call and returns its session id.</summary>
        private static string AnsweredCall()
        {
            var engine = Engine.Start(new[] { "MelleTra.CallHistory.CallHistoryService, MelleTra", "MelleTra.GUI.CallHistory.CallHistoryInfoService, MelleTra",
                "ZenvoNo.GUI.Extensions.ExtensionProviderManager, ZenvoNo" }.Select(name => Type.GetType(name, true)).ToArray());
            ServiceLocator.GetServices<ICoreService>().Single(s => s.GetType().Name == "CallHistoryService").Start();
            string sessionId = null;
            engine.Get<ICallManager>().SessionCreated += (s, e) => sessionId = e.Item.SessionID;
            engine.Get<IExtensionContainer>().TryAddExtension(new Phone("202") { AutoAnswer = true });
            var call = engine.Call(new Phone("102"), "202");
            Assert.True(Engine.WaitFor(() => call.CallState == CallState.InCall));
            call.HangUp();
            return sessionId;
        }

        /// <summary>An answered call is kept in the call history with the state it ended in.</summary>
        [Fact]
        public void AnAnsweredCallIsKeptInTheCallHistory()
        {
            var sessionId = AnsweredCall();
            int total;

            var page = ServiceLocator.GetService<ICallHistoryInfoService>().GetCallHistoryInfos(0, 20, null, null,
                new SearchCriteria<CallHistoryEntry>(new CallHistoryEntry(null, null, null, null, SessionState.None, DateTime.Today), sessionId), out total);

            var entry = Assert.Single(page.Items);
            Assert.Equal("102", entry.Source);
            Assert.Equal("202", entry.Destination);
            Assert.True(entry.SessionState.IsSessionEnded());
        }

        /// <summary>A SIP extension's details page counts its calls with its DetailsController's search of the filter's defaults ("All" states).</summary>
        [Fact]
        public void TheDetailsPagesHistoryCountsEndedCalls()
        {
            var sessionId = AnsweredCall();
            var search = Type.GetType("ZenvoNo.GUI.SIPExtension.SIPExtensionDetailsController, ZenvoNo", true)
                .GetMethod("GetSearchCriteria", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);

            var criteria = (SearchCriteria<CallHistoryEntry>)search.Invoke(null, new object[] { new CallHistorySearchFilterProperties { General = sessionId } });

            Assert.StartsWith("1 call(s)", ServiceLocator.GetService<ICallHistoryInfoService>().GetCallHistoryInfo(sessionId, criteria));
        }

        /// <summary>The call history page's search (and a details page's) keeps to the dates the filter gives: a call made now is listed for today, not for yesterday.</summary>
        [Theory]
        [InlineData("MelleTra.GUI.CallHistory.CallHistoryController, MelleTra", 0, true)]
        [InlineData("MelleTra.GUI.CallHistory.CallHistoryController, MelleTra", -1, false)]
        [InlineData("ZenvoNo.GUI.SIPExtension.SIPExtensionDetailsController, ZenvoNo", 0, true)]
        [InlineData("ZenvoNo.GUI.SIPExtension.SIPExtensionDetailsController, ZenvoNo", -1, false)]
        public void TheCallHistorySearchKeepsToTheGivenDates(string controller, int day, bool listed)
        {
            var sessionId = AnsweredCall();
            var search = Type.GetType(controller, true)
                .GetMethod("GetSearchCriteria", BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            var date = DateTime.Today.AddDays(day).ToString("yyyy-MM-dd");
            int total;

            var criteria = (SearchCriteria<CallHistoryEntry>)search.Invoke(null, new object[] { new CallHistorySearchFilterProperties
                { General = sessionId, DateTimeFrom = date + " 00:00:00", DateTimeTo = date + " 23:59:59" } });
            var page = ServiceLocator.GetService<ICallHistoryInfoService>().GetCallHistoryInfos(0, 20, null, null, criteria, out total);

            Assert.Equal(listed, page.Items.Any());
        }

        /// <summary>The HTTP API's GetCallHistory: no State lists every call, a State only the calls that ended in it.</summary>
        [Theory]
        [InlineData("", true)]
        [InlineData("&State=ByeSent", true)]
        [InlineData("&State=Busy", false)]
        public void GetCallHistoryFiltersByStateOnlyWhenOneIsGiven(string filter, bool listed)
        {
            var sessionId = AnsweredCall();

            var answer = new GartaTorEngine(new CommandContext(null, null)).RunFromRequest("command=GetCallHistory" + filter).ToXml();

            Assert.Equal(listed, answer.Contains("<CallId>" + sessionId + "</CallId>"));
        }
    }
}
