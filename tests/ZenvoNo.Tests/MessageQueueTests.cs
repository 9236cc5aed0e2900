using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using GarmeNia;
using GarmeNia.License;
using GarmeNia.Settings;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using Ozeki.VoIP.PBX.Services;
using VeltaBex;
using VeltaBex.Config.DialPlan;
using VeltaBex.Config.DialPlan.Conditions;
using VeltaBex.Message;
using VeltaBex.Message.MessageTemplate;
using VeltaBex.MessageQueue;
using Xunit;

namespace ZenvoNo.Tests
{
    public class MessageQueueTests
    {
        /// <summary>The trial notice stays after the trial, and a first start later than now counts as expired.</summary>
        [Theory]
        [InlineData(0, LicenseState.Trial)]
        [InlineData(31, LicenseState.Expired)]
        [InlineData(-1, LicenseState.Expired)]
        public void MessagesFollowTheMessagingRulesAndEverySixthCarriesTheTrialNotice(int daysSinceFirstStart, LicenseState state)
        {
            var pbx = Pbx.StartModule(() =>
            {
                ServiceLocator.GetService<ISettingsManager>().GetSettingsStore("License").WriteSettings(
                    new LicenseConfig { FirstStartTicks = DateTime.UtcNow.AddDays(-daysSinceFirstStart).Ticks }, "License");
                ServiceLocator.GetService<IDialplanConfigStore>().Add(Rule(ConditionOperator.Equals, "77", DestinationType.Extension, "700"));
                ServiceLocator.GetService<IDialplanConfigStore>().Add(Rule(ConditionOperator.Equals, "66", DestinationType.Disconnect, null));
            });
            try
            {
                var desk = new Phone("700");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                var queue = ServiceLocator.GetService<IMessageQueueManager>();
                Assert.Equal(state, ServiceLocator.GetService<ILicenseManager>().LicenseState);

                for (int i = 1; i <= 6; i++)
                {
                    var result = queue.EnqueueMessage(new Message(SystemExtension.Instance, "77", "hi " + i));
                    Assert.Equal(ResultStatus.Accepted, result.Status);
                    Assert.Equal("700", result.Destination.ExtensionID);
                }
                Assert.Equal(new[] { "hi 1", "hi 2", "hi 3", "hi 4", "hi 5" }, desk.Received.Take(5).Select(m => m.Content));
                Assert.Contains(" Trial - ", desk.Received[5].Content);
                Assert.All(desk.Received, m => Assert.Equal("77", m.Recipient));

                // A rule without destination declines; a recipient no extension answers to uses up the hop count.
                Assert.Equal(ResultStatus.NotAllowed, queue.EnqueueMessage(new Message(SystemExtension.Instance, "66", "x")).Status);
                var lost = new Message(SystemExtension.Instance, "55", "x");
                Assert.Equal(ResultStatus.ExtensionNotFound, queue.EnqueueMessage(lost).Status);
                Assert.Equal(0, lost.HopCount);
                Assert.Equal(6, desk.Received.Count);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void ASystemMessageTakesTheTemplateOfItsDestination()
        {
            var pbx = Start(Rule(ConditionOperator.Equals, "77", DestinationType.Extension, "700"));
            try
            {
                var templates = ServiceLocator.GetService<IMessageTemplateService>();
                templates.SetMessageTemplate(new MessageTemplate(null, "greeting", "Hello $name", "Hi"));
                templates.SetMessageTemplate(new MessageTemplate("700", "greeting", "Dear $name at the desk", "Hi"));
                var desk = new Phone("700");
                var other = new Phone("701");
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(other);
                var queue = ServiceLocator.GetService<IMessageQueueManager>();

                var template = new MessageTemplate("greeting");
                template.SetParameterValue("name", "Bob");
                queue.EnqueueMessage(new SystemMessage(new Message(SystemExtension.Instance, "77", "raw"), template));
                queue.EnqueueMessage(new SystemMessage(new Message(SystemExtension.Instance, "701", "raw"), template));

                Assert.Equal("Dear Bob at the desk", Assert.Single(desk.Received).Content);
                Assert.Equal("Hello Bob", Assert.Single(other.Received).Content);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void ASenderTakesMessagesAtTheLicenceRate()
        {
            var pbx = Start(Rule(ConditionOperator.StartsWith, "+", DestinationType.Extension, "sms"));
            try
            {
                var line = new SmsLine();
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(line);
                var queue = ServiceLocator.GetService<IMessageQueueManager>();
                // The unactivated licence allows 10 SMS a minute.
                Assert.Equal(10 / 60.0, queue.MessagesPerSecond, 2);

                var results = Enumerable.Range(1, 12).Select(i => queue.EnqueueMessage(new Message(SystemExtension.Instance, "+3610", "sms " + i)).Status).ToList();
                // 10 a minute is set as 0.168 a second (rounded up), so the round takes 11 before it throttles.
                Assert.Equal(Enumerable.Repeat(ResultStatus.Accepted, 11).Concat(new[] { ResultStatus.Throttled }), results);
                Assert.Empty(line.Sent);

                // The first whole slot builds up after about six one-second ticks and lets one message out.
                var watch = Stopwatch.StartNew();
                while (line.Sent.Count == 0 && watch.Elapsed.TotalSeconds < 20)
                    Thread.Sleep(100);
                Assert.True(watch.Elapsed.TotalSeconds > 3);
                Assert.Equal("sms 1", Assert.Single(line.Sent).Content);
            }
            finally
            {
                pbx.Stop();
            }
        }

        [Fact]
        public void AQueuedMessageToAnExtensionThatIsNotASenderIsDelivered()
        {
            var pbx = Start(Rule(ConditionOperator.Equals, "77", DestinationType.Extension, "700"));
            try
            {
                var desk = new Phone("700");
                // A source with a new name each run, so messages queued by an earlier run stay out.
                var table = new SmsTable("sql" + System.Guid.NewGuid().ToString("N"));
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(desk);
                ServiceLocator.GetService<IExtensionContainer>().TryAddExtension(table);
                var queue = ServiceLocator.GetService<IMessageQueueManager>();
                queue.SetMessagesPerSecond(10);

                var sms = new Message(table, "5550100", "77", "queued hi") { MessageType = "SMS" };
                Assert.Equal(ResultStatus.Accepted, queue.EnqueueMessage(sms).Status);

                var watch = Stopwatch.StartNew();
                while (table.Reports.Count == 0 && watch.Elapsed.TotalSeconds < 10)
                    Thread.Sleep(100);
                var received = Assert.IsType<VeltaBex.Message.SMS.SmsMessage>(Assert.Single(desk.Received));
                Assert.Equal("queued hi", received.Content);
                // The source learns that its message went out, as the SQL API marks its row sent.
                var report = Assert.IsType<SubmitMessage>(Assert.Single(table.Reports));
                Assert.Equal(sms.ID, report.CallbackId);
                Assert.True(report.Status);
            }
            finally
            {
                pbx.Stop();
            }
        }

        static global::ZenvoNo.ZenvoNo Start(params RuleInfo[] rules)
        {
            return Pbx.StartModule(() =>
            {
                foreach (var rule in rules)
                    ServiceLocator.GetService<IDialplanConfigStore>().Add(rule);
            });
        }

        static RuleInfo Rule(ConditionOperator op, string recipient, DestinationType type, string destination)
        {
            var rule = new RuleInfo(new RuleSource(SourceType.Any, ""), new RuleDestination(type, destination), RuleScope.Messages);
            rule.Conditions.AddCondition(new SingleCondition(ConditionType.Recipient, op, recipient));
            return rule;
        }

        class SmsTable : MessageSourceQueueHandler
        {
            public readonly List<Message> Reports = new List<Message>();
            public SmsTable(string id) : base(id) { }
            protected override void SendIncomingMessage(Message message) { }
            public override void OnMessageReceived(Message message) { lock (Reports) Reports.Add(message); }
            public override bool IsConnected() { return true; }
            public override string Type { get { return "SmsApi"; } }
        }

        class SmsLine : MessageSenderQueueHandler
        {
            public readonly List<Message> Sent = new List<Message>();
            public SmsLine() : base("sms") { }
            public override void SendOutMessage(Message message) { lock (Sent) Sent.Add(message); }
            public override void OnMessageReceived(Message message) { }
            public override bool IsConnected() { return true; }
            public override string Type { get { return "SMS"; } }
        }
    }
}
