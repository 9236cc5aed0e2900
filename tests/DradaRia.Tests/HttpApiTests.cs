using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Net;
using System.Net.Sockets;
using DradaRia;
using DradaRia.Config;
using DradaRia.HttpListener;
using DradaRia.Notification;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Dialplan;
using Ozeki.VoIP.PBX.Services;
using Ozeki.VoIP.PBX.Session;
using PluginTests;
using VeltaBex;
using VeltaBex.Config.ACL;
using VeltaBex.Config.HTTP;
using VeltaBex.GUI.User;
using Xunit;

namespace DradaRia.Tests
{
    public class HttpApiTests
    {
        [Export(typeof(IPhoneSystemDialplanProvider))]
        public class Dialplan : IPhoneSystemDialplanProvider
        {
            public readonly List<ICallRoutingInterceptor> Interceptors = new List<ICallRoutingInterceptor>();
            public string Name { get { return "test"; } }
            public IDialplanResult GetDestination(RouteInfo routeInfo) { return null; }
            public SessionMode GetSessionMode(IBaseCall caller, IBaseCall callee, SessionMode defaultSessionMode) { return defaultSessionMode; }
            public void RegisterInterceptor(ICallRoutingInterceptor routingInterceptor) { Interceptors.Add(routingInterceptor); }
            public void UnregisterInterceptor(ICallRoutingInterceptor routingInterceptor) { Interceptors.Remove(routingInterceptor); }
        }

        /// <summary>Starts the HTTP API on a free port, sends the query and returns the answer (null if none came).</summary>
        private static string Request(HttpSettings settings, string query, bool post = false)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            settings.Enabled = true;
            settings.Prefixes.Add("127.0.0.1:" + port + "/");
            var service = new HttpService();
            ServiceLocator.GetService<IHttpConfigStore>().Settings = settings;
            service.Start();
            try
            {
                string response = null;
                Engine.WaitFor(() =>
                {
                    var request = WebRequest.Create("http://127.0.0.1:" + port + "/" + (post ? "" : "?" + query));
                    request.Timeout = 2000;
                    if (post)
                    {
                        request.Method = "POST";
                        request.ContentType = "application/x-www-form-urlencoded";
                        var body = System.Text.Encoding.UTF8.GetBytes(query);
                        using (var stream = request.GetRequestStream()) stream.Write(body, 0, body.Length);
                    }
                    try { using (var reader = new System.IO.StreamReader(request.GetResponse().GetResponseStream())) response = reader.ReadToEnd(); }
                    catch (WebException) { }
                    return response != null;
                });
                return response;
            }
            finally
            {
                ServiceLocator.GetService<IHttpConfigStore>().Settings = new HttpSettings { Enabled = false };
                service.Stop();
            }
        }

        [Fact]
        public void AnHttpRequestRunsItsCommandAndGetsTheResultAsXml()
        {
            var engine = Engine.Start(typeof(HttpConfigStore), typeof(HttpNotifierConfigStore), typeof(HttpClientFilter), typeof(HttpNotificationSender), typeof(Dialplan));
            engine.Get<IExtensionContainer>().TryAddExtension(new Phone("200") { AutoAnswer = true });
            engine.Call(new Phone("100"), "200");

            var response = Request(new HttpSettings(), "command=ListActiveCalls");

            Assert.Single(((Dialplan)ServiceLocator.GetService<IPhoneSystemDialplanProvider>()).Interceptors);
            Assert.NotNull(response);
            Assert.Contains("<Source>100</Source>", response);
            Assert.Contains("<Destination>200</Destination>", response);
        }

        /// <summary>With user authentication on, the right password gets the command's answer.</summary>
        [Theory]
        [InlineData("12345", "<Code>200</Code>")]
        [InlineData("wrong", "<Code>305</Code>")]
        public void WithUserAuthenticationTheRightPasswordIsAnswered(string password, string code)
        {
            Engine.Start(typeof(HttpConfigStore), typeof(HttpNotifierConfigStore), typeof(HttpClientFilter), typeof(HttpNotificationSender), typeof(Dialplan),
                Type.GetType("ZenvoNo.Config.UserConfigStore, ZenvoNo", true), Type.GetType("ZenvoNo.Config.ACLConfigStore, ZenvoNo", true));
            ServiceLocator.GetService<IACLConfigStore>().Add(new ACLConfig("007", "Admin", true, true, true, ""));
            ServiceLocator.GetService<IUserConfigStore>().Add(new UserConfig("admin", "12345", "", "", "", "007"));

            Assert.Contains(code, Request(new HttpSettings { UserAuth = true }, "command=ListActiveCalls&username=admin&password=" + password) ?? "no answer");
        }

        /// <summary>A form post is decoded once, so a password with an ampersand or a plus sign still matches.</summary>
        [Fact]
        public void APostedPasswordWithSpecialCharactersIsAnswered()
        {
            Engine.Start(typeof(HttpConfigStore), typeof(HttpNotifierConfigStore), typeof(HttpClientFilter), typeof(HttpNotificationSender), typeof(Dialplan),
                Type.GetType("ZenvoNo.Config.UserConfigStore, ZenvoNo", true), Type.GetType("ZenvoNo.Config.ACLConfigStore, ZenvoNo", true));
            ServiceLocator.GetService<IACLConfigStore>().Add(new ACLConfig("007", "Admin", true, true, true, ""));
            ServiceLocator.GetService<IUserConfigStore>().Add(new UserConfig("admin", "a&b+c", "", "", "", "007"));

            Assert.Contains("<Code>200</Code>", Request(new HttpSettings { UserAuth = true },
                "command=ListActiveCalls&username=admin&password=" + Uri.EscapeDataString("a&b+c"), true) ?? "no answer");
        }

        /// <summary>The host stopping the service at shutdown closes the HTTP API, though its setting stays on.</summary>
        [Fact]
        public void StoppingTheEnabledServiceClosesTheApi()
        {
            Engine.Start(typeof(HttpConfigStore), typeof(HttpNotifierConfigStore), typeof(HttpClientFilter), typeof(HttpNotificationSender), typeof(Dialplan));
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var settings = new HttpSettings();
            settings.Prefixes.Add("127.0.0.1:" + port + "/");
            var service = new HttpService();
            ServiceLocator.GetService<IHttpConfigStore>().Settings = settings;
            service.Start();
            Func<bool> answers = () =>
            {
                var request = WebRequest.Create("http://127.0.0.1:" + port + "/?command=ListActiveCalls");
                request.Timeout = 2000;
                try { request.GetResponse().Close(); return true; }
                catch (WebException) { return false; }
            };
            Assert.True(Engine.WaitFor(answers));

            service.Stop();

            Assert.False(answers());
        }

        [Fact]
        public void TheApiDocsListTheNotificationsWithTheirParameters()
        {
            var notifications = new DradaRia.GUI.HttpGUIService().GetNotificationInfos();

            var alarmSent = Assert.Single(notifications, n => n.Name == "AlarmSent");
            Assert.Equal(VeltaBex.GartaTor.CommandCategory.ApiExtension, alarmSent.Category);
            Assert.Contains(alarmSent.NotificationParams, p => p.Name == "CallLegID");
        }
    }
}
