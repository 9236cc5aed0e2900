using System.Collections.Generic;
using System.IO;
using GarmeNia;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using PluginTests;
using VelneZa.DialPlan;
using VeltaBex.GUI;
using Xunit;
using ZenvoNo.GUI;

namespace VelneZa.Tests
{
    public class DialPlanInterceptorTests
    {
        /// <summary>
        /// The editor's Test runs a script through the Jint engine with its classes: routeInfo in,
        /// console.log collected, a Destination object back as the routing result.
        /// </summary>
        [Fact]
        public void TestRunsTheScriptAgainstTheRouteInfo()
        {
            ServiceLocator.ResetServiceResolver();
            var interceptor = new DialPlanJavascriptRoutingInterceptor();
            var script = "console.log('dialed ' + routeInfo.DialedNumber);\r\n" +
                         "if (routeInfo.DialedNumber == '100') {\r\n" +
                         "    return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9999', 15);\r\n" +
                         "}\r\n" +
                         "return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '9997', 10);";

            var result = interceptor.Test(new Dictionary<string, object>
            {
                { "CallerId", "5550100" }, { "DialedNumber", "100" }, { "CallState", "Initial" }, { "javascriptSource", script }
            });

            Assert.True(result.Success, result.Result);
            Assert.Equal("Route to 9999 (caller ID: 5550100, ring time: 15 s)", result.Result);
            Assert.Equal(new List<string> { "dialed 100" }, result.LogEntries);

            var failed = interceptor.Test(new Dictionary<string, object>
            {
                { "CallerId", "5550100" }, { "DialedNumber", "100" }, { "CallState", "Initial" }, { "javascriptSource", "return new Destination(;" }
            });
            Assert.False(failed.Success);
            Assert.StartsWith("Line 1:", failed.Result);
        }

        /// <summary>
        /// A script saved in the editor is the one the interceptor runs: the editor writes it where the service
        /// (its PBX GUI service over WCF names the install folder) loads it from, and it routes the call.
        /// </summary>
        [Fact]
        public void ASavedScriptRoutesTheCall()
        {
            Engine.Start();
            var pbxGuiService = new WcfService(typeof(IPBXGUIService), typeof(PBXGUIService));
            try
            {
                using (var editor = new DialPlanInterceptorController())
                    editor.Save("if (routeInfo.DialedNumber == '5555') {\r\n    return new Destination(routeInfo.CallerId, routeInfo.DialedNumber, '2001', 10);\r\n}");

                var destination = new DialPlanJavascriptRoutingInterceptor().GetDestination(new RouteInfo(null, new DialInfo("5555", "2000"), RoutingState.Initial));

                Assert.Equal("2001", Assert.IsType<Destination>(destination).DialInfo.Dialed);
            }
            finally
            {
                pbxGuiService.Dispose();
                File.Delete(Path.Combine(LocationHelper.InstallDirectory, "Scripts", "DialPlanInterceptor.js"));
            }
        }
    }
}
