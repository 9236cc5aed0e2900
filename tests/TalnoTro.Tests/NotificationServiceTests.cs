using System;
using PluginTests;
using TalnoTro.Config;
using TalnoTro.GUI;
using VeltaBex.Config.Email;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using Xunit;

namespace TalnoTro.Tests
{
    public class NotificationServiceTests
    {
        /// <summary>The message queue, keeping what it is given and for which line.</summary>
        [System.ComponentModel.Composition.Export(typeof(IMessageQueueManager))]
        public class Queue : IMessageQueueManager
        {
            public static Ozeki.VoIP.Message Message;
            public static string Destination;
            public event EventHandler<MessageEventArgs> MessageNotSent, MessageSending, MessageDelivered, MessageSent, MessageQueued, IncomingMessage;
            public double MessagesPerSecond { get { return 0; } }
            public void SetMessagesPerSecond(int mps) { }
            public void SetMessagesPerMinute(int mpm) { }
            public void SetMessagesPerMinuteOfHandler(string handler, int mpm) { }
            public EnqueueResult EnqueueMessage(Ozeki.VoIP.Message message, string destination = null)
            {
                Message = message;
                Destination = destination;
                return new EnqueueResult(message.ID, ResultStatus.Accepted);
            }
            public void RegisterMessageHandler(IMessageQueueHandler handler) { }
            public void UnregisterMessageHandler(IMessageQueueHandler handler) { }
            public void NotifyMessageMovingAction(string messageOwner, string messageId = null, MessageRoutingAction action = MessageRoutingAction.DeliveryStatusChanged, DeliveryStatus status = DeliveryStatus.All) { }
        }

        [Fact]
        public void SendInEmailQueuesTheDetailsForTheEnabledEmailLine()
        {
            Engine.Start(typeof(EmailConfigStore), typeof(Queue));
            GarmeNia.ServiceLocator.ServiceLocator.GetService<IEmailConfigStore>().Add(new EmailConfig("127.0.0.1", 25, AuthenticationType.NoAuthentication, SSLType.None,
                null, null, "pbx@example.com", "mail3") { Enabled = true });

            string answer = new NotificationService().SendEmail("user@example.com", "SIP Account details for extension 2000.", "Phone number: 2000");

            Assert.Equal("The e-mail is sent through mail3.", answer);
            Assert.Equal("mail3", Queue.Destination);
            var mail = Assert.IsType<EmailMessage>(Queue.Message);
            Assert.Equal("pbx@example.com", mail.Sender);
            Assert.Equal("user@example.com", mail.Recipient);
            Assert.Equal("SIP Account details for extension 2000.", mail.Subject);
            Assert.Equal("Phone number: 2000", mail.Content);
        }
    }
}
