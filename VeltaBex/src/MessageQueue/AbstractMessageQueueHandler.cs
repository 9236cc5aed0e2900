/*
 * Base class for a per-extension outgoing message queue. The constructor starts a background
 * thread running the subclass's SenderLoop at once. Admission is throttled by comparing
 * MessagesPerSecond with the number of messages admitted in the current round. Rates below 1
 * spread a round over 60 calls of MessageRoundReset, and RecalculateSlots accumulates the rate
 * into slots on the same scale. Subclasses decide how queued messages are received and sent.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using VeltaBex.Message;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using log4net;

namespace VeltaBex.MessageQueue
{
    public abstract class AbstractMessageQueueHandler : IMessageQueueHandler
    {
        protected Thread senderThread;
        protected int currentQueueSize;
        protected double slots;
        protected int messagesAddedInRound;
        protected int messagesAddedInRoundTicks;
        protected LinkedList<Ozeki.VoIP.Message> outbox;
        protected object senderLock;
        protected ManualResetEventSlim senderResetEvent;

        public string Id { get; private set; }
        public bool Dequeued { get; protected set; }
        public int MaxQueueSize { get; protected set; }
        public double MessagesPerSecond { get; protected set; }
        public string ExtensionID { get; private set; }
        public double Slots { get { return slots; } protected set { slots = value; } }
        public int CurrentQueueSize { get { return currentQueueSize; } protected set { currentQueueSize = value; } }
        public int MessagesAddedInRound { get { return messagesAddedInRound; } protected set { messagesAddedInRound = value; } }
        protected ILog logger;

        /// <summary>
        /// Id and ExtensionID both take id. With the defaults, a rate of 0 and a maximum size of 0,
        /// every registration returns Throttled until the rate is raised. SenderLoop starts before
        /// any derived constructor body has finished.
        /// </summary>
        protected AbstractMessageQueueHandler(string id)
        {
            Id = id;
            MaxQueueSize = 0;
            MessagesPerSecond = 0;
            CurrentQueueSize = 0;
            slots = 0;
            ExtensionID = id;
            Dequeued = false;
            messagesAddedInRound = 0;
            messagesAddedInRoundTicks = 0;
            senderLock = new object();
            logger = LogManager.GetLogger("MessageQueueHandler."+id);
            senderResetEvent = new ManualResetEventSlim(false);
            senderThread = new Thread(SenderLoop);
            senderThread.IsBackground = true;
            senderThread.Start();

            logger.DebugFormat("Message queue handler {0} has started",id);
        }

        /// <summary>
        /// By default every incoming call is rejected.
        /// </summary>
        public virtual void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {
            call.Reject();
        }

        public void SetMessagePerSecond(double mps)
        {

            logger.DebugFormat("Setting message processing speed to {0}", mps);
            MessagesPerSecond = mps;

        }

        public void SetMaxQueueSize(int maxQueueSize)
        {

            MaxQueueSize = maxQueueSize;

        }

        /// <summary>
        /// At rates below 1, each call adds the rate to slots while slots is at most 60 times the
        /// rate. For example, a rate of 0.5 grows slots by 0.5 until it reaches 30.5, then stops.
        /// At rates of 1 or more, slots is set to the rate, so 2.7 returns 2 after truncation.
        /// </summary>
        public int RecalculateSlots()
        {

            if (MessagesPerSecond < 1)
            {
                if (slots <= MessagesPerSecond * 60)
                {
                    Interlocked.Exchange(ref slots, slots + MessagesPerSecond);
                }
            }
            else
            {
                Interlocked.Exchange(ref slots, MessagesPerSecond);
            }

            return (int)slots;
        }

        public void QueueRoundReset()
        {
            Dequeued = false;
        }


        /// <summary>
        /// At rates of 1 or more, the admitted count clears on every call. Below 1, it clears only
        /// on the 60th call, when the tick counter reaches 60 and restarts from 0.
        /// </summary>
        public void MessageRoundReset()
        {
            if (MessagesPerSecond < 1)
            {
                Interlocked.Increment(ref messagesAddedInRoundTicks);
                if (messagesAddedInRoundTicks < 60)
                {
                    return;
                }
                Interlocked.Exchange(ref messagesAddedInRoundTicks, 0);
                Interlocked.Exchange(ref messagesAddedInRound, 0);
            }
            else
            {
                Interlocked.Exchange(ref messagesAddedInRound, 0);
            }
        }

        /// <summary>
        /// Returns null on admission, after counting the message in both counters, and an
        /// EnqueueResult otherwise. Throttling is checked before fullness. For example, a rate of
        /// 0.5 admits 30 messages per 60-tick window, since 0.5 &lt;= 30/60. A rate of 3 admits 3
        /// per round.
        /// </summary>
        protected virtual EnqueueResult TryRegisterMessageInternal(Ozeki.VoIP.Message message)
        {
            if (MessagesPerSecond < 1 && MessagesPerSecond <= messagesAddedInRound / 60d)
            {
                return new EnqueueResult(message.ID, ResultStatus.Throttled);
            }
            if (1 <= MessagesPerSecond && MessagesPerSecond <= messagesAddedInRound)
            {
                return new EnqueueResult(message.ID, ResultStatus.Throttled);
            }
            if (CurrentQueueSize >= MaxQueueSize)
            {
                return new EnqueueResult(message.ID, ResultStatus.MessageQueueFull);
            }

            Interlocked.Increment(ref messagesAddedInRound);
            Interlocked.Increment(ref currentQueueSize);
            return null;
        }
        /// <summary>
        /// Runs on the background thread started by the constructor, which does not keep the
        /// process alive.
        /// </summary>
        protected abstract void SenderLoop();

        public abstract void OnMessageReceived(Ozeki.VoIP.Message message);
        public abstract bool IsConnected();
        public abstract string Type { get; }
    }
}
