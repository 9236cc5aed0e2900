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
using VeltaBex.Config.HTTP;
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

        [Fact]
        public void AnHttpRequestRunsItsCommandAndGetsTheResultAsXml()
        {
            var engine = Engine.Start(typeof(HttpConfigStore), typeof(HttpNotifierConfigStore), typeof(HttpClientFilter), typeof(HttpNotificationSender), typeof(Dialplan));
            engine.Get<IExtensionContainer>().TryAddExtension(new Phone("200") { AutoAnswer = true });
            engine.Call(new Phone("100"), "200");
            var service = new HttpService();
            Assert.Single(((Dialplan)ServiceLocator.GetService<IPhoneSystemDialplanProvider>()).Interceptors);

            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var settings = new HttpSettings { Enabled = true };
            settings.Prefixes.Add("127.0.0.1:" + port + "/");
            ServiceLocator.GetService<IHttpConfigStore>().Settings = settings;
            service.Start();
            try
            {
                string response = null;
                Engine.WaitFor(() =>
                {
                    var request = WebRequest.Create("http://127.0.0.1:" + port + "/?command=ListActiveCalls");
                    request.Timeout = 2000;
                    try { using (var reader = new System.IO.StreamReader(request.GetResponse().GetResponseStream())) response = reader.ReadToEnd(); }
                    catch (WebException) { }
                    return response != null;
                });

                Assert.NotNull(response);
                Assert.Contains("<Source>100</Source>", response);
                Assert.Contains("<Destination>200</Destination>", response);
            }
            finally
            {
                ServiceLocator.GetService<IHttpConfigStore>().Settings = new HttpSettings { Enabled = false };
                service.Stop();
            }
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
