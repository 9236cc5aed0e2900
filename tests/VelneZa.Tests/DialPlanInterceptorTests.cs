using System.Collections.Generic;
using GarmeNia.ServiceLocator;
using VelneZa.DialPlan;
using Xunit;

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
        }
    }
}
