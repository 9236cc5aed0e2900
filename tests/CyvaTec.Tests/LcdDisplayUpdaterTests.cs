using System.Collections.Generic;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using CyvaTec.HttpApiModels;
using Xunit;

namespace CyvaTec.Tests
{
    public class LcdDisplayUpdaterTests
    {
        // The display's call lines come from the HTTP API's ListActiveCalls reply.
        [Fact]
        public void ActiveCallsAreReadFromTheHttpApi()
        {
            var listener = new HttpListener();
            listener.Prefixes.Add("http://localhost:37780/");
            listener.Start();
            string query = null;
            var served = Task.Run(() =>
            {
                var context = listener.GetContext();
                query = context.Request.Url.Query;
                var body = Encoding.UTF8.GetBytes("<Response><ActiveCalls><CallInfo><CallId>c1</CallId><Source>101</Source>" +
                    "<Destination>102</Destination><CallState>InCall</CallState></CallInfo></ActiveCalls></Response>");
                context.Response.OutputStream.Write(body, 0, body.Length);
                context.Response.Close();
            });

            var updater = new LcdDisplayUpdater("none", "localhost:37780");
            var calls = (List<CallInfo>)typeof(LcdDisplayUpdater).GetMethod("GetActiveCalls", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(updater, null);
            served.Wait();
            listener.Stop();

            Assert.Equal("?command=ListActiveCalls", query);
            Assert.Equal("102", Assert.Single(calls).Destination);
        }
    }
}
