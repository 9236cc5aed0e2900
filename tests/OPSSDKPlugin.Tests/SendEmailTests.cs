using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using GarmeNia;
using GarmeNia.ServiceLocator;
using OPSSDKCommon;
using OPSSDKCommon.Model;
using OPSSDKCommon.Model.Extension;
using OPSSDKCommon.Model.Message;
using OPSSDKPlugin.Config.SDK;
using OPSSDKPlugin.Container;
using OPSSDKPlugin.OPS.TCP;
using PluginTests;
using VeltaBex;
using VeltaBex.AccessControl;
using VeltaBex.Config.ACL;
using VeltaBex.GUI.User;
using Xunit;

namespace OPSSDKPlugin.Tests
{
    public class SendEmailTests
    {
        /// <summary>A .NET API client that connects to an API extension and sends e-mails, as the SDK's client object does.</summary>
        class Client
        {
            public readonly MessageProcessorClient Connection;
            public readonly ManualResetEventSlim LoginAnswered = new ManualResetEventSlim(), Connected = new ManualResetEventSlim(), EmailRouted = new ManualResetEventSlim();
            public EmailMessageInfo Email;

            public Client(int port)
            {
                var socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                socket.Connect(IPAddress.Loopback, port);
                Connection = new MessageProcessorClient(new TCPClient(socket)) { ClientObj = this };
                Connection.Ready();
            }

            private void OnLoginResponse(bool result) { LoginAnswered.Set(); }
            private void OnApiExtensionConnectionResponse(APIExtensionInfo info) { Connected.Set(); }
            private void OnEmailRouted(EmailMessageInfo info) { Email = info; EmailRouted.Set(); }
        }

        /// <summary>An e-mail to an address no rule or extension takes is answered Failed.</summary>
        [Fact]
        public void AnEmailThatNothingRoutesIsAnsweredFailed()
        {
            var parts = new[] { "ZenvoNo.Config.UserConfigStore, ZenvoNo", "ZenvoNo.Config.ACLConfigStore, ZenvoNo", "ZenvoNo.GUI.Extensions.ExtensionProviderManager, ZenvoNo",
                "ZenvoNo.NotificationManager.NotificationManager, ZenvoNo", "ZenvoNo.GUI.SystemNotifications.SystemNotificationsConfigStore, ZenvoNo",
                "ZenvoNo.GUI.SystemNotifications.PreviousNotificationsConfigStore, ZenvoNo", "ZenvoNo.Config.DialplanConfigStore, ZenvoNo", "ZenvoNo.MessageComponents.MessageTemplateService, ZenvoNo", "ZenvoNo.MessageComponents.MessageQueueManager, ZenvoNo" };
            Engine.Start(parts.Select(name => Type.GetType(name, true))
                .Concat(new[] { typeof(SdkConfigStore), typeof(OpsClientContainer), typeof(OPSSDKService), typeof(AccessControlManager) }).ToArray());
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            ServiceLocator.GetService<IACLConfigStore>().Add(new ACLConfig("007", "Admin", true, true, true, ""));
            ServiceLocator.GetService<IUserConfigStore>().Add(new UserConfig("admin", "12345", "", "", "", "007"));
            ServiceLocator.GetService<ISdkConfigStore>().Settings = new SdkConfig { Port = port };
            ((ICoreService)ServiceLocator.GetService<ISdkService>()).Start();
            var client = new Client(port);
            try
            {
                client.Connection.Invoke("Login", new LoginInfo { Username = "admin", Password = "12345", Version = "1.8.0" });
                Assert.True(client.LoginAnswered.Wait(5000), "no login answer");
                client.Connection.Invoke("GetApiExtension", new APIExtensionInfo("SYSTEM"));
                Assert.True(client.Connected.Wait(5000), "no connection answer");

                client.Connection.Invoke("SendEmail", new EmailMessageInfo { ExtensionId = "SYSTEM",
                    EmailMessage = new EmailMessage { MessageId = "m1", Sender = "pbx@example.com", Recipient = "nobody@example.com", Subject = "Hi", Content = "hello" } });

                Assert.True(client.EmailRouted.Wait(5000), "no answer to SendEmail");
                Assert.Equal(RoutingState.Failed, client.Email.Result.State);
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
