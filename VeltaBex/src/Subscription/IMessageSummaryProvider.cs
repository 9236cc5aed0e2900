using Ozeki.VoIP.SIP;
using System.Collections.Generic;

namespace VeltaBex.Subscription
{
    /// <summary>
    /// Interface for the message summary providers, which serve with MWI support for the PBX
    /// </summary>
    public interface IMessageSummaryProvider
    {
        /// <summary>
        /// Tells if we can handle the specific subscription
        /// </summary>
        /// <param name="subscriptionInfo">
        /// The subscription info.
        /// </param>
        /// <returns>
        /// Bool telling if we can handle the subscription.
        /// </returns>
        bool IsAcceptableSubscription(SubscriptionInfo subscriptionInfo);

        /// <summary>
        /// Get messages summary for specified user
        /// </summary>
        /// <param name="userName">message waiting user</param>
        /// <returns>list with messages the user has on server</returns>
        IEnumerable<MessageContext> GetMessages(string userName);
    }
}
