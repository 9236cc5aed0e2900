using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using PluginTests;
using TalnoTro.Config;
using VeltaBex.Config.Email;
using VeltaBex.Message.Email;
using VeltaBex.NotificationManager;
using Xunit;

namespace TalnoTro.Tests
{
    public class EmailTests
    {
        [System.ComponentModel.Composition.Export(typeof(INotificationManager))]
        public class Notifications : INotificationManager
        {
            public event System.EventHandler<StateChangedEventArgs> EntityStateChanged;
            public void SendNotification(NotificationMessageType messageType, string sourceName, string extraInformation = null) { }
            public void ExtensionStateChanged(bool connected, string extension) { }
            public void OutsideLineStateChanged(bool connected, string extension) { }
        }

        /// <summary>The web GUI's port, which the test mail names.</summary>
        [System.ComponentModel.Composition.Export(typeof(EltaTor.Config.IWebServerConfigStore))]
        public class WebServerSettings : GarmeNia.Settings.BaseCollectionConfigStore<EltaTor.Config.WebServerConfig>, EltaTor.Config.IWebServerConfigStore
        {
            protected override string LoggerName { get { return "test.WebServerSettings"; } }
            protected override string ConfigName { get { return "WebServerSettings"; } }
            protected override string GetId(EltaTor.Config.WebServerConfig config) { return config.ConfigSection; }
        }

        /// <summary>A one-mail SMTP peer on loopback that keeps what it is given after DATA.</summary>
        internal static TcpListener SmtpSink(StringBuilder mail, ManualResetEventSlim received)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            listener.BeginAcceptTcpClient(ar =>
            {
                using (var client = listener.EndAcceptTcpClient(ar))
                using (var reader = new StreamReader(client.GetStream()))
                using (var writer = new StreamWriter(client.GetStream()) { AutoFlush = true, NewLine = "\r\n" })
                {
                    writer.WriteLine("220 sink ready");
                    string line;
                    bool data = false;
                    while ((line = reader.ReadLine()) != null)
                    {
                        if (data)
                        {
                            if (line == ".") { data = false; writer.WriteLine("250 queued"); received.Set(); }
                            else mail.AppendLine(line);
                        }
                        else if (line.StartsWith("DATA")) { data = true; writer.WriteLine("354 go on"); }
                        else if (line.StartsWith("QUIT")) { writer.WriteLine("221 bye"); break; }
                        else writer.WriteLine("250 ok");
                    }
                }
            }, null);
            return listener;
        }

        [Fact]
        public void AMessageRoutedToTheEmailProviderIsSentAsSmtpMail()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications));
            var mail = new StringBuilder();
            var received = new ManualResetEventSlim();
            var sink = SmtpSink(mail, received);
            var config = new EmailConfig("127.0.0.1", ((IPEndPoint)sink.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "pbx@example.com", "mail1");
            var extension = new EmailExtension(config);

            string recording = Path.GetTempFileName();
            File.WriteAllText(recording, "RIFF");
            var message = new EmailMessage(new Phone("100"), "pbx@example.com", "user@example.com", "You have a missed call.", "Missed call");
            message.AddAttachment(recording, "call.wav");
            extension.OnMessageReceived(message);

            Assert.True(received.Wait(10000));
            // After sending, the attachment's temporary copy is deleted, the attached file is kept.
            string copy = message.AttachmentsWithFilePaths.Single().Filepath;
            for (int i = 0; i < 100 && File.Exists(copy); i++)
                Thread.Sleep(100);
            Assert.False(File.Exists(copy));
            Assert.True(File.Exists(recording));
            var text = mail.ToString().Replace("\r", "");
            var part = text.Substring(text.IndexOf("base64\n") + 7);
            var body = Encoding.UTF8.GetString(System.Convert.FromBase64String(part.Substring(0, part.IndexOf("--")).Replace("\n", ""))).TrimStart('\uFEFF');
            Assert.Contains("Subject: Missed call", text);
            Assert.StartsWith("You have a missed call.", body);
            Assert.Contains("Line: mail1, E-mail: #1", body);
            Assert.Contains("name=call.wav", text);
            sink.Stop();
        }

        [Fact]
        public void ATestedLineLeavesTheStoredOneAsItWas()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications), typeof(WebServerSettings));
            var mail = new StringBuilder();
            var received = new ManualResetEventSlim();
            var sink = SmtpSink(mail, received);
            var store = GarmeNia.ServiceLocator.ServiceLocator.GetService<IEmailConfigStore>();
            var stored = new EmailConfig("smtp.example.com", 25, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "office@example.com", "mail2") { Enabled = true };
            store.Add(stored);

            // The line is not running, so its form's test builds a line of its own from the form's settings.
            var tested = new EmailConfig("127.0.0.1", ((IPEndPoint)sink.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "tester@example.com", "mail2");
            Assert.Equal("Success", new EmailExtension(tested).TestEmail(tested));

            Assert.True(received.Wait(10000));
            Assert.Same(stored, store.Get("mail2"));
            Assert.Equal("office@example.com", stored.DefaultSenderAddress);
            Assert.Equal(0, stored.NumberOfSentMessages);
            Assert.True(stored.Enabled);
            sink.Stop();
        }

        // A running line whose server takes no mail is tested with other settings that work: its own
        // settings are not marked as a working server.
        [Fact]
        public void OtherSettingsTestedOnARunningLineLeaveItsServerUntested()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications), typeof(WebServerSettings));
            var received = new ManualResetEventSlim();
            var sink = SmtpSink(new StringBuilder(), received);
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            var store = GarmeNia.ServiceLocator.ServiceLocator.GetService<IEmailConfigStore>();
            var stored = new EmailConfig("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "office@example.com", "mail7") { Enabled = true };
            store.Add(stored);

            var tested = new EmailConfig("127.0.0.1", ((IPEndPoint)sink.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "office@example.com", "mail7");
            Assert.Equal("Success", new EmailExtension(stored).TestEmail(tested));

            Assert.True(received.Wait(10000));
            Assert.False(store.Get("mail7").IsValidSmtp);
            sink.Stop();
        }

        // Mails handed to the line on several threads at once are each kept as in flight, so that a
        // change of the line's settings cancels every one of them.
        [Fact]
        public void MailsSentOnSeveralThreadsAtOnceAreAllKeptAsInFlight()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications));
            // A server that takes the connections and never answers: the mails stay in flight.
            var server = new TcpListener(IPAddress.Loopback, 0);
            server.Start();
            var extension = new EmailExtension(new EmailConfig("127.0.0.1", ((IPEndPoint)server.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "pbx@example.com", "mail5"));
            // One mail first: the runtime reads its mail settings when the first client is made.
            extension.OnMessageReceived(new EmailMessage(new Phone("100"), "pbx@example.com", "user@example.com", "Mail", "Mail"));

            var threads = Enumerable.Range(0, 16).Select(t => new Thread(() =>
            {
                for (int i = 0; i < 200; i++)
                    extension.OnMessageReceived(new EmailMessage(new Phone("100"), "pbx@example.com", "user@example.com", "Mail " + i, "Mail " + i));
            })).ToList();
            threads.ForEach(t => t.Start());
            threads.ForEach(t => t.Join());

            var inFlight = (System.Collections.Generic.HashSet<System.Net.Mail.SmtpClient>)typeof(EmailExtension)
                .GetField("smtpClients", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(extension);
            try
            {
                Assert.Equal(3201, inFlight.Count);
            }
            finally
            {
                extension.Modify(new EmailConfig("127.0.0.1", 25, AuthenticationType.NoAuthentication, SSLType.None, null, null, "pbx@example.com", "mail5"));
                server.Stop();
            }
        }

        // A mail the server could not take is kept for a resend; the line's settings can then be
        // changed, which cancels the sends still in flight.
        [Fact]
        public void TheSettingsOfALineCanBeChangedAfterAMailFailed()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications));
            // A port where nothing listens.
            var closed = new TcpListener(IPAddress.Loopback, 0);
            closed.Start();
            closed.Stop();
            var extension = new EmailExtension(new EmailConfig("127.0.0.1", ((IPEndPoint)closed.LocalEndpoint).Port, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "pbx@example.com", "mail6"));
            extension.OnMessageReceived(new EmailMessage(new Phone("100"), "pbx@example.com", "user@example.com", "You have a missed call.", "Missed call"));
            Assert.True(Engine.WaitFor(() => extension.State == CyriVel.EmailState.Repeating), "state: " + extension.State);

            extension.Modify(new EmailConfig("127.0.0.1", 25, AuthenticationType.NoAuthentication, SSLType.None, null, null, "pbx@example.com", "mail6"));
        }

        // A line switched off before a restart stays off: the service starts no extension for it.
        [Fact]
        public void ADisabledLineGetsNoExtensionWhenTheServiceStarts()
        {
            var engine = Engine.Start(typeof(EmailConfigStore), typeof(EmailReSendConfigStore), typeof(Notifications));
            GarmeNia.ServiceLocator.ServiceLocator.GetService<IEmailConfigStore>().Add(new EmailConfig("smtp.example.com", 25, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "office@example.com", "mail4") { Enabled = false });
            var service = new EmailCoreService();

            service.Start();

            Assert.Null(engine.Get<Ozeki.VoIP.PBX.Services.IExtensionContainer>().GetExtension("mail4"));
            service.Stop();
        }
    }
}
