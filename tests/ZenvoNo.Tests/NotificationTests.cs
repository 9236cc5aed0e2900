using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using VeltaBex;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using Xunit;
using ZenvoNo.GUI.SystemNotifications;

namespace ZenvoNo.Tests
{
    public class NotificationTests
    {
        [Fact]
        public void ExtensionStateIsMailedOnceToTheRulesThatAskForIt()
        {
            var container = Pbx.Start(new[] { typeof(global::ZenvoNo.NotificationManager.NotificationManager), typeof(SystemNotificationsConfigStore), typeof(PreviousNotificationsConfigStore) });
            var queue = new Queue();
            container.ComposeExportedValue<IMessageQueueManager>(queue);
            var rules = ServiceLocator.GetService<ISystemNotificationsConfigStore>();
            rules.Add(new SystemNotificationsConfig { ProfileName = "ops", NotificationType = NotificationType.Email, Destinations = new List<string> { "ops@pbx.test" }, ExtensionStateChanged = true });
            rules.Add(new SystemNotificationsConfig { ProfileName = "lines", NotificationType = NotificationType.Email, Destinations = new List<string> { "lines@pbx.test" }, OutsideLineStateChanged = true });

            var manager = ServiceLocator.GetService<INotificationManager>();
            manager.ExtensionStateChanged(true, "101");
            manager.ExtensionStateChanged(true, "101");

            var mail = Assert.IsType<EmailMessage>(Assert.Single(queue.Messages));
            Assert.Equal("ops@pbx.test", mail.Recipient);
            Assert.Contains("101", mail.Content);
        }

        class Queue : IMessageQueueManager
        {
            public readonly List<Message> Messages = new List<Message>();
            public event EventHandler<MessageEventArgs> MessageNotSent, MessageSending, MessageDelivered, MessageSent, MessageQueued, IncomingMessage;
            public double MessagesPerSecond { get { return 0; } }
            public void SetMessagesPerSecond(int mps) { }
            public void SetMessagesPerMinute(int mpm) { }
            public void SetMessagesPerMinuteOfHandler(string handler, int mpm) { }
            public EnqueueResult EnqueueMessage(Message message, string destination = null) { Messages.Add(message); return new EnqueueResult(message.ID, ResultStatus.Accepted); }
            public void RegisterMessageHandler(IMessageQueueHandler handler) { }
            public void UnregisterMessageHandler(IMessageQueueHandler handler) { }
            public void NotifyMessageMovingAction(string messageOwner, string messageId = null, MessageRoutingAction action = MessageRoutingAction.DeliveryStatusChanged, DeliveryStatus status = DeliveryStatus.All) { }
        }
    }
}
