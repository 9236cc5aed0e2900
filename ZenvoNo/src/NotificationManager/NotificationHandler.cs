using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;
using log4net;
using VeltaBex.NotificationManager;
using ZenvoNo.GUI.SystemNotifications;
using ZenvoNo.NotificationManager.Senders;

namespace ZenvoNo.NotificationManager
{
    /// <summary>
    /// Runs one notification rule: passes the events the rule subscribes to on to its e-mail or
    /// SMS destinations, at once or, when Aggregate is set, gathered per AggregationInterval.
    /// Two handlers are equal when they run the same rule (same ID).
    /// </summary>
    internal class NotificationHandler : IDisposable
    {
        private static readonly ILog logger = LogManager.GetLogger("ZenvoNo.NotificationHandler");

        private readonly List<NotificationMessage> pending = new List<NotificationMessage>();
        private readonly ISender sender;
        private Timer timer;

        public NotificationHandler(SystemNotificationsConfig settings)
        {
            Settings = settings;
            if (settings.NotificationType == NotificationType.Email)
                sender = new EmailSender();
            else if (settings.NotificationType == NotificationType.SMS)
                sender = new SmsSender();
        }

        public SystemNotificationsConfig Settings { get; private set; }

        public void Start()
        {
            if (!Settings.Aggregate)
                return;

            timer = new Timer(Settings.AggregationInterval.ToMilliseconds());
            timer.Elapsed += (s, e) => Flush();
            timer.Start();
        }

        public void SendNotification(NotificationMessage message)
        {
            if (!IsSubscribed(message.MessageType))
                return;

            if (Settings.Aggregate)
            {
                lock (pending)
                    pending.Add(message);
                return;
            }

            Send(new List<NotificationMessage> { message });
        }

        public void Dispose()
        {
            if (timer != null)
            {
                timer.Stop();
                timer.Dispose();
                timer = null;
            }
        }

        public override bool Equals(object obj)
        {
            var other = obj as NotificationHandler;
            return other != null && other.Settings.ID == Settings.ID;
        }

        public override int GetHashCode()
        {
            return Settings.ID == null ? 0 : Settings.ID.GetHashCode();
        }

        private void Flush()
        {
            List<NotificationMessage> messages;
            lock (pending)
            {
                if (pending.Count == 0)
                    return;
                messages = pending.ToList();
                pending.Clear();
            }
            Send(messages);
        }

        private void Send(List<NotificationMessage> messages)
        {
            if (sender == null || Settings.Destinations == null || Settings.Destinations.Count == 0)
            {
                logger.InfoFormat("Notification rule {0} has no sender or destination; {1} message(s) not sent", Settings.ProfileName, messages.Count);
                return;
            }

            Settings.LastSendDate = DateTime.Now;
            sender.SendNotificationsImmediately(Settings.Destinations, messages);
        }

        private bool IsSubscribed(NotificationMessageType type)
        {
            switch (type)
            {
                case NotificationMessageType.OutsideLineStateChanged:
                    return Settings.OutsideLineStateChanged;
                case NotificationMessageType.ExtensionStateChanged:
                    return Settings.ExtensionStateChanged;
                case NotificationMessageType.NewVersionAvailable:
                    return Settings.NewVersionAvailable;
                case NotificationMessageType.FailedLoginAttempt:
                    return Settings.FailedLoginAttempt;
                case NotificationMessageType.LowDiskSpace:
                    return Settings.LowDiskSpace;
                case NotificationMessageType.SecurityViolation:
                    return Settings.SecurityViolation;
                default:
                    return false;
            }
        }
    }
}
