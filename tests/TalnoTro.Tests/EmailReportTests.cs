using System;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP.PBX.Services;
using PluginTests;
using TalnoTro.Config;
using VeltaBex.Config.Email;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using Xunit;

namespace TalnoTro.Tests
{
    public class EmailReportTests
    {
        /// <summary>A mail composed from the e-mail line goes out once; its Sent report, which the queue hands back to the line, is not mailed (no NotSent report follows).</summary>
        [Fact]
        public void AReportToTheLineThatRaisedItIsNotSentAgain()
        {
            var parts = new[] { "ZenvoNo.Config.UserConfigStore", "ZenvoNo.Config.ACLConfigStore", "ZenvoNo.GUI.Extensions.ExtensionProviderManager", "ZenvoNo.Config.DialplanConfigStore",
                "ZenvoNo.MessageComponents.MessageTemplateService", "ZenvoNo.MessageComponents.MessageQueueManager" }.Select(name => Type.GetType(name + ", ZenvoNo", true));
            var engine = Engine.Start(parts.Concat(new[] { typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(EmailTests.Notifications) }).ToArray());
            var mail = new StringBuilder();
            var received = new ManualResetEventSlim();
            var sink = EmailTests.SmtpSink(mail, received);
            var line = new EmailExtension(new EmailConfig("127.0.0.1", ((IPEndPoint)sink.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "pbx@example.com", "mail1"));
            int sent = 0, notSent = 0;
            line.MessageSent += (s, e) => Interlocked.Increment(ref sent);
            line.MessageNotSent += (s, e) => Interlocked.Increment(ref notSent);
            engine.Get<IExtensionContainer>().TryAddExtension(line);
            var queue = ServiceLocator.GetService<IMessageQueueManager>();
            queue.SetMessagesPerSecond(10);

            queue.EnqueueMessage(new EmailMessage(line, "pbx@example.com", "user@example.com", "hi", "Hello"), "mail1");

            Assert.True(received.Wait(10000));
            Assert.True(Engine.WaitFor(() => sent == 1, 10000));
            Thread.Sleep(500);
            Assert.Equal(0, notSent);
            sink.Stop();
        }
    }
}
