using System;
using System.Collections.Generic;
using System.Linq;
using log4net;
using Ozeki.VoIP;
using VeltaBex.Message.Email;
using VeltaBex.Message.SMS;
using VeltaBex.MessageQueue;
using VeltaBex.NotificationManager;
using GarmeNia.ServiceLocator;

namespace ZenvoNo.NotificationManager.Senders
{
    /// <summary>
    /// Sends the notification text to each destination through the PBX message queue, which
    /// routes it by the messaging dial plan.
    /// </summary>
    abstract class MessageQueueSender : ISender
    {
        protected const string SenderName = "PhoneSystem";
        private static readonly ILog logger = LogManager.GetLogger("ZenvoNo.NotificationSender");

        public event EventHandler Completed;

        protected abstract Message CreateMessage(string destination, string content);

        public void SendNotificationsImmediately(List<string> destinations, List<NotificationMessage> messages)
        {
            var queue = ServiceLocator.GetService<IMessageQueueManager>();
            string content = string.Join(Environment.NewLine, messages.Select(m => m.ToString()));

            foreach (string destination in destinations)
            {
                var result = queue.EnqueueMessage(CreateMessage(destination, content));
                logger.InfoFormat("Notification to {0}: {1}", destination, result.Status);
            }

            var handler = Completed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }

    class EmailSender : MessageQueueSender
    {
        protected override Message CreateMessage(string destination, string content)
        {
            return new EmailMessage(SenderName, destination, content, "Phone system notification");
        }
    }

    class SmsSender : MessageQueueSender
    {
        protected override Message CreateMessage(string destination, string content)
        {
            return new SmsMessage(null, SenderName, destination, content);
        }
    }
}
