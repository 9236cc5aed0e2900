using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarmeNia;
using GarmeNia.ServiceLocator;
using OPSSDKCommon;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Call;
using OPSSDKCommon.Model.CallHistory;
using OPSSDKCommon.Model.Extension;
using OPSSDKCommon.Model.Message;
using OPSSDKPlugin.Config.SDK;
using OPSSDKPlugin.Container;
using OPSSDKPlugin.GUI.SDK;
using OPSSDKPlugin.OPS.TCP;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using VeltaBex;
using VeltaBex.AccessControl;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using Xunit;

namespace OPSSDKPlugin.Tests
{
    public class DotNetApiTests
    {
        /// <summary>A .NET API client: gets the server's remote calls as the SDK's client object does.</summary>
        class Client
        {
            public readonly MessageProcessorClient Connection;
            public readonly ManualResetEventSlim LoginAnswered = new ManualResetEventSlim(), HistoryAnswered = new ManualResetEventSlim(),
                Connected = new ManualResetEventSlim(), EmailRouted = new ManualResetEventSlim(), CallCreated = new ManualResetEventSlim();
            public bool LoggedIn;
            public string MismatchVersion;
            public CallHistoryInfos History;
            public EmailMessageInfo Email;
            public CreateCallInfo Call;

            public Client(int port)
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Loopback, port);
                Connection = new MessageProcessorClient(new TCPClient(socket)) { ClientObj = this };
                Connection.Ready();
            }

            private void OnLoginResponse(bool result) { LoggedIn = result; LoginAnswered.Set(); }
            private void OnAPIMismatch(string version) { MismatchVersion = version; }
            private void OnCallHistoryResponse(CallHistoryRequest request) { History = request.Result; HistoryAnswered.Set(); }
            private void OnApiExtensionConnectionResponse(APIExtensionInfo info) { Connected.Set(); }
            private void OnEmailRouted(EmailMessageInfo info) { Email = info; EmailRouted.Set(); }
            private void OnCallCreated(CreateCallInfo info) { Call = info; CallCreated.Set(); }

            public bool Login(string password, string version = "1.8.0")
            {
                Connection.Invoke("Login", new LoginInfo { Username = "admin", Password = password, Version = version });
                Assert.True(LoginAnswered.Wait(5000), "no login answer");
                return LoggedIn;
            }
        }

        /// <summary>The .NET API with its GUI service, the call history and an admin user, listening on a free port.</summary>
        private static int StartApi(Engine engine)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServiceLocator.GetService<IACLConfigStore>().Add(new ACLConfig("007", "Admin", true, true, true, ""));
            ServiceLocator.GetService<IUserConfigStore>().Add(new UserConfig("admin", "12345", "", "", "", "007"));
            ServiceLocator.GetService<ISdkConfigStore>().Settings = new SdkConfig { Port = port };
            ((ICoreService)ServiceLocator.GetService<ISdkService>()).Start();
            return port;
        }

        private static Engine Start(params string[] more)
        {
            var parts = more.Concat(new[] { "ZenvoNo.Config.UserConfigStore, ZenvoNo", "ZenvoNo.Config.ACLConfigStore, ZenvoNo", "ZenvoNo.GUI.Extensions.ExtensionProviderManager, ZenvoNo",
                "ZenvoNo.NotificationManager.NotificationManager, ZenvoNo", "ZenvoNo.GUI.SystemNotifications.SystemNotificationsConfigStore, ZenvoNo",
                "ZenvoNo.GUI.SystemNotifications.PreviousNotificationsConfigStore, ZenvoNo",
                "MelleTra.CallHistory.CallHistoryService, MelleTra", "MelleTra.GUI.CallHistory.CallHistoryInfoService, MelleTra" });
            return Engine.Start(parts.Select(name => Type.GetType(name, true))
                .Concat(new[] { typeof(SdkConfigStore), typeof(OpsClientContainer), typeof(OPSSDKService), typeof(AccessControlManager) }).ToArray());
        }

        /// <summary>A client logs in and reads the call history; a request with no session state searches every state.</summary>
        [Fact]
        public void AClientLogsInAndGetsTheCallHistoryWithoutAStateFilter()
        {
            var engine = Start();
            foreach (var service in ServiceLocator.GetServices<ICoreService>().Where(s => s.GetType().Name == "CallHistoryService"))
                service.Start();
            engine.Get<IExtensionContainer>().TryAddExtension(new Phone("201") { AutoAnswer = true });
            var call = engine.Call(new Phone("101"), "201");
            Assert.True(Engine.WaitFor(() => call.CallState == Ozeki.VoIP.CallState.InCall));
            call.HangUp();
            var client = new Client(StartApi(engine));
            try
            {
                Assert.True(client.Login("12345"));

                client.Connection.Invoke("GetCallHistory", new CallHistoryRequest { PageRows = 100, FromDate = DateTime.Today });

                Assert.True(client.HistoryAnswered.Wait(5000), "no call history answer");
                Assert.Contains(client.History.Items, item => item.Source == "101" && item.Destination == "201");
            }
            finally
            {
                client.Connection.Close();
                ((ICoreService)ServiceLocator.GetService<ISdkService>()).Stop();
            }
        }

        /// <summary>A refused login and a version mismatch are answered before anything closes the connection.</summary>
        [Theory]
        [InlineData("wrong", "1.8.0", null)]
        [InlineData("12345", "1.0.0", "1.8.0")]
        public void ARefusedLoginIsAnswered(string password, string version, string mismatch)
        {
            var client = new Client(StartApi(Start()));
            try
            {
                Assert.False(client.Login(password, version));
                Assert.Equal(mismatch, client.MismatchVersion);
            }
            finally
            {
                client.Connection.Close();
                ((ICoreService)ServiceLocator.GetService<ISdkService>()).Stop();
            }
        }

        /// <summary>Disable on the details page closes the port to logins; Enable opens it again.</summary>
        [Fact]
        public void ADisabledApiRefusesLogins()
        {
            int port = StartApi(Start());
            var gui = new SdkGuiService();
            try
            {
                gui.EnableDisableSDK(false);
                Assert.False(ServiceLocator.GetService<ISdkConfigStore>().Settings.Enabled);
                Assert.Throws<SocketException>(() => new Client(port));

                gui.EnableDisableSDK(true);
                var client = new Client(port);
                Assert.True(client.Login("12345"));
                client.Connection.Close();
            }
            finally
            {
                ((ICoreService)ServiceLocator.GetService<ISdkService>()).Stop();
            }
        }

        /// <summary>A call the client creates reaches the other party with the caller id and display name it asked for.</summary>
        [Fact]
        public void ACreatedCallCarriesTheRequestedCaller()
        {
            var engine = Start();
            var callee = new Phone("203");
            engine.Get<IExtensionContainer>().TryAddExtension(callee);
            var client = new Client(StartApi(engine));
            try
            {
                Assert.True(client.Login("12345"));
                client.Connection.Invoke("GetApiExtension", new APIExtensionInfo("SYSTEM"));
                Assert.True(client.Connected.Wait(5000), "no connection answer");

                client.Connection.Invoke("CreateCall", new CreateCallInfo { ExtensionId = "SYSTEM", OtherParty = "203", CallerUsername = "555", CallerDisplayName = "Reception" });
                Assert.True(client.CallCreated.Wait(5000), "no answer to CreateCall");
                client.Connection.Invoke("ModifyCallState", new CallActionInfo { ExtensionId = "SYSTEM", CallId = client.Call.CallId, CallAction = CallAction.Start });

                Assert.True(Engine.WaitFor(() => callee.Calls.Count == 1), "the call did not arrive");
                Assert.Equal("555", callee.Calls[0].DialInfo.CallerID);
                Assert.Equal("Reception", callee.Calls[0].DialInfo.CallerDisplay);
            }
            finally
            {
                client.Connection.Close();
                ((ICoreService)ServiceLocator.GetService<ISdkService>()).Stop();
            }
        }

        /// <summary>An e-mail to an address no rule or extension takes is answered DestinationNotFound.</summary>
        [Fact]
        public void AnEmailThatNothingRoutesIsAnsweredFailed()
        {
            var client = new Client(StartApi(Start("ZenvoNo.Config.DialplanConfigStore, ZenvoNo", "ZenvoNo.MessageComponents.MessageTemplateService, ZenvoNo", "ZenvoNo.MessageComponents.MessageQueueManager, ZenvoNo")));
            try
            {
                Assert.True(client.Login("12345"));
                client.Connection.Invoke("GetApiExtension", new APIExtensionInfo("SYSTEM"));
                Assert.True(client.Connected.Wait(5000), "no connection answer");

                client.Connection.Invoke("SendEmail", new EmailMessageInfo { ExtensionId = "SYSTEM",
                    EmailMessage = new EmailMessage { MessageId = "m1", Sender = "pbx@example.com", Recipient = "nobody@example.com", Subject = "Hi", Content = "hello" } });

                Assert.True(client.EmailRouted.Wait(5000), "no answer to SendEmail");
                Assert.Equal(RoutingState.DestinationNotFound, client.Email.Result.State);
                Assert.Null(client.Email.Result.Destination);
            }
            finally
            {
                client.Connection.Close();
                ((ICoreService)ServiceLocator.GetService<ISdkService>()).Stop();
            }
        }
    }
}
