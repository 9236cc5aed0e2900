using Ozeki.VoIP.SIP;

namespace VeltaBex.Subscription
{
    /// <summary>
    /// Message summary manager. Maintains the list of message summary providers. 
    /// Helps to send a notification of MWI change to the clients which had subscribed.
    /// </summary>
    public interface IMessageSummaryManager
    {
        /// <summary>
        /// Gets the used message-summary
        /// </summary>
        /// <param name="userName"></param>
        /// <returns></returns>
        MessageSummary GetMessageSummary(string userName);

        /// <summary>
        /// registers message summary provider
        /// </summary>
        /// <param name="provider">provider to register</param>
        void RegisterProvider(IMessageSummaryProvider provider);

        /// <summary>
        /// unregisters message summary provider
        /// </summary>
        /// <param name="provider">provider to unregister</param>
        void UnregisterProvider(IMessageSummaryProvider provider);

        /// <summary>
        /// checks if the specified subscription is acceptable to any of registered providers
        /// </summary>
        /// <param name="subscriptionInfo">subscription info to be checked</param>
        /// <returns>true if acceptable, false otherwise</returns>
        bool IsAcceptableSubscription(SubscriptionInfo subscriptionInfo);

        /// <summary>
        /// notifies all subscribers subscribed to specified user
        /// </summary>
        /// <param name="userName">subscribed user name</param>
        void SendNotification(string userName);
    }
}
