/*
 * Represents one call queue as a PBX extension built from a call queue config. Each incoming call
 * gets a group-call handler, created under a lock and kept in a list until that handler raises
 * Completed. Any received message is copied once per member and queued for delivery. Modify
 * replaces members, ringing strategy and config together under the same lock, and the constructor
 * calls it so those fields start out filled. GetMainCall asks the tracked handlers in turn.
 */
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex;
using VeltaBex.Config.CallQueues;
using VeltaBex.GroupCaller;
using VeltaBex.Message.Email;
using VeltaBex.MessageQueue;
using GarmeNia;
using GarmeNia.Concurrent;
using log4net;
using GarmeNia.ServiceLocator;
using System.Collections.Generic;
using System;

namespace OzCallQueuePlugin
{
    public class CallQueueExtension : ICallQueueExtension
    {
        public static String TypeName = "CallQueue";
        /// <summary>
        /// Replaced as a whole by Modify rather than edited. Callers only ever receive copies
        /// through Members.
        /// </summary>
        private List<String> members = null;
        private readonly ILog logger;
        /// <summary>
        /// Holds handlers for calls in progress: OnCalled adds them and HandlerCompleted removes
        /// them.
        /// </summary>
        private readonly ConcurrentList<CallQueueGroupCallHandler> callHandlers;
        private readonly IMessageQueueManager msgManager;
        /// <summary>
        /// Shared by Modify and OnCalled, so a new handler is built from a config, member list and
        /// strategy that were all set together.
        /// </summary>
        private readonly object sync = new object();
        private CallQueueConfig config = null;

        public string ExtensionID { get; private set; }

        public CallQueueExtension(CallQueueConfig config)
        {
            this.ExtensionID = config.ID;

            logger = LogManager.GetLogger("Extension.CallQueue." + this.ExtensionID);
            msgManager = ServiceLocator.GetService<IMessageQueueManager>();
            callHandlers = new ConcurrentList<CallQueueGroupCallHandler>();
            // ExtensionID was set just above from the same config, so the ID check in Modify
            // passes here and the fields are filled.
            this.Modify(config);
        }

        public List<string> Members
        {
            // Returns a fresh list, so callers cannot change the list that OnMessageReceived
            // iterates.
            get { return new List<string>(members); }
        }
        public CallQueueRingingStrategyType RingingStrategy { get; private set; }

        #region ICallQueueExtension Members

        /// <summary>
        /// Fans out one copy per member, with the member as the new recipient; for members "101"
        /// and "102" two messages are queued, and for an empty member list nothing is queued.
        /// </summary>
        public void OnMessageReceived(Message message)
        {
            EmailMessage msg = message as EmailMessage;
            if (msg != null)
            {
                foreach (var member in members)
                {
                    // Email is rebuilt field by field so ID, subject, HTML flag, hop count and
                    // headers carry over unchanged.
                    var memberMsg = new EmailMessage(
                        msg.ID, 
                        msg.Source,
                        msg.Sender, 
                        member,
                        msg.Content, 
                        msg.Subject, 
                        msg.HopCount, 
                        msg.IsBodyHtml, 
                        msg.Headers as System.Collections.Generic.List<Ozeki.VoIP.IMessageHeader>);
                    msgManager.EnqueueMessage(memberMsg);
                }
            }
            else
            {
                foreach (var member in members)
                {
                    // Non-email messages keep their sender and content; only the recipient
                    // changes.
                    Message copy = message.CloneAndModify(message.Sender, member, message.Content);
                    msgManager.EnqueueMessage(copy);
                }
            }
        }

        public string Type
        {
            get { return CallQueueExtension.TypeName; }
        }

        public void OnCalled(IPBXCall call, IncomingCallParams callParams)
        {

            CallQueueGroupCallHandler handler = null;

            // The handler is created inside the lock so it reads this.config as Modify left it.
            lock (sync)
            {
                handler = new CallQueueGroupCallHandler(call, this, logger, this.config);

                callHandlers.Add(handler);
                handler.Completed += HandlerCompleted;

            }
        }


        /// <summary>
        /// Returns the first non-null result in list order, or null when no handler recognises the
        /// call.
        /// </summary>
        public ICall GetMainCall(ICall call)
        {
            foreach (var handler in callHandlers)
            {
                var result = handler.GetFirstRingGroupCall(call);
                if (result != null)
                    return result;
            }
            return null;
        }

        /// <summary>
        /// The sender is cast directly, so this handler only suits CallQueueGroupCallHandler
        /// events.
        /// </summary>
        void HandlerCompleted(object sender, EventArgs e)
        {
            CallQueueGroupCallHandler handler = (CallQueueGroupCallHandler)sender;
            handler.Completed -= HandlerCompleted;

            callHandlers.TryRemove(handler);
        }

        #endregion ICallQueueExtension Members


        /// <summary>
        /// Configs with a different ID are ignored; otherwise strategy, members and config are
        /// swapped together so OnCalled never sees a mix.
        /// </summary>
        public void Modify(CallQueueConfig _config)
        {
            lock (sync)
            {
                if (_config.ID != this.ExtensionID)
                    return;

                this.RingingStrategy = _config.RingingStrategy;

                this.members = _config.Members;
                this.config = _config;
            }
        }
    }
}
