using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using log4net;
using Ozeki.VoIP.SIP;
using VeltaBex.Subscription;

namespace ZenvoNo.Subscription
{
    /// <summary>
    /// Gathers the message-waiting summaries of the registered providers (e.g. voicemail). The
    /// engine offers no message-summary subscriptions, so a notification is the logged summary.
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
            logger.InfoFormat("Message summary of {0}: {1}", userName, GetMessageSummary(userName).ToString().Replace("\r\n", "; "));
        }
    }
}
