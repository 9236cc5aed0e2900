/*
 * Handles one message received for an API extension. An SMS is reported to the extension's
 * IncomingMessageUrl. A delivery report is matched to its sent SMS and reported to that SMS's
 * delivery URL. A non-empty reply runs as a GartaTor batch whose context holds the API extension
 * but no call. Completed is raised when no reply comes back or when the engine finishes. For email
 * and other message types it is raised at once.
 */
using System;
using DradaRia.Config;
using DradaRia.Notification;
using VeltaBex;
using VeltaBex.Message;
using VeltaBex.Message.Email;
using VeltaBex.Message.SMS;
using VeltaBex.GartaTor;
using VeltaBex.GartaTor.Messsage;
using GarmeNia.Concurrent;
using GarmeNia.ServiceLocator;
using Ozeki.VoIP;
using log4net;
using System.Reflection;
using VeltaBex.GartaTor.Notifications;

namespace DradaRia.IncomingHandlers
{
    public class IncomingMessageHandler
    {
        private readonly HttpNotifier _notifier;
        private CommandContext _commandContext;
        private readonly ConcurrentList<GartaTorEngine> _runningEngines = new ConcurrentList<GartaTorEngine>();

        private ILog _logger;
        private Message _message;
        private ISmsDeliveryManager _smsDeliveryManager;
        private IHttpNotificationSender _notificationSender;

        public event EventHandler<EventArgs> Completed;

        public IncomingMessageHandler(Message message, HttpNotifier notifier)
        {
            _notifier = notifier;
            _message = message;
            _smsDeliveryManager = ServiceLocator.GetService<ISmsDeliveryManager>();
            _notificationSender = ServiceLocator.GetService<IHttpNotificationSender>();
            _logger = LogManager.GetLogger("DradaRia");
        }

        public void Start()
        {
            ReportMessage reportMsg = _message as ReportMessage;
            EmailMessage emailMsg = _message as EmailMessage;
            SmsMessage smsMsg = _message as SmsMessage;

            // If we received a report message 
            if (reportMsg != null)
            {
                // Look for corresponding message in SMS Delivery management
                SmsWithDeliveryUrl info = _smsDeliveryManager.DeliveryReceived(reportMsg.CallbackId);

                // No tracked SMS matches the report's CallbackId, so no notification is sent.
                if (info == null)
                    return;

                // Reports go to the URL stored with the sent SMS, not to the notifier's
                // IncomingMessageUrl.
                SendNotification(new SmsDeliveryNotification(reportMsg, _notifier.ApiExtension), info.url, false);
            }
            else if (smsMsg != null)
            {
                SendNotification(new IncomingSmsNotification(smsMsg, _notifier.ApiExtension), _notifier.IncomingMessageUrl,true);
            }
            else if (emailMsg != null)
            {
                // Email and any other type are not forwarded, and Completed fires synchronously
                // inside Start.
                OnCompleted();
                return;
            }
            else
                OnCompleted();
        }

        /// <summary>
        /// Sends the notification and waits for the reply. With no URL or an empty reply it
        /// completes at once. Otherwise the reply starts an engine, whose completion completes the
        /// handler.
        /// </summary>
        private void SendNotification(HttpNotification notification, string url, bool incomingMsg)
        {
            string response = null;

            if (!string.IsNullOrEmpty(url))
                response = _notificationSender.SendNotificationWaitResponse(notification, url);
            

            if (String.IsNullOrEmpty(response))
            {
                OnCompleted();
                return;
            }

            // The engine is tracked and subscribed before RunBatch, so events raised during the
            // run are handled.
            var engine = new GartaTorEngine(new CommandContext(null, _notifier.ApiExtension));
            _runningEngines.Add(engine);

            engine.Completed += EngineOnCompleted;
            engine.ErrorOccured += EngineOnErrorOccured;
            engine.NotificationSent += EngineOnNotificationSent;

            engine.RunBatch(response);
        }

        /// <summary>
        /// Sends synchronously and stores the reply on the event args as the engine's response.
        /// </summary>
        private void EngineOnNotificationSent(object sender, NotificationEventArgs e)
        {
            string result = _notificationSender.SendNotificationWaitResponse(e.Notification, e.To);
            e.ResponseGartaTor = result;
        }

        /// <summary>
        /// An error without a target goes to the notifier's ErrorUrl, or nowhere if that URL is
        /// empty.
        /// </summary>
        private void EngineOnErrorOccured(object sender, CommandResultEventArgs e)
        {
            if (String.IsNullOrEmpty(e.To))
            {
                if (!string.IsNullOrEmpty(_notifier.ErrorUrl))
                    _notificationSender.SendNotificationWaitResponse(e.CommandResult, _notifier.ErrorUrl);
            }
            else
                _notificationSender.SendNotificationWaitResponse(e.CommandResult, e.To);
        }

        private void EngineOnCompleted(object sender, EventArgs eventArgs)
        {
            _runningEngines.TryRemove((GartaTorEngine)sender);
            OnCompleted();
        }

        /// <summary>
        /// For each public property of the notification that carries an HttpParam attribute,
        /// replaces "$Name" with the property's value as a string. For example, a property Sender
        /// holding "1001" turns every "$Sender" into "1001". This is plain string replacement, so
        /// matching text outside placeholders is replaced too.
        /// </summary>
        private string ReplaceParams( string gartator, HttpNotification notification )
        {
            string toRet = gartator;

            foreach(PropertyInfo info in notification.GetType().GetProperties())
            {
                object[] custAttributes = info.GetCustomAttributes(true);
                foreach (var attribute in custAttributes)
                {
                    var httpParam = attribute as HttpParam;
                    if (httpParam != null)
                    {
                        string name = info.Name;
                        object value = info.GetValue(notification, null);

                        toRet = toRet.Replace("$" + name, value.ToString());
                    }
                }
            }
            return toRet;
        }

        /// <summary>
        /// The handler is copied to a local before the null check, so an unsubscribe between the
        /// check and the call cannot make it null.
        /// </summary>
        private void OnCompleted()
        {
            // Fire Complete event
            var handler = Completed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
