using log4net;
using Ozeki.VoIP;
using Ozeki.VoIP.PBX;
using Ozeki.VoIP.PBX.Extensions;
using VeltaBex.Config.CallQueues;
using VeltaBex.GroupCaller;

namespace OzCallQueuePlugin.RingingStrategy
{
    /// <summary>
    /// Shared ringing strategy base of the call queue: holds the queue config; Stop ends the
    /// member calls of this round without touching the caller.
    /// </summary>
    internal abstract class BaseCallQueueRingingStrategy : AbstractRingingStrategy
    {
        protected CallQueueConfig Config { get; private set; }

        protected BaseCallQueueRingingStrategy(IPBXCall incomingCall, IExtensionBase ownerExtension, CallQueueConfig config, ILog logger)
            : base(incomingCall, ownerExtension, logger, false)
        {
            Config = config;
        }

        public void Stop()
        {
            OnCompleted(false);
        }
    }
}
