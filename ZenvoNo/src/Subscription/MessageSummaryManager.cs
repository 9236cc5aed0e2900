using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using Ozeki.VoIP.SIP;
using GarmeNia.ServiceLocator;
using VeltaBex;
using VeltaBex.Subscription;

namespace ZenvoNo.Subscription
{
    /// <summary>
    /// Gathers the message-waiting summaries of the registered providers (e.g. voicemail). A
    /// notification sends the user's summary to the phones of the user's devices (or of the
    /// extension of that name) as a message-summary NOTIFY.
    /// </summary>
    [Export(typeof(IMessageSummaryManager))]
    public class MessageSummaryManager : IMessageSummaryManager
    {
        private static readonly ILog logger = LogManager.GetLogger("ZenvoNo.MessageSummary");
        private readonly List<IMessageSummaryProvider> providers = new List<IMessageSummaryProvider>();

        public MessageSummary GetMessageSummary(string userName)
        {
            var summary = new MessageSummary(userName);
            lock (providers)
                foreach (var message in providers.SelectMany(p => p.GetMessages(userName)))
                    summary.Add(message.ContextClass, message.NewMessage);
            return summary;
        }

        public void RegisterProvider(IMessageSummaryProvider provider)
        {
            lock (providers) providers.Add(provider);
        }

        public void UnregisterProvider(IMessageSummaryProvider provider)
        {
            lock (providers) providers.Remove(provider);
        }

        public bool IsAcceptableSubscription(SubscriptionInfo subscriptionInfo)
        {
            lock (providers) return providers.Any(p => p.IsAcceptableSubscription(subscriptionInfo));
        }

        public void SendNotification(string userName)
        {
            var summary = GetMessageSummary(userName).ToString();
            logger.InfoFormat("Message summary of {0}: {1}", userName, summary.Replace("\r\n", "; "));
            var user = ServiceLocator.GetService<IUserConfigStore>().Get(userName);
            foreach (var device in user != null ? user.Devices : new List<string> { userName })
                ServiceLocator.GetService<NotifierService>().SendNotification(device, "message-summary", "application/simple-message-summary", summary);
        }
    }
}
