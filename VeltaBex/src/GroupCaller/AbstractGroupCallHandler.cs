/*
 * Base for handlers that ring a group for an incoming call and report the outcome once through
 * Completed; derived classes supply the strategy that GetFirstRingGroupCall asks.
 */
using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;

namespace VeltaBex.GroupCaller
{
    public abstract class AbstractGroupCallHandler
    {
        protected AbstractRingingStrategy RingingStrategy { get; set; }
        private int isCompleted;

        protected IExtension OwnerExtension;
        protected ILog Logger;
        protected IPBXCall IncomingCall;
        public event System.EventHandler<VoIPEventArgs<GroupQueueResult>> Completed;
        protected virtual void OnCompleted(VoIPEventArgs<GroupQueueResult> e)
        {
            // Exchange sets the flag to 1 and returns the old value, so only the first caller
            // raises Completed even when threads finish at once; Temp keeps the delegate from
            // turning null between check and call.
            if (System.Threading.Interlocked.Exchange(ref isCompleted, 1) != 0)
                return;

            System.EventHandler<VoIPEventArgs<GroupQueueResult>> Temp = Completed;
            if (Temp != null)
                Temp(this, e);
        }

        

        protected AbstractGroupCallHandler(IPBXCall incomingCall, IExtension ownerExtension, ILog logger)
        {
            OwnerExtension = ownerExtension;
            Logger = logger;
            IncomingCall = incomingCall;   
        }


        /// <summary>
        /// A derived class must set RingingStrategy first, or this throws NullReferenceException.
        /// </summary>
        public ICall GetFirstRingGroupCall(ICall outgoingCall)
        {
            return RingingStrategy.GetFirstGroupCall(outgoingCall);
        }

    }
}
