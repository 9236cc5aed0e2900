using Ozeki.VoIP.PBX.Services;

namespace ZenvoNo.Subscription
{
    /// <summary>
    /// The notifier CaldeLio registers with the engine for message-summary (message waiting)
    /// subscriptions. The engine asks nothing of it beyond being registered.
    /// </summary>
    internal class MessageSummaryNotifier : INotifier
    {
    }
}
