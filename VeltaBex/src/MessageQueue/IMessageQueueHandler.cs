using Ozeki.VoIP.PBX.Extensions;
using System.Linq;

namespace VeltaBex.MessageQueue
{
    /// <summary>
    /// The general interface of a message queue handler driver.
    /// </summary>
    public interface IMessageQueueHandler : IExtension
    {
        /// <summary>
        /// Queue size values and throttling values feed the manager's slot calculation.
        /// </summary>
        bool Dequeued { get; }
        int MaxQueueSize { get; }
        int CurrentQueueSize { get; }

        double MessagesPerSecond { get; }

        int MessagesAddedInRound { get; }

        /// <summary>
        /// A fractional count of sending capacity. RecalculateSlots returns the whole-number part
        /// to use.
        /// </summary>
        double Slots { get; }
        int RecalculateSlots();
        
        /// <summary>
        /// Call this function after the MessageQueueManager has removed messages from the queue.
        /// </summary>
        void QueueRoundReset();
        /// <summary>
        /// Clears the per-round message counter that MessagesAddedInRound reports.
        /// </summary>
        void MessageRoundReset();

        /// <summary>
        /// Sets the driver's max messages per second ratio.
        /// </summary>
        /// <param name="mps"></param>
        void SetMessagePerSecond(double mps);
        /// <summary>
        /// Caps CurrentQueueSize for this driver.
        /// </summary>
        void SetMaxQueueSize(int maxQueueSize);

    }
}
